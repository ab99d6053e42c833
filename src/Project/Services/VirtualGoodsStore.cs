using Project.Events;
using UnityEngine;

namespace Project.Services
{
	/// <summary>
	/// Keeps balances in PlayerPrefs and tells of every change with GoodEvent; the goods are the
	/// assets in Resources/Goods. An unlimited good is never used up.
	/// </summary>
	public class VirtualGoodsStore : IStoreService
	{
		const string KEY_PREFIX = "store.balance.";

		public int GetBalance(string itemId)
		{
			return PlayerPrefs.GetInt(KEY_PREFIX + itemId, 0);
		}

		public bool IsUnlimited(string itemId)
		{
			var good = Good.FindById(itemId);
			return good != null && good.unlimitGood != null && GetBalance(good.unlimitGood.itemId) > 0;
		}

		public void GiveItem(string itemId, int amount = 1)
		{
			PlayerPrefs.SetInt(KEY_PREFIX + itemId, GetBalance(itemId) + amount);
			Notification<GoodEvent>.Notify(new GoodEvent(itemId, GoodEvent.BALANCE_CHANGED, amount));
		}

		public void TakeItem(string itemId, int amount = 1)
		{
			if (IsUnlimited(itemId))
			{
				return;
			}
			var balance = GetBalance(itemId);
			var taken = Mathf.Min(balance, amount);
			PlayerPrefs.SetInt(KEY_PREFIX + itemId, balance - taken);
			Notification<GoodEvent>.Notify(new GoodEvent(itemId, GoodEvent.BALANCE_CHANGED, -taken));
		}
	}
}
