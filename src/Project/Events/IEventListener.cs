/*
 * Receives events of one type derived from ExtendedEvent through HandleEvent.
 */
namespace Project.Events
{
	public interface IEventListener<TEvent>
		where TEvent: ExtendedEvent
	{
		void HandleEvent(TEvent e);
	}
}
