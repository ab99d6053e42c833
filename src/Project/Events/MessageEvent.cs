/*
 * Event carrying a text message beside its kind tag.
 */
namespace Project.Events
{
	public class MessageEvent:ExtendedEvent
	{
		public MessageEvent (string text,EventSpecial special) : base(special)
		{
			Text = text;
		}
		
		public string Text {get;private set;}		
	}
}
