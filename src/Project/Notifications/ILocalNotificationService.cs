/*
 * Internal local-notification contract: initialize, schedule, cancel one, or cancel all
 * notifications.
 */
namespace Project.Notifications
{
	internal interface ILocalNotificationService
	{
		void Init();
		void CancelAllNotifications();
		void ScheduleNotification(LocalNotification notification);
		void CancelNotification(LocalNotification notification); 
	}
}
