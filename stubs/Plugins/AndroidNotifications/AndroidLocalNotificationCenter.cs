// Stand-in for the Android local-notification plug-in: prints what is scheduled (id, delay, title, message)
// and cancelled, and keeps the pending ones in Scheduled (nothing reaches a device).
using System.Collections.Generic;
using UnityEngine;

public class AndroidLocalNotificationCenter {
	public sealed class Entry {
		public int id;
		public long delaySeconds;
		public long repeatSeconds;
		public string title;
		public string message;
	}

	/// <summary> The notifications scheduled and not cancelled, by id. </summary>
	public static readonly Dictionary<int, Entry> Scheduled = new Dictionary<int, Entry>();

	public static void SendNotification( int id, long delay, string title, string message, Color32 bgColor,
		bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "" ) {
		Scheduled[id] = new Entry { id = id, delaySeconds = delay, title = title, message = message };
		Debug.Log("[Notifications] scheduled #" + id + " in " + delay + " s: " + title + " - " + message);
	}

	public static void SendRepeatingNotification( int id, long delay, long timeout, string title, string message, Color32 bgColor,
		bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "" ) {
		Scheduled[id] = new Entry { id = id, delaySeconds = delay, repeatSeconds = timeout, title = title, message = message };
		Debug.Log("[Notifications] scheduled #" + id + " in " + delay + " s, every " + timeout + " s: " + title + " - " + message);
	}

	public static void CancelNotification( int id ) {
		if( Scheduled.Remove(id) ) Debug.Log("[Notifications] cancelled #" + id);
	}
}
