// Stand-in for the Facebook SDK: signed in when the social sign-in (Soomla's Facebook provider) is, and
// app requests (invites) are printed and answered with a request id (no network is reached).
using System.Collections.Generic;
using Soomla.Profile;
using UnityEngine;

namespace Facebook {
	public delegate void InitDelegate();
}

public delegate void FacebookDelegate( FBResult result );

public class FBResult {
	public string Text { get; private set; }
	public string Error { get; private set; }
	public FBResult( string text, string error = null ) { Text = text; Error = error; }
}

public sealed class FB {
	static int _requests;
	/// <summary> The invites sent, newest last. </summary>
	public static readonly List<string> Requests = new List<string>();

	public static bool IsLoggedIn { get { return SoomlaProfile.IsLoggedIn(Provider.FACEBOOK); } }
	public static string UserId { get { return IsLoggedIn ? SoomlaProfile.LocalProfileId : ""; } }

	public static void AppRequest( string message, string[] to = null, List<object> filters = null, string[] excludeIds = null,
		int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null ) {
		Requests.Add(message);
		Debug.Log("[Facebook] app request sent: " + message);
		callback?.Invoke(new FBResult("{\"request\":\"" + (++_requests) + "\"}"));
	}
}
