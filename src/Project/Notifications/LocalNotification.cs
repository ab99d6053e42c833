using System;

namespace Project.Notifications
{
	/// <summary>
	/// A reminder the service schedules when the app goes to the background.
	/// </summary>
	public class LocalNotification
	{
		public string title;
		public string message;
		public DateTime scheduleTime = DateTime.MinValue;
		public LocalNotificationInterval repeatInterval = LocalNotificationInterval.None;

		public void ScheduleFromDelay(double seconds)
		{
			scheduleTime = DateTime.Now.AddSeconds(seconds);
		}
	}
}
