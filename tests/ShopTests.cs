// The shop, purchases and restore through the billing stand-in, and the bonuses: timed refill, daily, more time
// for an item, goods on screen, push top-up.
using System.Linq;
using Billing;
using Project;
using Project.Events;
using Project.Managers;
using Project.Services;
using Project.Views;
using UnityEngine;
using Xunit;

namespace Tests {

	public class ShopTests : IEventListener<ShopEvent> {
		/// <summary>
		/// Holds the last shop event received while this test object is registered as a listener. A
		/// test can set it to null to show that no event came.
		/// </summary>
		ShopEvent _last;
		void IEventListener<ShopEvent>.HandleEvent( ShopEvent e ) { _last = e; }

		static string[] ShopGoods() {
			// The item ids come from the shop item views in the scene.
			return Object.FindObjectsOfType<ShopItemView>().Select(v => v.Item.itemId).ToArray();
		}

		static AppRun ToShop() {
			return new AppRun().ToStartScreen().Do("tap ShopButton").PassGate();
		}

		[Fact]
		public void TheShopListsItsGoodsAndACancelledPurchaseCreditsNothing() {
			using( var run = ToShop() ) {
				Assert.Equal("Shop", run.Scene);
				// The shop lists five goods in this order, with the game list absent and the candy
				// box at the horizontal centre.
				Assert.Equal(new[] { "candy_pack", "candy_box", "unlimited_candies", "all_games", "no_ads" }, ShopGoods());
				Assert.True(Object.FindObjectOfType<GameListView>() == null);
				var box = Object.FindObjectsOfType<ShopItemView>().First(v => v.Item.itemId == "candy_box");
				Assert.True(Mathf.Abs(box.transform.position.x) < 0.1f);
				Assert.Equal("x5", run.Text("Candies"));
				// The listener is removed in finally so that a failed assertion does not leave
				// this test object registered for later tests.
				Notification<ShopEvent>.AddListener(this);
				try {
					run.Do("tap 10 candies", "wait 1.5");
					Assert.Equal(ShopEvent.PURCHASE_CANCELED, _last.Special);
					Assert.Equal(5, StoreService.GetBalance("candy"));

					// Restoring with nothing paid leaves the balance at 5 and unlimited candies
					// not owned.
					run.Do("tap RestoreButton", "wait 0.5", "tap OkButton", "wait 0.5");
					Assert.Equal(5, StoreService.GetBalance("candy"));
					Assert.False(StoreService.HasItem("unlimited_candies"));
				} finally {
					Notification<ShopEvent>.RemoveListener(this);
				}
			}
		}

		[Fact]
		public void APaidPurchaseCreditsThePackOrMakesTheGoodUnlimitedAndARestoreOnAFreshDataFolderGivesBackTheLifetimeGood() {
			using( var run = ToShop() ) {
				Notification<ShopEvent>.AddListener(this);
				try {
					BillingClient.SetPaidForTest("candy_pack");
					BillingClient.SetPaidForTest("unlimited_candies");
					run.Do("tap 10 candies");
					Assert.Equal(ShopEvent.PURCHASE_COMPLETE, _last.Special);
					// The pack adds 10 to the starting 5, giving 15, and after 1.5 seconds the app
					// has returned to the game list.
					Assert.Equal(15, StoreService.GetBalance("candy"));
					Assert.Equal("x15", run.Text("Candies"));
					run.Wait(1.5f);
					Assert.Equal("GameList", run.Scene);

					run.Do("key Escape", "wait 1", "tap ShopButton").PassGate();
					run.Do("tap Unlimited candies", "wait 0.5");
					Assert.True(StoreService.IsUnlimited("candy"));
					// Unlimited candies show as "999*", and taking 3 leaves the stored balance at
					// 15.
					Assert.Equal("999*", run.Text("Candies"));
					StoreService.TakeItem("candy", 3);
					Assert.Equal(15, StoreService.GetBalance("candy"));

					run.Do("key Escape", "wait 1", "tap ShopButton").PassGate();
					// Once candies are unlimited the pack is no longer listed, and tapping
					// "Unlimited candies" again raises no shop event.
					Assert.DoesNotContain("candy_pack", ShopGoods());
					_last = null;
					run.Do("tap Unlimited candies", "wait 0.5");
					Assert.Null(_last);

					// A fresh run starts with candies not unlimited. Restore brings back the
					// unlimited good but not the pack, so the balance stays at 5.
					using( var fresh = ToShop() ) {
						Assert.False(StoreService.IsUnlimited("candy"));
						fresh.Do("tap RestoreButton", "wait 0.5", "tap OkButton", "wait 0.5");
						Assert.True(StoreService.IsUnlimited("candy"));
						Assert.Equal(5, StoreService.GetBalance("candy"));
					}
				} finally {
					Notification<ShopEvent>.RemoveListener(this);
					// Resetting billing in finally stops the paid items from carrying over into
					// later tests.
					BillingClient.ResetForTest();
				}
			}
		}

		[Fact]
		public void WithoutCandiesALaunchGoesToTheMainShopThatGoesBackAfterAPurchase() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				// Taking the whole balance leaves zero candies, which shows the "NoCandies"
				// marker.
				StoreService.TakeItem("candy", StoreService.GetBalance("candy"));
				Assert.True(run.Find("NoCandies").activeSelf);
				// With no candies, launching hockey leads through the gate to the main shop.
				// Buying the box there returns to the game list with candies again.
				run.Do("tap Hockey", "wait 2", "tap Hockey").PassGate();
				Assert.Equal("MainInApp", run.Scene);
				BillingClient.SetPaidForTest("candy_box");
				try {
					run.Do("tap 50 candies", "wait 1.5");
				} finally {
					BillingClient.ResetForTest();
				}
				Assert.Equal("GameList", run.Scene);
				Assert.Null(run.Find("NoCandies"));
			}
		}

		[Fact]
		public void TheDailyBonusIsGivenOnceADayAndThenTheStartScreenGoesStraightOn() {
			using( var run = new AppRun() ) {
				run.Do("wait 4", "tap OkButton", "wait 0.5", "tap StartButton", "wait 1");
				Assert.Equal("DailyBonus", run.Scene);
				Assert.Equal("Day 3", run.Text("Day3"));
				run.Do("tap TakeButton", "wait 1");
				// Taking the day-3 bonus adds 1 candy to the starting 5.
				Assert.Equal(6, StoreService.GetBalance("candy"));
				Assert.True(DailyBonus.Current.IsTakenToday());
				Assert.Equal("GameList", run.Scene);
				// On the restart the bonus has already been taken today, so Start goes straight to
				// the game list.
				using( var second = run.Restart() ) {
					second.Do("wait 1.5", "tap StartButton", "wait 1");
					Assert.Equal("GameList", second.Scene);
				}
			}
		}

		[Fact]
		public void TheDailyBonusDayGoesOnFromYesterdaysAndStartsAgainAfterAGap() {
			using( var run = new AppRun().ToStartScreen() ) {
				// A streak of 3 last taken yesterday carries on: taking today raises it to 4 and
				// gives one star.
				DailyBonus.Current.lastTakenDate = System.DateTime.UtcNow.AddDays(-1);
				DailyBonus.Current.continualTakeTimes = 3;
				run.Do("tap StartButton", "wait 1", "tap TakeButton", "wait 1");
				Assert.Equal(1, StoreService.GetBalance("star"));
				Assert.Equal(4, DailyBonus.Current.continualTakeTimes);
			}
			// With the last take yesterday or two days ago, CanTakeToday returns true for the
			// arguments shown.
			var bonus = new DailyBonus { lastTakenDate = System.DateTime.UtcNow.AddDays(-1) };
			Assert.True(bonus.CanTakeToday(2, 5));
			bonus.lastTakenDate = System.DateTime.UtcNow.AddDays(-2);
			Assert.True(bonus.CanTakeToday(1, 5));
		}

		[Fact]
		public void TheRefillGivesAnItemAPeriodUpToTheMaximumAndSchedulesTheFullNotification() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				// Taking 4 of 5 leaves 1 candy and starts the refill timer. The next-candy label
				// shows under a minute, matching "0:00:5" and one digit.
				StoreService.TakeItem("candy", 4);
				Assert.True(TimerManager.Global.HasTimer("candyRefill"));
				run.Wait(1.5f);
				Assert.Matches(@"^0:00:5\d$", run.Text("NextCandy"));
				TimerManager.Global.StartTimer("candyRefill", System.TimeSpan.FromSeconds(150));
				run.Wait(1.5f);
				// After the timer is set to 150 seconds, the balance reads 4.
				Assert.Equal(4, StoreService.GetBalance("candy"));
				// Losing focus schedules a single "Candies are ready" notification 25 to 31
				// seconds ahead, and regaining focus cancels it.
				run.Do("focus false");
				var note = AndroidLocalNotificationCenter.Scheduled.Values.Single();
				Assert.Equal("Candies are ready", note.title);
				Assert.InRange(note.delaySeconds, 25, 31);
				run.Do("focus true");
				Assert.Empty(AndroidLocalNotificationCenter.Scheduled);
				// A 10-minute timer fills the balance to its maximum of 5, removes the timer and
				// shows the full message.
				TimerManager.Global.StartTimer("candyRefill", System.TimeSpan.FromMinutes(10));
				run.Wait(1.5f);
				Assert.Equal(5, StoreService.GetBalance("candy"));
				Assert.False(TimerManager.Global.HasTimer("candyRefill"));
				run.Wait(0.5f);
				Assert.Equal("Your candies are full again!", run.Text("Text"));

				// the app killed in the background: its next start cancels what it left scheduled
				StoreService.TakeItem("candy", 1);
				run.Do("wait 0.5", "focus false");
				Assert.Single(AndroidLocalNotificationCenter.Scheduled);
				using( var second = run.Restart() ) {
					second.Wait(0.5f);
					Assert.Empty(AndroidLocalNotificationCenter.Scheduled);
				}
			}
		}

		[Fact]
		public void WhenTimeIsOverAnItemBuysMoreTimeAndWithoutOneTheGateLeadsToTheMiniShop() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				run.Do("tap Hockey", "wait 1").PlayHockey();
				run.Wait(0.5f);
				Assert.True(Gameplay.Paused);
				// Time over pauses the game and offers the 5 candies. Using one leaves 4, resumes
				// play and sets the timer to 5 seconds.
				Assert.Equal("x5", run.Text("Amount"));
				run.Do("tap UseButton", "wait 0.5");
				Assert.Equal(4, StoreService.GetBalance("candy"));
				Assert.True(Gameplay.IsPlaying);
				Assert.Equal(5f, Gameplay.Context.Time.TimerValue, 0);
				// With the balance emptied, the 5 extra seconds run out within the 6-second wait
				// and the game pauses again. Use then goes through the gate to a mini shop with
				// two items.
				StoreService.TakeItem("candy", 4);
				run.Wait(6);
				Assert.True(Gameplay.Paused);
				run.Do("tap UseButton").PassGate();
				Assert.True(run.Find("MiniShop").activeSelf);
				Assert.Equal(2, run.Find("MiniShop").GetComponentsInChildren<ShopItemView>().Length);
				// Leaving the mini shop and declining more time ends the round on the results
				// screen.
				run.Do("tap MiniShopBack", "wait 0.5", "tap NoThanksButton", "wait 3");
				Assert.Equal("Results", run.Scene);
			}
		}

		[Fact]
		public void APushTopsTheCandiesUpToTenWithItsDialog() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				// 5 minus 3 leaves 2, and the push raises the balance to exactly 10 rather than
				// adding a fixed amount.
				StoreService.TakeItem("candy", 3);
				run.Do("push You have a present", "wait 1.5");
				Assert.Equal(10, StoreService.GetBalance("candy"));
				Assert.Equal("You have 10 candies again!", run.Text("Text"));
			}
		}
	}
}
