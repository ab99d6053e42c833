using UnityEngine;

namespace Project.Shop
{
	/// <summary>
	/// Purchases through the shop service that registered itself; without one the shop is not
	/// available and nothing is bought.
	/// </summary>
	public static class GameShop
	{
		static IGameShop _shop;

		public static void AddService(IGameShop shop)
		{
			_shop = shop;
		}

		public static void RemoveService(IGameShop shop)
		{
			if (_shop == shop)
			{
				_shop = null;
			}
		}

		public static bool IsAvailable()
		{
			return _shop != null;
		}

		public static void BuyItem(string itemId)
		{
			if (_shop == null)
			{
				Debug.LogWarning("GameShop: no shop to buy " + itemId);
				return;
			}
			_shop.BuyItem(itemId);
		}

		public static void RestorePurchases()
		{
			if (_shop != null)
			{
				_shop.RestorePurchases();
			}
		}
	}
}
