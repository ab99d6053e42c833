/*
 * While enabled, listens for shop events. One second after PURCHASE_COMPLETE, it navigates to
 * afterPurchaseNavigation. GoNext is called by Invoke through its name string, so renaming it
 * breaks that call.
 */
using UnityEngine;
using Project.Controllers;
using Project.Events;

namespace Project.Controllers
{
	public class ShopSceneController : MonoBehaviour, IEventListener<ShopEvent>
	{
		[SerializeField]
		NavigationInfo afterPurchaseNavigation;

		void IEventListener<ShopEvent>.HandleEvent (ShopEvent e)
		{
			if (e.Special == ShopEvent.PURCHASE_COMPLETE)
			{
				Invoke("GoNext", 1);
			}
		}
		
		// Use this for initialization
		void Start ()
		{
		}

		void OnEnable()
		{
			Notification<ShopEvent>.AddListener(this);
		}
		
		void OnDisable()
		{
			Notification<ShopEvent>.RemoveListener(this);
		}

		void GoNext()
		{
			App.Navigate(afterPurchaseNavigation);			
		}
	}
}
