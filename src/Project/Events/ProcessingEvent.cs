/*
 * Event marking the start or end of some processing, with one shared tag for each.
 */
namespace Project.Events
{
	public class ProcessingEvent:ExtendedEvent
	{
		public ProcessingEvent(EventSpecial special):base(special)
		{
		}
		
		public static readonly EventSpecial PROCESSING_BEGIN = new EventSpecial("Processing begin");
		public static readonly EventSpecial PROCESSING_END = new EventSpecial("Processing end");
	}
}
