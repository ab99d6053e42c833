/*
 * Closes its own dialog with Ok as soon as gameplay is no longer paused.
 */
using UnityEngine;
using Project.Dialogs;

namespace Project.Controllers
{
	public class PauseDialogController : MonoBehaviour
	{
		void Update()
		{
			if (Gameplay.Paused)
			{
				return;
			}
			
			Dialog.CloseDialog(gameObject, ModalResultEnum.Ok);
		}
	}
}
