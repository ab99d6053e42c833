/*
 * Event announcing a localization change, carrying only its kind tag.
 */
namespace Project.Events
{
	public class LocalizationChangedEvent:ExtendedEvent
	{
		public LocalizationChangedEvent(EventSpecial special):base(special)		
		{
			
		}
	}
}
