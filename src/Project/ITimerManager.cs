using System;

namespace Project
{
	public interface ITimerManager
	{
		// Запустить таймер, идентифицируемый по timerId
	    void StartTimer(string timerId);
	    /// <summary>
	    /// The three parts form the initial time; for example, 1, 30, 0 starts the timer at
	    /// 1:30:00.
	    /// </summary>
	    void StartTimer(string timerId, int hours, int minutes, int seconds);
	    void StartTimer(string timerId, TimeSpan initialTime); 
	    
	    void RemoveTimer(string timerId);

	    /// <summary>
	    /// Check this before GetTime or GetRestTime. Their signatures fix no result for an unknown
	    /// id.
	    /// </summary>
	    bool HasTimer(string timerId);
	    
	    // Получить сколько времени прошло с момента запуска таймера (не с момента обновления)
	    TimeSpan GetTime(string timerId);
	    
	    // Проверить сколько времени осталось (период - с какого периода начинать проверку)
	    TimeSpan GetRestTime(string timerId, TimeSpan period);
	}

}
