/*
 * Logs an event named after the loaded scene plus "::Loaded" on start.
 */
using UnityEngine;

namespace Project.Analytics
{
public class SceneAnalytics : MonoBehaviour {
	private void Start() {
		AnalyticsService.LogEvent(Application.loadedLevelName + "::Loaded");
	}
}
}
