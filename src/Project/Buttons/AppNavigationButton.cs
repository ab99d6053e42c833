/*
 * Navigates the app to the NavigationInfo asset assigned in the inspector when clicked.
 */
using UnityEngine;

namespace Project.Buttons
{
	public class AppNavigationButton : CustomButton 
	{
		[SerializeField]
		private NavigationInfo navigateTo;

		public AppNavigationButton()
		{

		}

		protected override void DoOnClick ()
		{
			App.Navigate(navigateTo);
		}
	}
}
