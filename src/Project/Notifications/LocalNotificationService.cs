/*
 * Keeps a process-wide list of local notifications and hands them to an Android scheduler only
 * while the app is out of focus. Callers register notifications through the static Add and Remove
 * methods at any time. Losing focus schedules each registered item, and regaining focus or Start
 * cancels everything scheduled. One MonoBehaviour instance survives scene loads and owns the
 * scheduler, while the list itself is static and shared. The scheduler numbers what it sends and
 * persists the last number, so a new session can cancel what an earlier one left behind.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Project.Notifications
{
	public sealed class LocalNotificationService : MonoBehaviour
	{
		private ILocalNotificationService _serviceImpl = null;

		private static LocalNotificationService _instance = null;
		private static List<LocalNotification> _notifications = new List<LocalNotification>();

		private void Awake () {
			// A second copy removes itself, so only the first instance receives focus events and
			// owns the scheduler.
			if (_instance != null && _instance != this) {
				Destroy(this);
				return;
			}

			_instance = this;
			DontDestroyOnLoad(this);

			_serviceImpl = new AndroidLocalNotificationServiceImpl();
		}

		private void Start () {
			if (_serviceImpl != null) {
				_serviceImpl.Init();
				
				// Init has just cancelled the ids up to the stored last id; this call then deletes
				// that stored id and resets the counter.
				_serviceImpl.CancelAllNotifications();
			}
		}

		private void OnApplicationFocus (bool focused) {
			// Leaving the app schedules reminders and coming back cancels them, so they fire only
			// while the player is away.
			if (!focused) {
				scheduleNotifications();
			}
			else {
				cancelNotifications();
			}
		}

		private void cancelNotifications () {
			Debug.Log("LocalNotificationService.Cancel()");
			
			if (_serviceImpl != null) {
				_serviceImpl.CancelAllNotifications();
			}
		}
		
		private void scheduleNotifications () {
			Debug.Log("LocalNotificationService.Schedule()");
			
			// Works on a snapshot of the shared list.
			LocalNotification[] items = _notifications.ToArray();
			DateTime dt = DateTime.Now;

			foreach (LocalNotification item in items) {
				// Repeating items are always moved to 24 hours from now, overwriting their stored
				// time, and one-off items whose time has already passed are skipped; e.g. leaving
				// at 20:00 makes a daily or hourly item first fire at 20:00 the next day.
				if (item.repeatInterval != LocalNotificationInterval.None) {
					item.scheduleTime = dt.AddHours(24);
				}
				else if (item.scheduleTime < dt) {
					continue;
				}

				Debug.Log(string.Format("LocalNotification.Notify({0})", item.scheduleTime.ToLongTimeString()));
				
				if (_serviceImpl != null) {
					_serviceImpl.ScheduleNotification(item);
				}
			}
		}

		private void OnDestroy () {
			// The list is static, so destroying the live instance also discards every registered
			// reminder; a second copy destroyed in Awake leaves it alone.
			if (_instance == this) {
				_notifications.Clear();
				_instance = null;
			}
		}
		
		// методы для создания уведомлений
		public static LocalNotification AddNotification () {
			// The caller fills in the returned object; its fields are read only when focus is
			// lost, so edits made after adding still take effect.
			var notification = new LocalNotification();
			_notifications.Add(notification);
			return notification;
		}
		public static void RemoveNotification (LocalNotification notification) {
			if (notification != null) {
				_notifications.Remove(notification);
			}
		}
		/// <summary>
		/// Clears only the registered list; notifications already handed to the scheduler stay
		/// until they are cancelled.
		/// </summary>
		public static void RemoveAllNotifications () {
			_notifications.Clear();
		}
		
		/// <summary>
		/// Does nothing when no live instance exists, such as before Awake or after the instance is
		/// destroyed.
		/// </summary>
		public static void CancelAllNotifications () {
			if (_instance != null) {
				_instance.cancelNotifications();
			}
		}
	}

	/// <summary>
	/// Ids are handed out from 1 upward and reset on cancel, so ids stay small and are reused after
	/// each focus cycle. The last id given is kept in PlayerPrefs until the cancel, so Init can
	/// cancel what an earlier session left scheduled.
	/// </summary>
	internal class AndroidLocalNotificationServiceImpl : ILocalNotificationService
	{
		private const string LAST_ID_KEY = "LocalNotificationService.lastId";
		private int _counter = 0;
		/// <summary>
		/// Maps each scheduled notification object to its id, so a single one can be cancelled
		/// later.
		/// </summary>
		private Dictionary<LocalNotification, int> _items = new Dictionary<LocalNotification, int>();

		public void Init () {
			_counter = 0;
			// What an earlier session left scheduled is known only by its ids, 1 up to the last one.
			int lastId = PlayerPrefs.GetInt(LAST_ID_KEY, 0);
			for (int id = 1; id <= lastId; id++) {
				AndroidLocalNotificationCenter.CancelNotification(id);
			}
		}

		public void CancelAllNotifications () {
			foreach (int id in _items.Values) {
				AndroidLocalNotificationCenter.CancelNotification(id);
			}
			// With the key gone, the next Init reads a last id of 0 and cancels nothing.
			PlayerPrefs.DeleteKey(LAST_ID_KEY);
			_items.Clear();
			_counter = 0;
		}

		public void ScheduleNotification (LocalNotification notification) {
			// Ids restart at 1 after each reset, so the nth notification of a focus cycle gets id
			// n.
			_counter ++;
			int id = _counter;
			
			if (notification.repeatInterval == LocalNotificationInterval.None) {
					// The delay is the whole number of seconds from now to scheduleTime, truncated
					// by the cast; e.g. 90.7 seconds becomes 90.
					AndroidLocalNotificationCenter.SendNotification(id, 
					                                                (long)(notification.scheduleTime - DateTime.Now).TotalSeconds, 
					                                                notification.title, 
					                                                notification.message, 
					                                                Color.white, true, false, true, string.Empty);
			}
			else {
				// Repeat period in seconds: 86400 for Day, 3600 for Hour, and 0 for any other
				// interval.
				long delay = 0;
				if (notification.repeatInterval == LocalNotificationInterval.Day) {
					delay = 24*3600;
				}
				else if (notification.repeatInterval == LocalNotificationInterval.Hour) {
					delay = 1*3600;
				}
				
				AndroidLocalNotificationCenter.SendRepeatingNotification(id, 
				                                                         (long)(notification.scheduleTime - DateTime.Now).TotalSeconds,
				                                                         delay,
				                                                         notification.title, 
				                                                         notification.message,
				                                                         Color.white, true, false, true, string.Empty);
			}
			
			// Dictionary.Add throws if the same notification object is scheduled again before a
			// cancel clears the map.
			_items.Add(notification, id);			
			// Written after each send, so the stored value is the highest id in use.
			PlayerPrefs.SetInt(LAST_ID_KEY, id);
		}

		public void CancelNotification (LocalNotification notification) {
			int id;
			if (_items.TryGetValue(notification, out id)) {
				AndroidLocalNotificationCenter.CancelNotification(id);
				_items.Remove(notification);
			}
		}
	}
}
