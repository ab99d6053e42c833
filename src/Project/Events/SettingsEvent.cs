/*
 * Event for a settings change, whose one shared tag marks a difficulty change.
 */
namespace Project.Events
{
	public class SettingsEvent:ExtendedEvent
	{
		public SettingsEvent(EventSpecial special):base(special)
		{
		}
		
		public static readonly EventSpecial DIFFICULTY_CHANGED = new EventSpecial("Difficulty changed"); 
	}
}
