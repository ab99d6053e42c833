/*
 * Delegate and interface sharing one (eventId, time, amount) signature.
 */
namespace Project.Events
{
	public delegate void EventTriggerDelegate(int eventId, float time, int amount);

	public interface IEventTrigger
	{
		void ExecuteEventTrigger(int eventId, float time, int amount);
	}
}
