/*
 * Logs whether GameShop is available and navigates to the assigned destination only when it is;
 * otherwise the click does nothing.
 */
using UnityEngine;
using Project.Shop;
using Project.Commands;

namespace Project.Buttons
{
	public class ShopNavigationButton : CustomButton 
	{
		[SerializeField]
		private NavigationInfo navigateTo;

		public ShopNavigationButton()
		{

		}

		protected override void DoOnClick()
		{
			Debug.Log("GameShop is available " + GameShop.IsAvailable());
			if(GameShop.IsAvailable())
			{
				App.Navigate(navigateTo);
			}
		}
	}
}
