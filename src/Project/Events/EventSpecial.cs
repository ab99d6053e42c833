/*
 * Tag naming an event's kind; ToString returns its text, and the text of NONE is "*".
 */
namespace Project.Events
{
	public class EventSpecial
	{
		private string _text;

		public EventSpecial (string text)
		{
			_text = text;
		}
		
		public static EventSpecial NONE=new EventSpecial("*");
		
		public override string ToString ()
		{
			return _text;
		}
	}
}
