/*
 * Event about a specific player, carrying that player and one of three specials: new rank reached,
 * progress updated, or progress synchronized.
 */
namespace Project.Events
{
	public class PlayerEvent : ExtendedEvent
	{
		public static readonly EventSpecial NEW_RANK_REACHED = new EventSpecial("Player reached new rank");
		
		public static readonly EventSpecial PROGRESS_UPDATED = new EventSpecial("Player progress updated");
		public static readonly EventSpecial PROGRESS_SYNCHRONIZED = new EventSpecial("Player progress synchronized");
		
		public IPlayer Player {
			get;
			private set;
		}
		
		public PlayerEvent (IPlayer player, EventSpecial special)
			: base(special)
		{
			Player = player;
		}
	}
}
