/*
 * On click, logs a Click event under the configured name. By default it also logs a second event
 * without the scene in its name and carries the scene as a parameter.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Analytics
{
	public class ClickAnalytics : MonoBehaviour
	{
		[SerializeField]
		[Header("Log Options")]
		private bool useScreenName;
		[SerializeField]
		private string logName;
		[SerializeField]
		private bool logAnyScreen = true;

		private void OnClick()
		{
			if (!string.IsNullOrEmpty(logName))
			{
				string name = (useScreenName ? Application.loadedLevelName + ":" : string.Empty) + logName + ":Click";
				AnalyticsService.LogEvent(name);

				if (logAnyScreen)
				{
					var parameters = new Dictionary<string, string>();
					parameters["Screen"] = Application.loadedLevelName;
					// The second name holds no scene; the scene goes in the Screen parameter
					// instead, e.g. Any:Play:Click with Screen = Menu.
					name = "Any:" + logName + ":Click";
					AnalyticsService.LogEvent(name, parameters);
				}
			}
			else
			{
				Debug.LogWarning("Log name is not defined");
			}
		}
	}
}
