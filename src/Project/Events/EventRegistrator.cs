/*
 * Routes registered events to triggers. Event names become int ids through an IdManager. Each
 * registration runs every global trigger first, then the triggers added for that id, each list in
 * the order added, passing id, time and amount. Id 0 in AddTrigger, RemoveTrigger and
 * RemoveTriggers stands for the global list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Events
{
	public sealed class EventRegistrator	
	{
		class EventActionList:List<IEventTrigger>
		{
		};
		
		IdManager<string> _events=new IdManager<string>();
		
		EventActionList _globalTriggers=new EventActionList();
		Dictionary<int,EventActionList> _eventsTriggers=new Dictionary<int, EventActionList>();
		/// <summary>
		/// With forceCreate, an empty list is created, stored and returned when the id has none;
		/// otherwise list stays null and the result is false.
		/// </summary>
		bool getActionList (int eventId,bool forceCreate,out EventActionList list)
		{
			list = null;
			if (!_eventsTriggers.TryGetValue (eventId, out list)) {
				if (forceCreate) {
					list =new EventActionList();
					_eventsTriggers.Add (eventId,list);
				}
			} 
			return (list!=null);
		}

		public int GetEventId(string name)
		{
			return _events.GetId(name);
		}
		
		/// <summary>
		/// A null or empty name returns before GetEventId, so no id is created for it.
		/// </summary>
		public void RegisterEvent(string eventName,float time,int amount)
		{
			if(string.IsNullOrEmpty(eventName))
			{
				return;
			}
			RegisterEvent(GetEventId(eventName),time,amount);
		}
		
		public void RegisterEvent(string eventName,float time)
		{
			RegisterEvent(eventName,time,1);
		}
		
		/// <summary>
		/// Lists are walked with foreach, so a trigger that adds or removes triggers in a list
		/// being walked makes List throw InvalidOperationException.
		/// </summary>
		public void RegisterEvent(int eventId,float time,int amount)
		{
			// call global triggers
			foreach (var trigger in _globalTriggers) {
				trigger.ExecuteEventTrigger (eventId, time, amount);
			}
			
			// call events triggers
			EventActionList list;
			if (getActionList (eventId, false, out list)) {
				foreach (var trigger in list) {
					trigger.ExecuteEventTrigger (eventId, time, amount);
				}
			}
		}
		
		public void RegisterEvent(int eventId,float time)
		{
			RegisterEvent(eventId,time,1);
		}
		
		public void AddTrigger(int eventId,IEventTrigger trigger)
		{
			if(eventId==0)
			{
				_globalTriggers.Add(trigger);
				return;
			}
			
			EventActionList list;
			getActionList(eventId,true,out list);
			list.Add(trigger);
		}
		
		public void RemoveTrigger(int eventId,IEventTrigger trigger)
		{
			if(eventId==0)
			{
				_globalTriggers.Remove(trigger);
				return;
			}
			EventActionList list;
			if(getActionList(eventId,false,out list))
			{
				list.Remove(trigger);
			}
		}
		
		/// <summary>
		/// For a non-zero id the whole list is dropped; a later AddTrigger creates a fresh one.
		/// </summary>
		public void RemoveTriggers(int eventId)
		{
			if(eventId==0)
			{
				_globalTriggers.Clear();
			} else
			{
				_eventsTriggers.Remove(eventId);
			}
		}

		/// <summary>
		/// Clears only the per-id lists; global triggers stay until RemoveGlobalTriggers.
		/// </summary>
		public void RemoveTriggers()
		{
			_eventsTriggers.Clear();
		}
		
		public void AddGlobalTrigger(IEventTrigger trigger)
		{
			_globalTriggers.Add(trigger);
		}
		
		public void RemoveGlobalTrigger(IEventTrigger trigger)
		{
			_globalTriggers.Remove(trigger);
		}
		
		public void RemoveGlobalTriggers()
		{
			_globalTriggers.Clear();
		}
	}
}
