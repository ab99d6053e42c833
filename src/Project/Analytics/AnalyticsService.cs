/*
 * Forwards session and event calls to every registered IAnalyticsService in registration order.
 * The static list is shared by all callers, and nothing is sent while it is empty.
 */
using System.Collections.Generic;

namespace Project.Analytics
{
	public class AnalyticsService
	{
		private static List<IAnalyticsService> _services = new List<IAnalyticsService>();

		/// <summary>
		/// Null and duplicate registrations are ignored, so each provider receives each event once.
		/// </summary>
		public static void AddService(IAnalyticsService service)
		{
			if (service == null) return;
			if (_services.Contains(service)) return;
			_services.Add(service);
		}

		public static void RemoveService(IAnalyticsService service)
		{
			if (service == null) return;
			_services.Remove(service);
		}

		public static void StartSession()
		{
			foreach (var service in _services)
			{
				service.StartSession();
			}
		}

		public static void EndSession()
		{
			foreach (var service in _services)
			{
				service.EndSession();
			}
		}
	
		public static void LogEvent(string eventId, bool timed = false)
		{
			foreach (var service in _services)
			{
				service.LogEvent(eventId, timed);
			}
		}
	
		/// <summary>
		/// Every provider receives the same parameters dictionary instance.
		/// </summary>
		public static void LogEvent(string eventId, Dictionary<string, string> parameters, bool timed = false)
		{
			foreach (var service in _services)
			{
				service.LogEvent(eventId, parameters, timed);
			}
		}
	
		public static void EndTimedEvent(string eventId)
		{
			foreach (var service in _services)
			{
				service.EndTimedEvent(eventId);
			}
		}
	}
}
