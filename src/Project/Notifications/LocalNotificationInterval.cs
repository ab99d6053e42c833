/*
 * Repeat interval choices for a local notification: none, hourly, daily.
 */
namespace Project.Notifications
{
	public enum LocalNotificationInterval
	{
		None,
		Hour, // Ежечасно
		Day   // Ежедневно
	}
}
