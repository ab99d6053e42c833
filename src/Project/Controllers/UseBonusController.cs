/*
 * A panel that offers to spend one useItem for extra round time. UpdateView shows the item balance
 * and a prompt built from the serialized texts. Clicking use with items left adds timeBonus to the
 * time limit, takes one item and closes the panel. With no items, the click goes through the
 * parental gate to the mini shop. A GoodEvent for the item, such as a purchase there, refreshes
 * the panel and focuses it again.
 */
using UnityEngine;
using Project.Events;
using Project.Parental;
using Project.Services;
using Project.Views;
using Project.Dialogs;

namespace Project.Controllers
{
	public class UseBonusController : MonoBehaviour, IEventListener<GoodEvent>
	{
		[SerializeField]
		float timeBonus = 5;

		[SerializeField]
		Good useItem;

		[SerializeField]
		UseBonusView bonusView;

		[SerializeField]
		GameObject cancelButton;

		[SerializeField]
		string timeUnits;

		[SerializeField]
		string enoughText;

		[SerializeField]
		string notEnoughText;

		[SerializeField]
		GameObject useBonusControl;

		[SerializeField]
		GameObject miniShopControl;

		void IEventListener<GoodEvent>.HandleEvent (GoodEvent e)
		{
			// Events for other items are ignored.
			if (useItem != null && e.ItemId == useItem.itemId)
			{
				UpdateView();
				Control.FocusControl(useBonusControl);
			}
		}
		
		// Use this for initialization
		void Start ()
		{
			UpdateView();
		}

		void UpdateView()
		{
			if (bonusView == null)
			{
				return;
			}
			var balance = StoreService.GetBalance(useItem.itemId);
			bonusView.Amount = balance;
			if (balance > 0) {
				// For example: enoughText, the item title, then "(+5 seconds)?" when timeBonus is
				// 5 and timeUnits is "seconds".
				bonusView.Text = enoughText + " " + useItem.title + " (+" + timeBonus.ToString () + " " + timeUnits + ")?";
			} else {
				// With no items, the panel stays open only if a mini shop is available to buy
				// more. Otherwise it closes itself.
				if (miniShopControl != null)
				{
					bonusView.Text = notEnoughText + " " + useItem.title + " ?";
				}
				else
				{
					Close();
				}
			}
		}

		void OnEnable()
		{
			UIHelper.AttachOnClick(cancelButton, HandleCancelButtonClick);
			if (bonusView != null)
			{
				bonusView.OnUseBonus = HandleViewButtonClick;
			}
			Notification<GoodEvent>.AddListener(this);
		}
		
		void OnDisable()
		{
			UIHelper.DetachOnClick(cancelButton, HandleCancelButtonClick);
			if (bonusView != null)
			{
				bonusView.OnUseBonus = null;
			}
			Notification<GoodEvent>.RemoveListener(this);
		}

		void HandleCancelButtonClick(GameObject obj)
		{
			Close();
		}

		void Close()
		{
			Control.CloseControl(gameObject);
		}

		void HandleViewButtonClick()
		{
			// The balance is read again at click time, not taken from the view.
			var balance = StoreService.GetBalance(useItem.itemId);
			if (balance > 0)
			{
				Gameplay.Context.Time.AddLimit(timeBonus);
				StoreService.TakeItem(useItem.itemId, 1);
				Close();
			}
			else
			{
				// The mini shop is focused only if the gate reports success. A failed gate leaves
				// the panel as it was.
				ParentalGate.ShowGate(delegate(bool success) {
					if (success)
					{
						Control.FocusControl(miniShopControl);
					}
				});
			}
		}	
	}
}
