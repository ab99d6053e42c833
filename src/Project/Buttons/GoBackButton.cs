/*
 * Asks App to navigate to the previous screen on click.
 */
using UnityEngine;

namespace Project.Buttons
{
	public class GoBackButton : CustomButton 
	{
		public GoBackButton()
		{

		}

		protected override void DoOnClick ()
		{
			App.NavigateBack();
		}
	}
}
