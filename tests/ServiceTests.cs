// The services: ads, analytics, social sign-in and sharing, the leaderboard and cloud progress.
using System;
using System.IO;
using System.Linq;
using Heyzap;
using Parse;
using Project;
using Project.Services;
using Project.Social;
using Soomla.Profile;
using UnityEngine;
using Xunit;

namespace Tests {

	public class ServiceTests {

		[Fact]
		public void AnAdShowsOnEveryNthRequestTheServedSettingsNameAndNoneWhileTheNoAdsGoodIsOwned() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				Assert.Equal(3, Project.Adv.AdvSettings.current.showEveryNthRequest);
				// The ad library is reset and started inside the test, so that the interstitial
				// count begins at zero here.
				HeyzapAds.Reset();
				HeyzapAds.Start("key", HeyzapAds.FLAG_NO_OPTIONS);
				run.Do("tap BackButton", "wait 1", "tap StartButton", "wait 1", "tap BackButton", "wait 1");
				// Three Back taps so far leave no interstitial shown, and the fourth makes it one.
				Assert.Equal(0, HZInterstitialAd.ShownCount);
				run.Do("tap StartButton", "wait 1", "tap BackButton", "wait 1");
				Assert.Equal(1, HZInterstitialAd.ShownCount);
				// Once the "no_ads" good is owned, two more trips still leave the count at one.
				StoreService.GiveItem("no_ads", 1);
				run.Do("tap StartButton", "wait 1", "tap BackButton", "wait 1", "tap StartButton", "wait 1", "tap BackButton", "wait 1");
				Assert.Equal(1, HZInterstitialAd.ShownCount);
			}
		}

		[Fact]
		public void TheAppTheButtonsAndTheRoundLogTheirEvents() {
			// The log is cleared before the app starts, so "App::Run {count=1}" can only come from
			// this run.
			NerdFlurry.Logged.Clear();
			using( var run = new AppRun() ) {
				run.ToGameList();
				run.Do("tap Hockey", "wait 1");
				Gameplay.Context.Time.Start();
				// Cutting 59 seconds ends the hockey round quickly. Declining more time then ends
				// the round, and the end event is logged with a score of 0.
				Gameplay.Context.Time.AddLimit(-59);
				run.Wait(2);
				run.Do("tap NoThanksButton", "wait 1");
				var log = NerdFlurry.Logged;
				Assert.Contains("event App::Run {count=1}", log);
				Assert.Contains("event Start:Play:Press", log);
				Assert.Contains("event GameList::Loaded", log);
				Assert.Contains("event Gameplay:hockey:Start", log);
				Assert.Contains(log, l => l.StartsWith("event Gameplay:hockey:End {Score=0"));
			}
		}

		static AppRun SignIn( string data = null ) {
			// Opens the start screen, taps the Facebook button and passes the gate, so the
			// returned run is already signed in.
			return new AppRun(data: data).ToStartScreen().Do("tap FacebookButton").PassGate();
		}

		[Fact]
		public void SignInAndOutGoBehindTheGateAndTheSocialPartsFollow() {
			using( var run = SignIn() ) {
				Assert.True(SoomlaProfile.IsLoggedIn(Provider.FACEBOOK));
				Assert.Equal("Connected", run.Text("Connected"));
				Assert.Null(run.Find("Disconnected"));
				Assert.NotNull(run.Find("SignedIn"));
				Assert.NotNull(run.Find("InviteButton"));
				// The signed-in name is "player " with a trailing space, while the profile id is
				// "player" without one.
				Assert.Equal("player ", App.Player.PlayerName);
				Assert.Equal("player", App.Player.ProfileId);

				run.Do("tap InviteButton", "wait 0.5");
				Assert.Equal("Play Zenvoto's games with me!", FB.Requests.Last());
				run.Do("tap FacebookInvite", "wait 0.5");
				// Both the invite button and the invite screen's own button send the same request
				// text, so two matching requests are expected.
				Assert.Equal(2, FB.Requests.Count(r => r == "Play Zenvoto's games with me!"));

				// Tapping the same button again signs out through the gate, and the profile id
				// becomes empty.
				run.Do("tap FacebookButton").PassGate();
				Assert.False(SoomlaProfile.IsLoggedIn(Provider.FACEBOOK));
				Assert.NotNull(run.Find("Disconnected"));
				Assert.Null(run.Find("InviteButton"));
				Assert.Equal("", App.Player.ProfileId);
			}
		}

		/// <summary> Runs the body against a Parse server file of its own, whose leaderboard holds anna's 100, with the
		/// given contacts. </summary>
		static void WithParse( string[] contacts, Action body ) {
			// A new GUID per call gives each test its own server data file, so leaderboard rows
			// from one test never reach another.
			var parse = Path.Combine(Path.GetTempPath(), "parse-" + Guid.NewGuid().ToString("N") + ".json");
			Environment.SetEnvironmentVariable("PARSE_DATA", parse);
			SoomlaProfile.LocalContacts = contacts;
			try {
				var anna = new ParseObject("Leaderboard_main");
				anna["userId"] = "anna";
				anna["score"] = 100;
				anna["scoredAt"] = DateTime.UtcNow;
				// Anna's score of 100 is saved before the body runs, so every body starts with one
				// leaderboard row.
				anna.SaveAsync();
				body();
			} finally {
				Environment.SetEnvironmentVariable("PARSE_DATA", null);
				SoomlaProfile.LocalContacts = new string[0];
				File.Delete(parse);
			}
		}

		[Fact]
		public void StoriesArePostedWithTheTemplateFilledInAndTheLeaderboardShowsTheRank() {
			WithParse(new[] { "anna", "bob" }, () => {
				using( var run = SignIn() ) {
					run.Wait(1);
					// Before the player has played, anna's 100 ranks first, then the player, then
					// bob, so the start flow shows the player at rank "2".
					Assert.Equal(new[] { "anna", "player", "bob" }, Leaderboard.Current.GetScores().Select(s => s.userId).ToArray());
					Assert.Equal("2", run.Do("tap StartButton", "wait 1", "tap TakeButton", "wait 1").Text("PlayerRank"));
					run.Do("tap Hockey", "wait 1").PlayHockey();
					run.Do("tap NoThanksButton", "wait 3", "tap ShareAchievementButton").PassGate();
					// The shared story fills the achievement's name, description and tag into the
					// template, followed by the app link.
					Assert.Equal("facebook: I got \"Quick start\": Score more than 10 points in the first 15 seconds of hockey [New achievement] http://example.com/app", SoomlaProfile.Stories.Last());
					while( run.Find("AchievementTitle") != null ) run.Do("tap OkButton", "wait 1");
					var score = App.Player.Progress.TotalScore;
					// A total score over 100 beats anna, so the player moves to rank 1 and gets
					// the gold badge.
					Assert.True(score > 100);
					Assert.Equal(1, Leaderboard.Current.GetUserRank("player"));
					Assert.NotNull(run.Find("Gold"));

					run.Do("tap ShareRankButton").PassGate();
					var rank = PlayerRank.current.GetRankNameByAmount(App.Player.Progress.TotalStars);
					Assert.Equal("facebook: I am a " + rank + " now! [New rank] http://example.com/app", SoomlaProfile.Stories.Last());
				}
			});
		}

		[Fact]
		public void APlayerWhoSignsInAfterPlayingGoesToTheLeaderboardWithTheScore() {
			WithParse(new[] { "anna" }, () => {
				using( var run = new AppRun().ToStartScreen() ) {
					App.Player.Progress.UpdateGameResult("hockey", new GameResult { score = 360, stars = 5, opened = true });
					// The progress-updated event is raised by hand after the result is set, so the
					// score is there to upload when the player signs in.
					Project.Events.Notification<Project.Events.PlayerEvent>.Notify(new Project.Events.PlayerEvent(App.Player, Project.Events.PlayerEvent.PROGRESS_UPDATED));
					run.Do("tap FacebookButton").PassGate();
					run.Wait(1);
					// 360 beats anna's 100, so the player comes first right after signing in.
					Assert.Equal(new[] { "player", "anna" }, Leaderboard.Current.GetScores().Select(s => s.userId).ToArray());
				}
			});
		}

		[Fact]
		public void CloudProgressComesBackForTheSameProfileOnAFreshDataFolder() {
			WithParse(new string[0], () => {
				using( var run = SignIn() ) {
					run.Wait(1);
					App.Player.Progress.CompleteAchievement("hockey_quick");
					App.Player.Progress.UpdateGameResult("hockey", new GameResult { score = 90, stars = 3, opened = true });
					// Notifying progress updated saves the achievement and the hockey result to
					// the cloud, and the following wait gives the upload time.
					Project.Events.Notification<Project.Events.PlayerEvent>.Notify(new Project.Events.PlayerEvent(App.Player, Project.Events.PlayerEvent.PROGRESS_UPDATED));
					run.Wait(1);
				}
				using( var run = new AppRun() ) {
					run.Wait(4);
					// A new run starts without the local progress, so the achievement is not
					// completed until signing in with the same profile brings it back from the
					// cloud.
					Assert.False(App.Player.Progress.AchievementIsCompleted("hockey_quick"));
					run.Do("tap OkButton", "wait 0.5", "tap FacebookButton").PassGate();
					Assert.True(App.Player.Progress.AchievementIsCompleted("hockey_quick"));
					Assert.Equal(90, App.Player.Progress.GetGameResult("hockey").score);
				}
			});
		}
	}
}
