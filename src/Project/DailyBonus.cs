using System;
using UnityEngine;

namespace Project
{
	[Serializable]
	public class DailyBonus : ISyncData
	{
		/// <summary>
		/// One shared record for the whole app, loaded and saved through ISyncData.
		/// </summary>
		public static readonly DailyBonus Current = new DailyBonus();

		public DateTime lastTakenDate = default(DateTime);
		public int continualTakeTimes = 0;

		string ISyncData.GetSyncData(IObjectSerializer serializer)
		{
			return serializer.SerializeObject(this);
		}
		
		void ISyncData.SetSyncData(IObjectSerializer serializer, string data)
		{
			serializer.PopulateObject(this, data);
		}

		public bool IsTakenToday()
		{
			// Days are compared in UTC, so the day turns over at UTC midnight, not local midnight.
			return lastTakenDate.Date == DateTime.UtcNow.Date;
		}

		public bool CanTakeToday(int day, int maxDays)
		{
			// Today's day of the streak: one after the last take's day when that was yesterday, day 1
			// after a longer gap. A streak beyond maxDays is capped, e.g. maxDays 5 keeps day 5
			// available from the fifth day on.
			var today = (DateTime.UtcNow.Date - lastTakenDate.Date).Days == 1 ? continualTakeTimes + 2 : 1;
			return !IsTakenToday() && Mathf.Min(today, maxDays) == Mathf.Min(day, maxDays);
		}

		public void Taken()
		{
			// A gap of one day extends the streak, a longer gap restarts it from zero, and a
			// second take on the same day leaves it as it is.
			var dayDiff = (DateTime.UtcNow.Date - lastTakenDate.Date).Days;
			Debug.Log("dayDiff: " + dayDiff);
			if (dayDiff == 1)
			{
				continualTakeTimes++;
			}
			else if (dayDiff > 1)
			{
				continualTakeTimes = 0;
			}
			lastTakenDate = DateTime.UtcNow;
		}
	}
}
