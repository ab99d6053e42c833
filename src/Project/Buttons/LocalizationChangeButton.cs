/*
 * Switches to the next language on click and labels itself with the language a further click would
 * select. As a plain MonoBehaviour, its clicks are not filtered by App.InputBlock.
 */
using UnityEngine;
using Project.Controllers;

namespace Project.Buttons
{
	public class LocalizationChangeButton : MonoBehaviour 
	{
		public LocalizationChangeButton()
		{

		}

		void Start () 
		{
			updateButtonLabel();
		}
		
		void OnClick()
		{
			LocalizationController.ChangeNext(true);
			updateButtonLabel();
		}

		private void updateButtonLabel()
		{
			UILabel label = GetComponentInChildren<UILabel>();
			label.text = LocalizationController.GetNextLanguageName();
		}
	}
}
