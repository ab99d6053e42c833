namespace Project.Services
{
	/// <summary>
	/// Balances of the player's virtual goods, kept across runs by the store's service.
	/// </summary>
	public static class StoreService
	{
		static readonly IStoreService _service = new VirtualGoodsStore();

		public static bool IsAvailable()
		{
			return _service != null;
		}

		public static int GetBalance(string itemId)
		{
			return _service.GetBalance(itemId);
		}

		/// <summary>
		/// A good is owned when there is some of it or it is unlimited.
		/// </summary>
		public static bool HasItem(string itemId)
		{
			return GetBalance(itemId) > 0 || IsUnlimited(itemId);
		}

		public static bool IsUnlimited(string itemId)
		{
			return _service.IsUnlimited(itemId);
		}

		public static void GiveItem(string itemId, int amount = 1)
		{
			_service.GiveItem(itemId, amount);
		}

		public static void TakeItem(string itemId, int amount = 1)
		{
			_service.TakeItem(itemId, amount);
		}
	}
}
