/*
 * Project-wide notification settings, loaded once from a Resources asset named
 * NotificationSettings, or an empty in-memory instance with default values when no such asset is
 * found.
 */
using UnityEngine;

namespace Project.Notifications
{
	public class NotificationSettings : ScriptableObject
	{
		private static NotificationSettings _current = null;
		public static NotificationSettings current {
			get {
				if (_current == null) {
					_current = Resources.Load<NotificationSettings>("NotificationSettings");
				}
				if (_current == null) {
					_current = ScriptableObject.CreateInstance<NotificationSettings>();
				}
				return _current;
			}
		}
		
		[Header("Local Notifications")]
		public LocalNotificationInfo notificationInfo;
		public int scheduleHours;
	}	
}
