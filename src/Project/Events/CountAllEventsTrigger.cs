/*
 * Trigger that passes each event's id and amount straight to Counters.Update.
 */
namespace Project.Events
{
	public class CountAllEventsTrigger:IEventTrigger
	{
		Counters _counters;
		public CountAllEventsTrigger(Counters counters)
		{
			_counters=counters;
		}
		public void ExecuteEventTrigger (int eventId, float time,int amount)
		{
			_counters.Update(eventId,amount);
		}
	}
}
