// The game list, launching a game, a round through the app, results, unlocks, achievements, difficulty, rank.
using System.IO;
using System.Linq;
using Project;
using Project.Controllers;
using Project.Dialogs;
using Project.Services;
using Project.Views;
using UnityEngine;
using Xunit;

namespace Tests {

	/// <summary>
	/// Each test starts a fresh AppRun and goes through the whole app from the game list; Restart
	/// opens a second run to check what persists.
	/// </summary>
	public class RoundTests {

		/// <summary>
		/// Looks up the game's view by id and asks the list whether that view is the focused one.
		/// </summary>
		static bool Focused( string game ) {
			var view = Object.FindObjectsOfType<GameView>().First(v => v.Game.id == game);
			return Object.FindObjectOfType<GameListView>().IsFocused(view);
		}

		[Fact]
		public void TheGameListShowsTheGamesAndATapOnTheFocusedOneLaunchesItThroughTheLoadingScreen() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				Assert.Equal("GameList", run.Scene);
				// The list shows nine games, bees needs 12 stars, and the counter shows 0 of 45.
				Assert.Equal(9, Object.FindObjectsOfType<GameView>().Length);
				Assert.Contains("Photo hunt", run.Screen);
				var bees = Object.FindObjectsOfType<GameView>().First(v => v.Game.id == "bees");
				Assert.True(bees.transform.Find("Closed").gameObject.activeSelf);
				Assert.Equal("12", bees.transform.Find("Closed/RequiredStars").GetComponent<UILabel>().text);
				Assert.Equal("0/45", run.Text("StarsHUD"));
				Assert.True(Focused("hockey"));
				Assert.Equal(6, StoreService.GetBalance("candy"));

				// A tap on an unfocused game only focuses it; a tap on the focused game launches
				// it.
				run.Do("tap Music", "wait 1");
				Assert.True(Focused("music"));
				Assert.Equal("GameList", run.Scene);
				run.Do("tap Hockey", "wait 1");
				Assert.True(Focused("hockey"));
				Assert.Equal("GameList", run.Scene);
				string loadingTitle = null;
				run.Do("tap Hockey");
				// Polls for at most 10 frames, catching the title shown on the Loading scene on
				// the way to Hockey.
				for( int i = 0; i < 10 && run.Scene != "Hockey"; i++ ) {
					run.Wait(Time.deltaTime);
					if( run.Scene == "Loading" ) loadingTitle = run.Text("GameTitle");
				}
				Assert.Equal("Hockey", run.Scene);
				Assert.Equal("Hockey", loadingTitle);
				run.Wait(0.5f);
				// Starting the round took one candy, from 6 down to 5.
				Assert.Equal(5, StoreService.GetBalance("candy"));
				Assert.True(Gameplay.IsPlaying);
				Assert.Equal("hockey", Gameplay.Context.Game.id);
			}
		}
	

		/// <summary> Taps the game in the list twice: once to centre it, then to launch it. </summary>
		[Fact]
		public void ARoundThatOpensAGameShowsNextGameWhichLeadsOnToIt() {
			// The 7 stars given plus those won in the hockey round reach the 12 that bees needs,
			// so the round opens bees and the results offer it as the next game.
			using( var run = new AppRun() ) {
				run.ToGameList();
				StoreService.GiveItem("star", 7);
				Launch(run, "Hockey");
				run.PlayHockey();
				run.Do("tap NoThanksButton", "wait 3");
				Assert.Equal("bees", HappenedEvents.Global.LastOpenedGame.id);
				while( run.Find("AchievementTitle") != null ) run.Do("tap OkButton", "wait 1");
				run.Do("tap NextGameButton", "wait 2");
				Assert.Equal("Bees", run.Scene);
			}
		}

		/// <summary>
		/// The 2-second wait lets the list settle on the game before the second tap; 0.5 s after
		/// that tap, the launch or a dialog is under way.
		/// </summary>
		static void Launch( AppRun run, string title ) {
			run.Do("tap " + title, "wait 2", "tap " + title, "wait 0.5");
		}

		[Fact]
		public void ALockedGameShowsHowManyStarsAreMissingInTheRightPluralForm() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				Launch(run, "Bees");
				Assert.Equal("GameList", run.Scene);
				Assert.Equal("Collect 12 stars more to open this game.", run.Text("Text"));
				Assert.Contains("GameList:All:NoStars", NerdFlurry.Logged.Last());
				run.Do("tap OkButton", "wait 0.5");
				LocalizationController.ChangeLanguage("ru", false);
				// Photo hunt needs 32 stars, so the given counts leave 1, 2, 12, 21 and 25
				// missing. Numbers ending in 1 (but not 11) take one Russian form, 2 to 4 take
				// another, and 12 and 25 fall in with the rest.
				foreach( var (stars, words) in new[] { (31, "1 звезду"), (30, "2 звезды"), (20, "12 звёзд"), (11, "21 звезду"), (7, "25 звёзд") } ) {
					// The balance is emptied first, so each pass holds exactly the listed count.
					StoreService.TakeItem("star", StoreService.GetBalance("star"));
					StoreService.GiveItem("star", stars);
					Launch(run, "Photo hunt");
					Assert.Equal("Собери ещё " + words + ", чтобы открыть эту игру.", run.Text("Text"));
					run.Do("tap OkButton", "wait 0.5");
				}
			}
		}

		[Fact]
		public void WithoutTheItemNeededToPlayNoGameStarts() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				// With all candies taken, launching hockey stays on the list and logs
				// GameList:All:NoCandies.
				StoreService.TakeItem("candy", StoreService.GetBalance("candy"));
				Launch(run, "Hockey");
				run.Wait(1);
				Assert.Equal("GameList", run.Scene);
				Assert.Contains(NerdFlurry.Logged, l => l.Contains("GameList:All:NoCandies"));
			}
		}

		[Fact]
		public void TheFirstRunGivesItsPresentOnceWithItsDialogAndALaterRunNoMore() {
			using( var run = new AppRun() ) {
				// Four seconds are enough for the present: 5 candies and its dialog. The restarted
				// run neither gives it again nor shows the dialog.
				run.Wait(4);
				Assert.Equal(5, StoreService.GetBalance("candy"));
				Assert.Equal("A present!", run.Text("Title"));
				run.Do("tap OkButton");
				using( var second = run.Restart() ) {
					second.Wait(4);
					Assert.Equal(5, StoreService.GetBalance("candy"));
					Assert.Null(second.Find("OkButton"));
				}
			}
			using( var run = new AppRun() ) {
				// This run is left after 2.6 s, before the present arrives, at 3 candies, and its
				// restart does not give the present later either.
				run.Wait(2.6f);
				Assert.Equal(3, StoreService.GetBalance("candy"));
				using( var second = run.Restart() ) {
					second.Wait(4);
					Assert.Equal(3, StoreService.GetBalance("candy"));
				}
			}
		}

		[Fact]
		public void AnExternalGameIsDownloadedFirstAndAMissingBundleFailsTheDownload() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				// Music starts as an external scene that is not yet downloaded: launching it asks
				// first, and the bundle then lands under Data/Bundles.
				Assert.False(SceneLoader.SceneIsReady("Music"));
				Launch(run, "Music");
				Assert.Equal("This game needs to be downloaded. Download now?", run.Text("Text"));
				run.Do("tap OkButton", "wait 0.5");
				Assert.Equal("Downloading...", run.Text("Text"));
				run.Wait(3);
				Assert.True(SceneLoader.SceneIsReady("Music"));
				Assert.True(File.Exists(Path.Combine(run.Data, "Bundles", "Music.unity3d")));
			}
			try {
				// Logs is added as an external scene with no bundle, so its download fails. The
				// finally block restores the build info, which later runs share.
				MGProjectBuildInfo.current.SetExternalScenes(new[] { "Music", "Logs" });
				using( var run = new AppRun() ) {
					run.ToGameList();
					Launch(run, "Music");
					run.Do("tap OkButton", "wait 3");
					Assert.Equal("The download failed. Please try again later.", run.Text("Text"));
					run.Do("tap OkButton", "wait 1");
					Assert.Equal("GameList", run.Scene);
					Assert.False(SceneLoader.SceneIsReady("Logs"));
				}
			} finally {
				MGProjectBuildInfo.current.SetExternalScenes(new[] { "Music" });
			}
		}
	

		[Fact]
		public void ARoundEndsOnTheResultsScreenAndItsResultStaysInTheProgressAfterARestart() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				Launch(run, "Hockey");
				run.PlayHockey();
				var score = Gameplay.Context.Score;
				var stars = Gameplay.Context.GetReachedStars();
				// More than 40 points also completes the hockey_goals achievement checked below.
				Assert.True(score > 40);
				run.Do("tap NoThanksButton", "wait 3");
				Assert.Equal("Results", run.Scene);
				Assert.Equal(score.ToString("000"), run.Text("Score"));
				Assert.True(run.Find("NewRecord") != null);
				Assert.Equal(stars, Enumerable.Range(1, 5).Count(i => run.Find("Star" + i) != null));
				// signed out, the player is not on the leaderboard and has no medal
				Assert.Null(run.Find("Gold"));
				var result = App.Player.Progress.GetGameResult("hockey");
				Assert.Equal(score, result.score);
				Assert.Equal(stars, App.Player.Progress.Stars);
				Assert.Equal(score, App.Player.Progress.TotalScore);
				Assert.True(App.Player.Progress.AchievementIsCompleted("hockey_goals"));
				// There is no next-game button because this round's stars open no other game.
				Assert.Null(run.Find("NextGameButton"));
				Assert.Equal("Sniper", run.Text("AchievementTitle"));
				Assert.Equal("Score more than 40 points in hockey", run.Text("AchievementText"));
				Assert.NotNull(run.Find("Completed"));
				run.Do("tap OkButton", "wait 1");
				Assert.Null(run.Find("AchievementTitle"));
				var rankProgress = App.Player.GetRankProgress();
				// The rank bar on the list must later show this same fill.
				Assert.Equal(PlayerRank.current.GetNextRankCompletion(stars), rankProgress);

				run.Do("tap PlayAgainButton", "wait 1");
				Assert.Equal("Hockey", run.Scene);
				// Playing again costs another candy, which leaves 4.
				Assert.Equal(4, StoreService.GetBalance("candy"));
				run.Do("key Escape", "wait 1");
				Assert.Equal("GameList", run.Scene);
				Assert.Equal(rankProgress, run.Find("RankBar").GetComponent<UISprite>().fillAmount);
				// Focus is lost before the restart. The restarted run's list then shows the
				// round's stars on the hockey entry and in the HUD.
				run.Do("focus false");
				using( var second = run.Restart() ) {
					second.ToGameList();
					var hockey = Object.FindObjectsOfType<GameView>().First(v => v.Game.id == "hockey");
					Assert.Equal(stars, hockey.GetComponentsInChildren<UISprite>().Count(sprite => sprite.spriteName == "star"));
					Assert.Equal(stars + "/45", second.Text("StarsHUD"));
				}
			}
		}

		[Fact]
		public void GamesOpenByStarsOrByTheGoodsThatOpenThemAll() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				var bees = Object.FindObjectsOfType<GameView>().First(v => v.Game.id == "bees");
				Assert.False(App.Player.Progress.GameIsOpened("bees"));
				StoreService.GiveItem("star", 12);
				Assert.True(App.Player.Progress.GameIsOpened("bees"));
				Assert.False(bees.transform.Find("Closed").gameObject.activeSelf);
				Assert.Equal("bees", HappenedEvents.Global.LastOpenedGame.id);
				Assert.False(App.Player.Progress.GameIsOpened("photohunt"));
				StoreService.GiveItem("all_games", 1);
				Assert.All(App.GameManager.GetAllGames(), g => Assert.True(App.Player.Progress.GameIsOpened(g.id)));
				// Games opened by the all_games item leave the last opened game at bees.
				Assert.Equal("bees", HappenedEvents.Global.LastOpenedGame.id);
			}
		}

		[Fact]
		public void TheDifficultyButtonChangesTheStarScoresOfTheListAndOfTheNextRound() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				Assert.Equal("Normal", run.Text("DifficultyButton"));
				run.Do("tap DifficultyButton");
				Assert.Equal("Hard", run.Text("DifficultyButton"));
				Assert.Equal(DifficultyMode.Hard, App.CurrentDifficulty);
				run.Do("tap DifficultyButton");
				Assert.Equal("Easy", run.Text("DifficultyButton"));
				// Presses cycle through Normal, Hard and Easy and then repeat, so two more presses
				// from Easy reach Hard.
				run.Do("tap DifficultyButton", "tap DifficultyButton");
				Assert.Equal("Hard", run.Text("DifficultyButton"));
				// The back, start and take buttons lead back to the list, which now shows Hard
				// star scores: 40 for the first star there, and 200 for the fifth in the round.
				run.Do("tap BackButton", "wait 1", "tap StartButton", "wait 1", "tap TakeButton", "wait 1");
				var hockey = Object.FindObjectsOfType<GameView>().First(v => v.Game.id == "hockey");
				Assert.Equal("40", hockey.transform.Find("Stars/StarScore1").GetComponent<UILabel>().text);
				Launch(run, "Hockey");
				run.Wait(1);
				Assert.Equal(DifficultyMode.Hard, Gameplay.Context.Difficulty);
				Assert.Equal(200, Gameplay.Context.GetStarScore(5));
			}
		}

		[Fact]
		public void ThePauseButtonAndLosingFocusPauseTheRoundWithTheDialogAndResumeGoesOn() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				Launch(run, "Hockey");
				run.Do("wait 0.5", "tap CloseTutorial", "wait 5");
				Assert.Equal(Gameplay.Context.Score.ToString("000"), run.Text("ScoreHUD"));
				// the HUD counts a goal's points up over a second
				while( Gameplay.Context.Score == 0 ) run.Do("tap 1190 360", "wait 0.05");
				run.Wait(0.5f);
				Assert.InRange(int.Parse(run.Text("ScoreHUD")), 1, Gameplay.Context.Score - 1);
				run.Wait(1);
				Assert.Equal(Gameplay.Context.Score.ToString("000"), run.Text("ScoreHUD"));
				var music = run.Find("GameplayMusic").GetComponent<AudioSource>();
				Assert.True(music.isPlaying);
				// The timer may move at most 0.1 s across the one-second pause.
				var left = Gameplay.Context.Time.TimerValue;
				run.Do("tap PauseButton", "wait 1");
				Assert.True(Gameplay.Paused);
				Assert.False(music.isPlaying);
				Assert.Equal("Pause", run.Text("Title"));
				Assert.InRange(left - Gameplay.Context.Time.TimerValue, 0f, 0.1f);
				run.Do("tap ResumeButton", "wait 1");
				Assert.True(Gameplay.IsPlaying);
				Assert.True(music.isPlaying);
				Assert.Null(run.Find("ResumeButton"));
				// Losing focus also pauses the round and brings back the dialog with its resume
				// button.
				run.Do("focus false", "wait 0.5");
				Assert.True(Gameplay.Paused);
				Assert.NotNull(run.Find("ResumeButton"));
			}
		}

		[Fact]
		public void TheRoundClockStartsStoppedRunsOutToExactlyZeroAndMoreTimeRestartsIt() {
			var time = new MGTime();
			// Reset and SetLimit chain. The clock stays stopped until Start, so the first half
			// second is ignored.
			time.Reset().SetLimit(1);
			time.Update(0.5f);
			Assert.True(time.Stopped);
			Assert.Equal(0, time.Value);
			time.Start();
			// 0.7 + 0.7 passes the 1-second limit, so the timer stops at exactly 0 rather than
			// -0.4. DeltaTime is the 0.3 that was actually left for the second update.
			time.Update(0.7f);
			time.Update(0.7f);
			Assert.True(time.IsOver);
			Assert.True(time.Stopped);
			Assert.Equal(0f, time.TimerValue);
			Assert.Equal(0.3f, time.DeltaTime, 4);
			// Five more seconds on a finished clock give 0 + 5 = 5 left, and the clock is no
			// longer over.
			time.AddLimit(5);
			Assert.False(time.IsOver);
			Assert.Equal(5f, time.TimerValue, 4);
		}
	}
}
