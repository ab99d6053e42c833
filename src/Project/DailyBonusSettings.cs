/*
 * Loads the settings asset named DailyBonusSettings from Resources on first use and caches it.
 * Without such an asset, an empty instance with no items is created, so current never returns
 * null.
 */
using UnityEngine;
using Project.Services;

namespace Project
{
	public class DailyBonusSettings : ScriptableObject
	{
		private static DailyBonusSettings _current = null;

		public static DailyBonusSettings current
		{
			get
			{
				if (_current == null)
				{
					_current = Resources.Load<DailyBonusSettings>("DailyBonusSettings");
				}
				if (_current == null)
				{
					_current = ScriptableObject.CreateInstance<DailyBonusSettings>();
				}
				return _current;
			}
		}

		public Good day1Item;
		public Good day2Item;
		public Good day3Item;
		public Good day4Item;
		public Good day5Item;
	}
}
