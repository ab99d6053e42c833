/*
 * Grants the first-run bonus once per device. When the app is not on its first run, the component
 * removes itself. Otherwise, if the stored state for the bonus is not yet initiated, it survives
 * scene loads, waits for the store service and gives the maximum amount one item at a time. It
 * then marks the state initiated, records the amount, raises MaximumReached and sends
 * BonusEvent.TAKEN with TakenMaximum set, before removing itself.
 */
using UnityEngine;
using System.Collections;

namespace Project.Bonuses.Behaviours
{
    public class GiveFirstRunBonusBehaviour : MonoBehaviour
    {
        [SerializeField]
        private float delay = 0.5f;

        void Awake()
        {
            if (!App.IsFirstRun)
            {
                //Если не первый зупуск то удаляем
                Destroy(this);
            }
        }

        void Start()
        {
            if (AppSettings.current.firstRunBonus != null)
            {
                //находим состояние текущего бонуса
                BonusState state = App.BonusStateManager.GetState(AppSettings.current.firstRunBonus.id);
                //выдаем бонус только если не выдавали раньше на этом же устройстве
                if (!state.initiated)
                {
                    StartCoroutine(giveBonus());
                }
            }
        }

        /// <summary>
        /// Execute bonus
        /// </summary>
        /// <returns></returns>
        private IEnumerator giveBonus()
        {
            //сохраняем компонент при смене сцены
            DontDestroyOnLoad(this);
            //ждем когда сервис покупок станет доступен
            while (!Services.StoreService.IsAvailable())
            {
                yield return null;
            }
            BonusInfo bonus = AppSettings.current.firstRunBonus;
            int amount = bonus.maximumAmount;
            // A wait follows each item, so a maximum of 3 with the default 0.5 s delay spreads the
            // grant over 1.5 s.
            while (amount > 0)
            {
                Services.StoreService.GiveItem(bonus.good.itemId, 1);
                amount--;
                yield return new WaitForSeconds(delay);
            }
            BonusState state = App.BonusStateManager.GetState(AppSettings.current.firstRunBonus.id);
            state.initiated = true;
            state.Taken(bonus.maximumAmount);
            bonus.MaximumReached = true;
            Project.Events.Notification<Bonuses.Events.BonusEvent>.Notify(new Bonuses.Events.BonusEvent(AppSettings.current.firstRunBonus, Bonuses.Events.BonusEvent.TAKEN, true));
            Destroy(this);
        }
    }
}
