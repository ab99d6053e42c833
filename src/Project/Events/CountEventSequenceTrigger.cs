/*
 * Adds each event's amount to one counter, ignoring event id and time; Reset clears that counter.
 */
namespace Project.Events
{
	public class CountEventSequenceTrigger : IResettable, IEventTrigger
	{
		ICounter _counter;
		public CountEventSequenceTrigger(ICounter counter,int sequenceSize)
		{
			_counter=counter;
		}
		
		public void ExecuteEventTrigger (int eventId,float time,int amount)
		{
			_counter.Update(amount);
		}
		
		public void Reset ()
		{
			_counter.Reset();
		}
	}
}
