using System;
using System.Collections.Generic;

namespace Project.Managers
{
	/// <summary>
	/// Named timers on the wall clock, so they go on while the app is closed; a timer is its start
	/// time, and only the start times are synced.
	/// </summary>
	public class TimerManager : ITimerManager, ISyncData
	{
		public static readonly TimerManager Global = new TimerManager();

		Dictionary<string, DateTime> _startTimes = new Dictionary<string, DateTime>();

		public void StartTimer(string timerId)
		{
			StartTimer(timerId, TimeSpan.Zero);
		}

		public void StartTimer(string timerId, int hours, int minutes, int seconds)
		{
			StartTimer(timerId, new TimeSpan(hours, minutes, seconds));
		}

		public void StartTimer(string timerId, TimeSpan initialTime)
		{
			_startTimes[timerId] = DateTime.UtcNow - initialTime;
		}

		public void RemoveTimer(string timerId)
		{
			_startTimes.Remove(timerId);
		}

		public bool HasTimer(string timerId)
		{
			return _startTimes.ContainsKey(timerId);
		}

		/// <summary>
		/// Time since the timer started; zero for an unknown timer.
		/// </summary>
		public TimeSpan GetTime(string timerId)
		{
			DateTime start;
			return _startTimes.TryGetValue(timerId, out start) ? DateTime.UtcNow - start : TimeSpan.Zero;
		}

		/// <summary>
		/// Time left in the current period: 25 minutes into a 30-minute period leaves 5 minutes.
		/// </summary>
		public TimeSpan GetRestTime(string timerId, TimeSpan period)
		{
			var time = GetTime(timerId);
			if (period <= TimeSpan.Zero)
			{
				return TimeSpan.Zero;
			}
			return TimeSpan.FromTicks(period.Ticks - time.Ticks % period.Ticks);
		}

		void ISyncData.SetSyncData(IObjectSerializer serializer, string data)
		{
			_startTimes.Clear();
			serializer.PopulateObject(_startTimes, data);
		}

		string ISyncData.GetSyncData(IObjectSerializer serializer)
		{
			return serializer.SerializeObject(_startTimes);
		}
	}
}
