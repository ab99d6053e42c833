/*
 * The back button creates an instance of the backCommand prefab, and creating it is the whole back
 * action. Nothing happens when backCommand is unset.
 */
using UnityEngine;

namespace Project.Controllers
{
	public class SceneController : MonoBehaviour
	{
		[SerializeField]
		GameObject backButton;

		[SerializeField]
		GameObject backCommand;
		
		void OnEnable()
		{
			UIHelper.AttachOnClick(backButton, GoBack);
		}
		
		void OnDisable()
		{
			UIHelper.DetachOnClick(backButton, GoBack);
		}
		
		void GoBack(GameObject sender)
		{
			if (backCommand != null)
			{
				Instantiate(backCommand);
			}
		}
	}
}
