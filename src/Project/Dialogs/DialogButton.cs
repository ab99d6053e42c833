/*
 * Closes the nearest parent dialog with the configured result when OnClick is received. It does
 * nothing outside a dialog.
 */
using UnityEngine;

namespace Project.Dialogs
{
	public class DialogButton : MonoBehaviour
	{
		[SerializeField]
		ModalResultEnum modalResult = ModalResultEnum.Ok;
		
		void OnClick()
		{
			var dc = GetComponentInParent<DialogController>();
			
			if (dc != null)
			{
				dc.Close(modalResult);
			}
		}
	}
}
