/*
 * Passes this button's GameObject to Control.CloseControl on click.
 */
using UnityEngine;

namespace Project.Buttons
{
	public class CloseControlButton : CustomButton 
	{
		public CloseControlButton()
		{

		}

		protected override void DoOnClick ()
		{
			Control.CloseControl(gameObject);
		}
	}
}
