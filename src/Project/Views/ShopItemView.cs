using System;
using UnityEngine;

namespace Project.Views
{
	/// <summary>
	/// One good in the shop: its title and price, and a tap on it.
	/// </summary>
	public class ShopItemView : MonoBehaviour
	{
		[SerializeField]
		GameObject titleLabel;
		[SerializeField]
		GameObject priceLabel;

		public Good Item { get; set; }

		public event Action<GameObject> OnButtonClick;

		void OnClick()
		{
			if (OnButtonClick != null)
			{
				OnButtonClick(gameObject);
			}
		}

		public void UpdateView()
		{
			if (Item == null)
			{
				return;
			}
			UIHelper.SetText(titleLabel, Controllers.LocalizationController.GetText(Item.title));
			UIHelper.SetText(priceLabel, Item.price);
		}

		public static Good GetShopItem(GameObject obj)
		{
			var view = obj == null ? null : obj.GetComponentInParent<ShopItemView>();
			return view == null ? null : view.Item;
		}
	}
}
