// Stand-in for the NerdFlurry wrapper of Flurry analytics: sessions and events are printed, one line each,
// and kept in Logged (nothing is sent).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NerdFlurry {
	/// <summary> Every line printed so far, newest last. </summary>
	public static readonly List<string> Logged = new List<string>();

	static void Print( string line ) {
		Logged.Add(line);
		Debug.Log("[Flurry] " + line);
	}

	public void StartSession( string apiKey ) { Print("session started"); }
	public void EndSession() { Print("session ended"); }
	public void LogEvent( string eventId, bool timed ) { Print("event " + eventId + (timed ? " (timed)" : "")); }
	public void LogEvent( string eventId, Dictionary<string, string> parameters, bool timed ) {
		var p = parameters == null ? "" : " {" + string.Join(", ", parameters.Select(kv => kv.Key + "=" + kv.Value)) + "}";
		Print("event " + eventId + p + (timed ? " (timed)" : ""));
	}
	public void EndTimedEvent( string eventId ) { Print("end " + eventId); }
}
