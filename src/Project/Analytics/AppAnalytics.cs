/*
 * Static helpers that build analytics event names, mostly prefixed with the current scene name,
 * and send them through AnalyticsService.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Analytics
{
	public class AppAnalytics : MonoBehaviour
	{
		public static void LogAppRun(bool firstRun, int runCount)
		{
			// A first run logs App::FirstRun before App::Run, so it produces two events.
			if (firstRun) AnalyticsService.LogEvent("App::FirstRun");

			var dictionary = new Dictionary<string, string>();
			dictionary["count"] = runCount.ToString();
			// The run count is sent as a string parameter named count; for example, 5 becomes "5".
			AnalyticsService.LogEvent("App::Run", dictionary);
		}

		/// <summary>
		/// PageName:game:Tap
		/// </summary>
		/// <param name="gameName">Game name.</param>
		public static void LogSelectGame(string gameName)
		{
			// For example, choosing game Puzzle in scene Menu logs Menu:Puzzle:Tap.
			AnalyticsService.LogEvent(Application.loadedLevelName + ":" + gameName + ":Tap");
		}

		/// <summary>
		/// page:All:NoCandies
		/// </summary>
		public static void LogNoCandies()
		{
			AnalyticsService.LogEvent(Application.loadedLevelName + ":All:NoCandies");
		}

		/// <summary>
		/// page:All:NoStars
		/// </summary>
		public static void LogNoStars()
		{
			AnalyticsService.LogEvent(Application.loadedLevelName + ":All:NoStars");
		}
	}
}
