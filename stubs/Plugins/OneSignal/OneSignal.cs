// Stand-in for the OneSignal push SDK: Init keeps the handler, and a push that arrives (the host's "push"
// command) reaches it as the SDK would hand it on (message, additional data, app active).
using System.Collections.Generic;
using UnityEngine;

public class OneSignal {
	public delegate void NotificationReceived( string message, Dictionary<string, object> additionalData, bool isActive );

	static NotificationReceived _handler;

	public static void Init( string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate ) {
		_handler = inNotificationDelegate;
		Debug.Log("[OneSignal] initialised");
	}

	/// <summary> A push arrives; false when nothing has initialised the SDK. </summary>
	public static bool Receive( string message, bool isActive = true ) {
		if( _handler == null ) return false;
		_handler(message, new Dictionary<string, object>(), isActive);
		return true;
	}
	public static void Reset() { _handler = null; }
}
