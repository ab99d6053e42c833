/*
 * Static listener hub per event type, each Notification<TEvent> keeping its own list. Notify logs
 * the event and calls the listeners in the order they were added; NotifyParent instead calls
 * listener components found on the sender and its parents.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Events
{
	public class Notification<TEvent> where TEvent : ExtendedEvent
	{
		private static List<IEventListener<TEvent>> _listeners = new List<IEventListener<TEvent>> ();
		
		public static void AddListener (IEventListener<TEvent> listener)
		{
			if (listener == null) {
				return;
			}
			_listeners.Add (listener);
		}
		
		public static void RemoveListener (IEventListener<TEvent> listener)
		{
			if (listener == null) {
				return;
			}
			_listeners.Remove (listener);
		}
		
		public static void Notify (TEvent e)
		{
			Debug.Log(e.ToString()+" Special="+e.Special.ToString());
			// Adding or removing listeners inside HandleEvent here makes List throw
			// InvalidOperationException.
			foreach (var listener in _listeners) {
				listener.HandleEvent (e);
			}
		}
		
		public static void NotifyParent(GameObject sender,TEvent e)
		{
			Debug.Log(e.Special.ToString());
			Component[] listeners = sender.GetComponentsInParent (typeof(IEventListener<TEvent>));
			foreach (var listener in listeners) {
				var sink= listener as IEventListener<TEvent>;
				if(sink!=null)
				{
					sink.HandleEvent(e);
				}
			}
		}
	}
}
