/*
 * Trigger that resets its target on any event, ignoring id, time and amount; a null target does
 * nothing.
 */
namespace Project.Events
{
	public class ResetOnEventTrigger:IEventTrigger
	{
		IResettable _target;
		public ResetOnEventTrigger (IResettable target)
		{
			_target=target;
		}
		
		public void ExecuteEventTrigger(int eventId,float time,int amount)
		{
			if(_target!=null)
			{
				_target.Reset();
			}
		}
	}
}
