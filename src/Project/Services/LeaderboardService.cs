/*
 * Keeps a static list of services with no duplicates. Loading and updating go to the service at
 * index 0. With none registered, the callback is called at once with an error text.
 */
using System.Collections.Generic;

namespace Project.Services
{
	/// <summary>
	/// Static registry of leaderboard services; calls go to the first one registered.
	/// </summary>
	public class LeaderboardService
	{
		private static List<ILeaderboardService> _services = new List<ILeaderboardService>();

		public static void AddService(ILeaderboardService service)
		{
			if (!_services.Contains(service))
			{
				_services.Add(service);
			}
		}

		public static void RemoveService(ILeaderboardService service)
		{
			// Removing the first service lets the next one registered take over.
			_services.Remove(service);
		}

		public static bool IsAvailable()
		{
			return _services.Count > 0;
		}

		public static void LoadLeaderboard(Leaderboard leaderboard, string[] userIds, LoadLeaderboardCallback callback)
		{
			if (_services.Count == 0)
			{
				if (callback != null) callback(leaderboard, "No leaderboard service");
				return;
			}
			// No other registered service is asked, even if this one fails.
			_services[0].LoadLeaderboard(leaderboard, userIds, callback);
		}

		public static void UpdateLeaderboard(string leaderboardId, string userId, int score, UpdateLeaderboardCallback callback)
		{
			if (_services.Count == 0)
			{
				if (callback != null) callback("No leaderboard service");
				return;
			}
			_services[0].UpdateLeaderboard(leaderboardId, userId, score, callback);
		}
	}
}
