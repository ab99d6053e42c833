/*
 * Logs a Press event under the configured name when clicked, optionally prefixed with the scene
 * name.
 */
using UnityEngine;

namespace Project.Analytics
{
	public class ButtonAnalytics : MonoBehaviour
	{
		[SerializeField]
		[Header("Log Options")]
		private bool useScreenName;
		[SerializeField]
		private string logName;

		private void OnClick()
		{
			if (!string.IsNullOrEmpty(logName))
			{
				// For example, logName Play in scene Menu gives Menu:Play:Press, or Play:Press
				// without the prefix.
				string name = (useScreenName ? Application.loadedLevelName + ":" : string.Empty) + logName + ":Press";
				AnalyticsService.LogEvent(name);
			}
			else
			{
				Debug.LogWarning("Log name is not defined");
			}
		}
	}
}
