/*
 * Fills an NGUI grid with one item widget per good from the shop list that the inspector type
 * selects, then centers on a recommended item. Building runs as a coroutine: old widgets are
 * destroyed, a frame passes, new widgets are created and wired to OnItemClick, the grid is
 * repositioned, and focusing happens after another frame. Clicking a widget buys its good unless
 * it is a lifetime good that is already owned.
 */
using UnityEngine;
using System.Collections.Generic;
using Project.Services;
using Project.Shop;

namespace Project.Views
{
	public class ShopView : MonoBehaviour
	{
		private enum ShopViewType
		{
			Full,
			Mini,
			Free
		}

		[SerializeField]
		private ShopViewType shopType;

		[SerializeField]
		private GameObject shopItemViewPrefab;

		[SerializeField]
		private UIGrid grid;

		private Good[] _items;

		private void Start()
		{
			if (shopType == ShopViewType.Full)
			{
				_items = GameShopSettings.current.shopItems;
			}
			else if (shopType == ShopViewType.Mini)
			{
				_items = GameShopSettings.current.miniShopItems;
			}
			else
			{
				_items = GameShopSettings.current.freeItems;
			}

            CreateWidgets();
		}
	
		private void HandleStoreInitialized()
		{
			CreateWidgets();
		}
	
		private void CreateWidgets()
		{
			if (_items == null)
				return;

			if (grid == null)
				return;

			if (shopItemViewPrefab == null)
				return;

			StartCoroutine(internalCreateWidgets());
		}

		private System.Collections.IEnumerator internalCreateWidgets()
		{
			DestroyWidgets();
			yield return null;

			foreach (var item in _items)
			{
				// Skips non-lifetime packs whose packed item StoreService already reports as
				// unlimited.
				if (!item.lifetime && item.packOf != null && StoreService.IsUnlimited(item.packOf.itemId))
				{
					continue;
				}

				GameObject itemObj = NGUITools.AddChild(grid.gameObject, shopItemViewPrefab);
				NGUITools.BringForward(itemObj);

				ShopItemView itemView = itemObj.GetComponent<ShopItemView>();
				if (itemView != null)
				{
					itemView.Item = item;
					itemView.OnButtonClick += OnItemClick;
					itemView.UpdateView();
				}
			}

			grid.Reposition();
			yield return null;

			FocusOnRecommended();
			yield return null;
		}

		public void FocusOnRecommended()
		{
			if (grid == null)
				return;

			Transform toItem = null;
			foreach (Transform t in grid.transform)
			{
				var itemView = t.gameObject.GetComponent<ShopItemView>();
				if (itemView != null && itemView.Item is ShopItem && ((ShopItem)itemView.Item).recommended)
				{
					// There is no break, so with several recommended items the last child found
					// wins: for A (recommended), B, C (recommended) it centers on C.
					toItem = t;
				}
			}

			if (toItem != null)
			{
				var centerComp = GetComponentInChildren<UICenterOnChild>();
				if (centerComp != null)
				{
					centerComp.CenterOn(toItem);
				}
			}
		}
	
		private void DestroyWidgets()
		{
			if (grid == null)
				return;

			List<Transform> list = grid.GetChildList();
			// Children are detached before DestroyImmediate, so the grid's transform no longer
			// lists them.
			grid.transform.DetachChildren();

			foreach(Transform item in list)
			{
				DestroyImmediate(item.gameObject);
			}
		}

		private void OnItemClick(GameObject obj)
		{
			var item = ShopItemView.GetShopItem(obj);
			if (item != null)
			{
				// Non-lifetime goods can be bought again and again; lifetime goods only while they
				// are not yet owned.
				var owned = item.lifetime && StoreService.HasItem(item.itemId);
				if (!owned)
				{
					GameShop.BuyItem(item.itemId);
				}
			}
		}
	}
}
