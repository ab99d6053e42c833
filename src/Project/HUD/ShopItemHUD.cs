/*
 * Shows how much of one shop good the player holds, as "x" followed by the balance, or "999*" when
 * the good is unlimited. The label is set at Start. It is set again when a BALANCE_CHANGED event
 * names this good or its unlimited variant, and only then does Changed trigger the HUD effects.
 */
using UnityEngine;
using Project.Events;
using Project.Services;

namespace Project.HUD
{
    /// <summary>
    /// HUD отображение элемента магазина.
    /// </summary>
    public class ShopItemHUD : HUDBehaviour, IEventListener<GoodEvent>
    {
        [SerializeField]
        private Good good;

        [SerializeField]
        private UILabel label;

        // Использование события для определенного индивидуального (получателя)
        void IEventListener<GoodEvent>.HandleEvent(GoodEvent e)
        {
            if (good != null && e.Special == GoodEvent.BALANCE_CHANGED)
            {
                // Matches either id; an event for any other good leaves the label and effects
                // untouched.
                if (good.itemId == e.ItemId || (good.unlimitGood != null && good.unlimitGood.itemId == e.ItemId))
                {
                    UpdateLabel();
                    Changed();
                }
            }
        }

        private void Start()
        {
            UpdateLabel();
        }

        private void OnEnable()
        {
            Notification<GoodEvent>.AddListener(this);
        }

        private void OnDisable()
        {
            Notification<GoodEvent>.RemoveListener(this);
        }

        private void UpdateLabel()
        {
            if (label == null)
            {
                return;
            }

            if (good == null)
            {
                // Without a good, the label shows a zero count.
                label.text = "x0";
                return;
            }

            if (good != null)
            {
                if (StoreService.IsUnlimited(good.itemId))
                {
                    label.text = "999*";
                }
                else
                {
                    label.text = "x" + StoreService.GetBalance(good.itemId);
                }
            }
        }
    }

}
