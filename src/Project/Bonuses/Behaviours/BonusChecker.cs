/*
 * Grants a timed bonus good while its store balance is below the bonus maximum. A global timer
 * keyed by the bonus id runs during that time, and a once-per-second coroutine turns each full
 * elapsed period into items, carrying leftover time into a restarted timer. A balance change of
 * that good re-evaluates the timer and reschedules one local notification for when the maximum
 * will be reached. That notification is created and localized in Start, relocalized on language
 * changes, and removed in OnDestroy.
 */
using System;
using UnityEngine;
using System.Collections;
using Project.Events;
using Project.Managers;
using Project.Bonuses.Events;
using Project.Notifications;
using SmartLocalization;

namespace Project.Bonuses.Behaviours
{
	public class BonusChecker : MonoBehaviour, IEventListener<GoodEvent>, IEventListener<LocalizationChangedEvent>
	{
		[SerializeField]
		[Tooltip("Бонус")]
		private BonusInfo bonus;
		[SerializeField]
		[Tooltip("Бонус")]
		private LocalNotificationInfo notificationInfo;

		/// <summary>
		/// Cached in Start for the check loop; updateNotification calls GetPeriod again instead.
		/// </summary>
		private TimeSpan _bonusPeriod;
        private LocalNotification _notification;

		#region IEventListener<GoodEvent> implementation

		void IEventListener<GoodEvent>.HandleEvent (GoodEvent e)
		{
			// Only balance changes of this bonus's own good matter. The timer is updated first, so
			// the notification reads the timer's current state.
			if(bonus != null && bonus.good.itemId == e.ItemId && e.Special == GoodEvent.BALANCE_CHANGED)
			{
				updateBonusTimer();
                updateNotification();
			}
		}
		#endregion

		#region IEventListener<LocalizationChangedEvent> implementation

		void IEventListener<LocalizationChangedEvent>.HandleEvent (LocalizationChangedEvent e)
		{
			if(notificationInfo == null)
			{
				return;
			}
			_notification.title = LanguageManager.Instance.GetTextValue(notificationInfo.title);
			_notification.message = LanguageManager.Instance.GetTextValue(notificationInfo.message);
		}

		#endregion

		void Start()
		{
			_notification = LocalNotificationService.AddNotification();
			if(notificationInfo != null)
			{
				_notification.title = LanguageManager.Instance.GetTextValue(notificationInfo.title);
				_notification.message = LanguageManager.Instance.GetTextValue(notificationInfo.message);
			}
			if(bonus != null)
			{
				_bonusPeriod = bonus.GetPeriod();
				updateBonusTimer();
				updateNotification();
			}
		}

		void OnEnable()
		{
			if(bonus != null)
			{
				Notification<GoodEvent>.AddListener(this);
			}
			Notification<LocalizationChangedEvent>.AddListener(this);
		}

		void OnDisable()
		{
			if(bonus != null)
			{
				Notification<GoodEvent>.RemoveListener(this);
			}
			Notification<LocalizationChangedEvent>.RemoveListener(this);
		}

		void OnDestroy()
		{
			LocalNotificationService.RemoveNotification(_notification);
		}

        private void updateNotification()
        {
            // The delay is the missing items times the period, minus the time already on the
            // timer. Example: maximum 10, balance 7, period 30 min and 10 min elapsed gives 3 × 30
            // − 10 = 80 minutes.
            int balance = Services.StoreService.GetBalance(bonus.good.itemId);
            if (balance > bonus.maximumAmount)
            {
                balance = bonus.maximumAmount;
            }
            int goodsLeftForUser = bonus.maximumAmount - balance;
            TimeSpan timeLeftFromBonus = TimerManager.Global.GetTime(bonus.id);
            TimeSpan timeLeftForBonus = TimeSpan.FromSeconds(goodsLeftForUser * bonus.GetPeriod().TotalSeconds);
            timeLeftForBonus -= timeLeftFromBonus;
            _notification.ScheduleFromDelay(timeLeftForBonus.TotalSeconds);
        }

		private void updateBonusTimer()
		{
			int balance = Services.StoreService.GetBalance(bonus.good.itemId);
			bool needTimer = balance < bonus.maximumAmount;
			if(needTimer)
			{
				if(!TimerManager.Global.HasTimer(bonus.id))
				{
                    //стартуем таймер, если еще ни разу раньше не запускался
					TimerManager.Global.StartTimer(bonus.id);
				}
				// StopCoroutine with a name only stops coroutines started by that name, so both
				// calls use the string to keep a single check loop running.
				StopCoroutine("ProcessCheck");
				StartCoroutine("ProcessCheck");
			}
			else
			{
                //таймер не нужен так как бонус уже получен
				TimerManager.Global.RemoveTimer(bonus.id);
			}
		}

		private IEnumerator ProcessCheck()
		{
			while(TimerManager.Global.HasTimer(bonus.id))
			{
				yield return new WaitForSeconds(1);
				TimeSpan pastTime = TimerManager.Global.GetTime(bonus.id);
				// Items are given only after strictly more than one full period has passed.
				if(pastTime.TotalSeconds > _bonusPeriod.TotalSeconds)
				{
					giveBonus(pastTime);
				}
			}
		}

		private void giveBonus(TimeSpan pastTime)
		{
			int balance = Services.StoreService.GetBalance(bonus.good.itemId);
			if(balance >= bonus.maximumAmount)
			{
                //останавливаемся так как лимит достигнут
				TimerManager.Global.RemoveTimer(bonus.id);
				return;
			}
			// Whole periods elapsed, then capped at the room left under the maximum. Example:
			// period 1800 s, 4000 s elapsed and balance 7 of 10 give count 2 of a possible 3, so
			// the timer restarts with 400 s carried over. With 6000 s elapsed, count reaches 3,
			// the timer is removed and the bonus is flagged.
			int count = Mathf.FloorToInt((float)pastTime.TotalSeconds / (float)_bonusPeriod.TotalSeconds);
			if(count == 0)
			{
				return;
			}
			int possible = bonus.maximumAmount - balance;
            if (count > possible)
            {
                count = possible;
            }
			// MaximumReached is the flag that BonusMaximumReachedChecker polls to show its dialog.
			if(count == possible)
			{
                //лимит будет достигнут
                TimerManager.Global.RemoveTimer(bonus.id);
				bonus.MaximumReached = true;
				HappenedEvents.Global.TakenBonuses.Add(bonus);
			}
			else
			{
                //время, когда бонус не был выдан
                double remainingPastTime = pastTime.TotalSeconds - (count * _bonusPeriod.TotalSeconds);
				TimerManager.Global.StartTimer(bonus.id, TimeSpan.FromSeconds(remainingPastTime));
			}
			// The stored BonusState keeps only this grant's amount, overwriting any earlier one.
			Services.StoreService.GiveItem(bonus.good.itemId, count);
			BonusState state = App.BonusStateManager.GetState(bonus.id);
			state.Taken(count);
			Notification<BonusEvent>.Notify(new BonusEvent(bonus, BonusEvent.TAKEN));
		}
	}
}
