/*
 * Wraps an EventTriggerDelegate as an IEventTrigger, calling it with id, time and amount, or doing
 * nothing when it is null.
 */
namespace Project.Events
{
	public class ExecuteMethodOnEventTrigger:IEventTrigger
	{
		EventTriggerDelegate _triggerMethod;
		public ExecuteMethodOnEventTrigger (EventTriggerDelegate triggerMethod)
		{
			_triggerMethod=triggerMethod;
		}
		
		void IEventTrigger.ExecuteEventTrigger(int eventId,float time,int amount)
		{
			if(_triggerMethod!=null)
			{
				_triggerMethod(eventId,time,amount);
			}
		}
	}
}
