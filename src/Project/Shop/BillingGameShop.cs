using System.Collections.Generic;
using Billing;
using Project.Events;
using Project.Services;
using UnityEngine;

namespace Project.Shop
{
	/// <summary>
	/// The shop service: buys through the store's billing and credits what was paid for, a pack as
	/// its amount of the packed good; it serves GameShop while enabled.
	/// </summary>
	public class BillingGameShop : MonoBehaviour, IGameShop
	{
		void OnEnable()
		{
			GameShop.AddService(this);
		}

		void OnDisable()
		{
			GameShop.RemoveService(this);
		}

		public void BuyItem(string itemId)
		{
			BillingClient.Purchase(itemId, (productId, result) => {
				if (result == PurchaseResult.Paid)
				{
					Credit(productId);
					Notification<ShopEvent>.Notify(new ShopEvent(productId, ShopEvent.PURCHASE_COMPLETE));
				}
				else
				{
					Notification<ShopEvent>.Notify(new ShopEvent(productId, ShopEvent.PURCHASE_CANCELED));
				}
			});
		}

		/// <summary>
		/// Gives back the lifetime goods bought before that the player does not have.
		/// </summary>
		public void RestorePurchases()
		{
			BillingClient.RestorePurchases((IList<string> productIds) => {
				foreach (var productId in productIds)
				{
					var good = Good.FindById(productId);
					if (good != null && good.lifetime && !StoreService.HasItem(productId))
					{
						Credit(productId);
					}
				}
			});
		}

		/// <summary>
		/// The goods come from the app's data, so there is nothing to fetch.
		/// </summary>
		public void RefreshItems()
		{
		}

		static void Credit(string productId)
		{
			var good = Good.FindById(productId);
			if (good != null && good.packOf != null)
			{
				StoreService.GiveItem(good.packOf.itemId, good.packAmount);
			}
			else
			{
				StoreService.GiveItem(productId, 1);
			}
		}
	}
}
