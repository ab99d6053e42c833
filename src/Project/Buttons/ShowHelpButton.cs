/*
 * On click, asks App to show the help with id helpId for this GameObject.
 */
using UnityEngine;

namespace Project.Buttons
{
	//Кнопки которая показывает контрол
	public class ShowHelpButton : CustomButton 
	{
		[SerializeField]
		public int helpId;
	
		public ShowHelpButton()
		{

		}

		protected override void DoOnClick ()
		{
			App.ShowHelp(gameObject, helpId);
		}
	}
}
