namespace Project.Events
{
	/// <summary>
	/// The outcome of a purchase in the shop.
	/// </summary>
	public class ShopEvent : ExtendedEvent
	{
		public static readonly EventSpecial PURCHASE_COMPLETE = new EventSpecial("Purchase complete");
		public static readonly EventSpecial PURCHASE_CANCELED = new EventSpecial("Purchase canceled");

		public ShopEvent(string itemId, EventSpecial special) : base(special)
		{
			ItemId = itemId;
		}

		public string ItemId { get; private set; }
	}
}
