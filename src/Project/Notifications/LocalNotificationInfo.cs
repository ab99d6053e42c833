using System;

namespace Project.Notifications
{
	/// <summary>
	/// Localization keys of a reminder's title and message.
	/// </summary>
	[Serializable]
	public class LocalNotificationInfo
	{
		public string title;
		public string message;
	}
}
