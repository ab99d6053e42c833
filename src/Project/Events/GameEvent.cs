/*
 * Event about one Game, with shared tags for its kinds such as started, paused, resumed and
 * finished.
 */
namespace Project.Events
{
	public class GameEvent:ExtendedEvent
	{
		public GameEvent(Game game,EventSpecial special):base(special)
		{
			Game=game;
		}
		
		/// <summary>
		/// EventSpecial has no Equals override, so two tags with equal text are still different
		/// objects; senders should use these shared instances.
		/// </summary>
		public static readonly EventSpecial STARTED = new EventSpecial("Game Started"); 
		public static readonly EventSpecial PAUSED = new EventSpecial("Game Paused"); 
		public static readonly EventSpecial RESUME = new EventSpecial("Game Resumed"); 
		public static readonly EventSpecial FINISHED = new EventSpecial("Game Finished"); 
		public static readonly EventSpecial BECAME_AVAILABLE = new EventSpecial("Game became available to play"); 
		public static readonly EventSpecial RESULT_CHANGED = new EventSpecial("Game result is changed"); 

		public Game Game {get;private set;}
	}
}
