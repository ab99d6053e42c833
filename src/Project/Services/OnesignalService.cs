/*
 * Turns each incoming push notification into a store top-up. The push callback only sets a static
 * flag; a listener component picks it up in Update and starts a coroutine. The coroutine raises
 * the item's balance to ten if it is lower, then after about 0.7 seconds of frames reports the
 * balance and bonus events and shows a dialog. Pushes that arrive while a run is counting down are
 * absorbed into that run.
 */
using Project.Dialogs;
using Project.Events;
using UnityEngine;
using Project.Bonuses.Events;
using System.Collections;
using System.Collections.Generic;

namespace Project.Services
{
	public class OnesignalService : MonoBehaviour
	{
		void Start () {
			OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", OnesignalServiceListener.HandleNotification);
		}
	}
	
	public class OnesignalServiceListener : MonoBehaviour
	{
		[SerializeField]
		private Good good;
		[SerializeField]
		private DialogInfo dialog;
		
		private static bool addCandiesRequest = false;
		private bool candiesAdded = false;
		private float delayTime;
		private int whileIncrementer = 0;
		
		public static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
			// The parameters are ignored; every push just requests a top-up.
			addCandiesRequest = true;
		}
		
 		void Update () {
			if(addCandiesRequest) {
				addCandiesRequest = false;
				// A push that comes while one is being handled joins it.
				if(delayTime > 0f)
					return;
				delayTime = 0.7f;
				candiesAdded = false;
				whileIncrementer = 0;
				StartCoroutine(AddCandies());
			}		
		}
		
		IEnumerator AddCandies() {
			int given = 0;
			while(true) {
				if(!candiesAdded) {
					if(++whileIncrementer < 4)
						continue;
					
					int candiesBalance = StoreService.GetBalance(good.itemId);
					// Example: a balance of 7 gives 3, making 10; a balance of 10 or more gives
					// nothing, and given stays 0.
					if(candiesBalance < 10) {
						given = 10 - candiesBalance;
						StoreService.GiveItem(good.itemId, given);
					}
					candiesAdded = true;
				}
				// delayTime counts down by frame time and is reset only when a new run starts, so
				// while it is positive it also blocks overlapping runs.
				delayTime -= Time.deltaTime;
				if(delayTime < 0f) {
					// Reports the change that the top-up gave.
					Notification<GoodEvent>.Notify(new GoodEvent(good.itemId, GoodEvent.BALANCE_CHANGED, given));
					Notification<BonusEvent>.Notify(new BonusEvent(AppSettings.current.firstRunBonus, BonusEvent.TAKEN, true));
					StartCoroutine(Dialog.ShowDialog(dialog));
					break;
				}
				yield return null;
			}
			
			yield return null;
		}
		
	}
}
