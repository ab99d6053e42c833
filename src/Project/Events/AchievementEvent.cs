/*
 * Event that carries an achievement; COMPLETED is the shared special marking an achievement as
 * completed.
 */
using Project.Dialogs;

namespace Project.Events
{
	public class AchievementEvent : ExtendedEvent
	{
		public AchievementEvent(Achievement achievement, EventSpecial special) : base(special)
		{
			Achievement = achievement;
		}

		public static readonly EventSpecial COMPLETED = new EventSpecial("Achievement is completed");

		public Achievement Achievement 
		{ 
			get;
			private set; 
		}
	}
}
