/*
 * Shop actions: buy by item id, restore purchases, refresh items.
 */
namespace Project.Shop
{
	public interface IGameShop
	{
		void BuyItem(string itemId);
		void RestorePurchases();
		void RefreshItems();
	}
}
