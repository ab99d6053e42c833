/*
 * Base class for click buttons: the OnClick message runs the subclass's DoOnClick unless
 * App.InputBlock.InArea() returns true.
 */
using UnityEngine;

namespace Project.Buttons
{
	public abstract class CustomButton : MonoBehaviour 
	{
		protected abstract void DoOnClick();

		void OnClick()
		{
			if(App.InputBlock.InArea())
			{
				return;
			}
			DoOnClick();
		}
	}
}
