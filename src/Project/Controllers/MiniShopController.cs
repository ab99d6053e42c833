/*
 * A mini shop that removes its whole object when the back button is clicked. The click handler is
 * attached only while the shop is enabled.
 */
using UnityEngine;
using Project.Events;
using Project.Services;

namespace Project.Controllers
{
	public class MiniShopController : MonoBehaviour
	{
		[SerializeField]
		GameObject backButton;

		// Use this for initialization
		void Start ()
		{
		}

		void OnEnable()
		{
			UIHelper.AttachOnClick(backButton, GoBack);
		}
		
		void OnDisable()
		{
			UIHelper.DetachOnClick(backButton, GoBack);
		}

		private void GoBack(GameObject sender)
		{
			Destroy(gameObject);
		}		
	}
}
