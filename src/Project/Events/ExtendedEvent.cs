/*
 * Base event holding its kind tag; a null tag becomes EventSpecial.NONE, so Special is never null.
 */
namespace Project.Events
{
	public class ExtendedEvent
	{
		private EventSpecial _special;
		public ExtendedEvent (EventSpecial special)
		{
			_special=special;
			if(_special==null)
			{
				_special=EventSpecial.NONE;
			}
		}
		
		public EventSpecial Special{get{return _special;}}
	}
}
