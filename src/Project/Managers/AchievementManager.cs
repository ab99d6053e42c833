/*
 * Loads every Achievement asset under Resources/Achievements on Init and answers queries over that
 * list. Each query returns a new array, so callers cannot change the stored list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Project.Managers;

namespace Project.Managers
{
	public class AchievementManager : IAchievementManager
	{
		private List<Achievement> _achievements = new List<Achievement>();

		public AchievementManager()
		{
	
		}

		public void Init()
		{
			// Clearing first means a repeated Init replaces the list rather than appending
			// duplicates.
			_achievements.Clear();
		
			_achievements.AddRange(Resources.LoadAll<Achievement>("Achievements/"));
		}

		public Achievement[] GetAchievementsForGame(Game game)
		{
			List<Achievement> result = new List<Achievement>();
			foreach (var a in _achievements)
			{
				if (a.game == game) result.Add(a);
			}
			return result.ToArray();
		}

		public Achievement[] GetAchievements()
		{
			return _achievements.ToArray();
		}

		public Achievement[] GetGlobalAchievements()
		{
			List<Achievement> result = new List<Achievement>();
			foreach (var a in _achievements)
			{
				// Achievements with no game count as global.
				if (a.game == null) result.Add(a);
			}
			return result.ToArray();
		}

		public Achievement GetAchievement(string id)
		{
			// Returns the first achievement whose asset name matches, or null when none does.
			return _achievements.Find(a => a.id == id);
		}
	}
}
