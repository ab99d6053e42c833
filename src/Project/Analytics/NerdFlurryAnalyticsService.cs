/*
 * Forwards the app's analytics events to a _flurry client and keeps its session in step with the
 * app. A session opens when the component is created and when the app regains focus, and closes
 * when focus is lost and on quit. The _sessionStarted flag turns repeated starts or repeated ends
 * into no-ops.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Analytics
{
public class NerdFlurryAnalyticsService : MonoBehaviour, IAnalyticsService {
	[SerializeField]
	private string androidApiKey;
	[SerializeField]
	private string iosApiKey;
	private NerdFlurry _flurry;
	private bool _sessionStarted;
	
	/// <summary>
	/// Registers as soon as it is made, so events the app logs right after starting its services
	/// reach it.
	/// </summary>
	private void Awake() {
		_flurry = new NerdFlurry();
		StartSession();
		AnalyticsService.AddService(this);
	}
	
	private void OnDestroy() {
		AnalyticsService.RemoveService(this);
	}
	
	private void OnApplicationQuit() {
		EndSession();
	}
	
	private void OnApplicationFocus(bool focused) {
		if (focused) {
			StartSession();
		} else {
			EndSession();
		}
	}
	
	public void StartSession() {
		if (_sessionStarted) {
			return;
		}
		_sessionStarted = true;
		
		// On platforms other than Android and iPhone the flag is still set but no session is
		// opened, and EndSession still calls the client.
		if (Application.platform == RuntimePlatform.Android) {
			_flurry.StartSession(androidApiKey);
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_flurry.StartSession(iosApiKey);
		}
	}
	
	public void EndSession() {
		if (!_sessionStarted) {
			return;
		}
		
		_sessionStarted = false;
		_flurry.EndSession();	
	}
	
	public void LogEvent( string eventId, bool timed = false ) {
		_flurry.LogEvent(eventId, timed);
	}
	
	public void LogEvent( string eventId, Dictionary<string,string> parameters, bool timed = false ) {
		_flurry.LogEvent(eventId, parameters, timed);	
	}
	
	public void EndTimedEvent( string eventId ) {
		_flurry.EndTimedEvent(eventId);
	}	
}
}
