/*
 * Message event for problems, with shared tags for errors and warnings.
 */
using UnityEngine;

namespace Project.Events
{
	public class UnexpectedEvent:MessageEvent
	{
		public UnexpectedEvent (string text, EventSpecial special) : base(text,special)
		{
			
		}
		
		public static readonly EventSpecial ERROR=new EventSpecial("Error");
		public static readonly EventSpecial WARNING=new EventSpecial("Warning");
	}
}
