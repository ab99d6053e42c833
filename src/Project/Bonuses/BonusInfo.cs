/*
 * An inspector asset describing a timed bonus: the good given, the cap on its balance and the
 * period per item. The asset name doubles as the id for timers and stored state.
 */
using System;
using UnityEngine;

namespace Project.Bonuses
{
    /// <summary>
    /// Описание Бонуса
    /// </summary>
    public class BonusInfo : ScriptableObject
	{
		[Tooltip("Товар, который будет презентоваться")]
		public Good good;

		[Tooltip("Максимальное количество товара")]
		public int maximumAmount = 10;

		[Header("Период")]
		[Tooltip("Часы")]
		public int periodInHours = 0;
		[Tooltip("Минуты")]
		public int periodInMinutes = 30;
		[Tooltip("Секунды")]
		public int periodInSeconds = 0;

		private bool _maximumReached = false;

		public string id
		{
			get
			{
				return name;
			}
		}

		public TimeSpan GetPeriod()
		{
			// The default fields give 0 h 30 min 0 s, a 30-minute period.
			return new TimeSpan(periodInHours, periodInMinutes, periodInSeconds);
		}

		public bool MaximumReached 
		{
			get
			{
				return _maximumReached;
			}
			set
			{
				_maximumReached = value;
			}
		}
	}
}
