namespace Project.Events
{
	/// <summary>
	/// A balance of a good changed; Amount is the change.
	/// </summary>
	public class GoodEvent : ExtendedEvent
	{
		public static readonly EventSpecial BALANCE_CHANGED = new EventSpecial("Good balance changed");

		public GoodEvent(string itemId, EventSpecial special, int amount) : base(special)
		{
			ItemId = itemId;
			Amount = amount;
		}

		public string ItemId { get; private set; }
		public int Amount { get; private set; }
	}
}
