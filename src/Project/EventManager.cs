/*
 * Static registry of IEvent entries by name: CreateEvent returns the entry for a name, registering
 * the name first when it is absent, and ClearEvents empties the registry.
 */
using System.Collections.Generic;
using Project.Events;

namespace Project
{
	public static class EventManager
	{
		private static Dictionary<string,IEvent> _events = new Dictionary<string, IEvent>();
		public static IEvent CreateEvent(string name)
		{
			IEvent result;
			if(!_events.TryGetValue(name,out result))
			{
				_events.Add(name,result);
			}
			return result;
		}
		
		public static void ClearEvents()
		{
			_events.Clear();
		}
	}
}
