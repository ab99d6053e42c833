namespace Project.Progresses
{
	/// <summary>
	/// A getter and setter pair over one float progress value.
	/// </summary>
	public interface IProgress
	{
		// Возвращает текущий прогресс
		float GetProgress();

		// Устанавливает текущий процент прогресса
		void SetProgress(float value);
	}
}
