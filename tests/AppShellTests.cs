// The app's start, its screens and the way back, the parental gate, the language and dialogs.
using System.Linq;
using Project;
using Project.Core;
using UnityEngine;
using Xunit;

namespace Tests {

	public class AppShellTests {

		[Fact]
		public void TheAppStartsOnTheStartScreenAndASecondRunSeesTheSavedData() {
			using( var run = new AppRun() ) {
				run.Wait(1.5f);
				Assert.Equal("Start", run.Scene);
				Assert.Contains("StartButton", run.Screen);
				var controller = App.Controller as CYTEBEXAppController;
				Assert.NotNull(controller);
				Assert.True(App.IsFirstRun);
				Assert.Equal(1, PlayerPrefs.GetInt("app.runCount"));
				// By the time focus is lost, the asserts below expect progress and the daily bonus
				// to be stored in PlayerPrefs.
				run.Do("focus false");
				Assert.True(PlayerPrefs.HasKey("progress.data"));
				Assert.True(PlayerPrefs.HasKey("app.dailyBonus"));
				App.Player.Progress.CompleteAchievement("first");
				run.Do("tap StartButton", "wait 1");
				// The controller is the same object after leaving the start scene, so it outlives
				// scene changes.
				Assert.Same(controller, App.Controller);

				// Restart quits and starts again on the same data folder, so the run count read
				// back goes from 1 to 2 and the achievement completed before quitting is still
				// there.
				using( var second = run.Restart() ) {
					second.Wait(1.5f);
					Assert.False(App.IsFirstRun);
					Assert.Equal(2, PlayerPrefs.GetInt("app.runCount"));
					Assert.True(App.Player.Progress.AchievementIsCompleted("first"));
				}
			}
		}
	

		[Fact]
		public void ScreensGoForwardAndBackThroughTheHistoryAndBackOnTheStartScreenQuits() {
			using( var run = new AppRun() ) {
				run.Wait(1.5f).Do("tap StartButton", "wait 0.5");
				Assert.Equal("DailyBonus", run.Scene);
				run.Do("tap TakeButton", "wait 0.5");
				Assert.Equal("GameList", run.Scene);
				run.Do("tap BackButton", "wait 0.5");
				Assert.Equal("Start", run.Scene);
				// From whatever screen StartButton leads to, Escape goes back to Start; a second
				// Escape there, with no screen left behind it, quits the app.
				run.Do("tap StartButton", "wait 0.5", "key Escape", "wait 0.5");
				Assert.Equal("Start", run.Scene);
				Assert.False(run.Quit);
				run.Do("key Escape");
				Assert.True(run.Quit);
			}
		}

		[Fact]
		public void NavigationIsIgnoredWhileASceneLoads() {
			using( var run = new AppRun() ) {
				run.Wait(1.5f);
				// The second Navigate comes while GameList is still loading and is dropped, which
				// is why the scene ends as GameList and one Escape leads straight back to Start.
				App.Navigate(Host.Build.Nav("GameList"));
				App.Navigate(Host.Build.Nav("DailyBonus"));
				run.Wait(1.5f);
				Assert.Equal("GameList", run.Scene);
				run.Do("key Escape", "wait 0.5");
				Assert.Equal("Start", run.Scene);
			}
		}

		[Fact]
		public void TheParentalGateRefusesAWrongAnswerAndPassesARightOne() {
			using( var run = new AppRun() ) {
				run.Wait(1.5f).Do("tap ShopButton", "wait 0.5");
				// GateAnswer multiplies the two numbers in the question, so "7 × 8" gives "56".
				var right = run.GateAnswer();
				var answers = new[] { "Answer1", "Answer2", "Answer3" }.Select(run.Text).ToList();
				Assert.Contains(right, answers);
				// Three different answers ensure that the wrong one picked next is not the right
				// one.
				Assert.Equal(3, answers.Distinct().Count());
				run.Do("tap " + answers.First(a => a != right), "wait 0.5");
				Assert.Equal("Start", run.Scene);
				Assert.Null(run.Find("Question"));

				run.Do("tap ShopButton", "wait 0.5");
				run.Do("tap " + run.GateAnswer(), "wait 0.5");
				Assert.Equal("Shop", run.Scene);

				// a gate refused on the way back keeps the screen where it is, and the history goes on from there
				App.Navigate(Host.Build.Nav("GameList"));
				run.Do("wait 0.5", "key Escape", "wait 0.5", "tap CancelButton", "wait 0.5");
				Assert.Equal("GameList", run.Scene);
				// Reaching Shop again raises the gate, which PassGate answers; the two Escapes
				// then step back through GameList to Start, so the refused way back left no extra
				// entry in the history.
				App.Navigate(Host.Build.Nav("Shop"));
				run.PassGate();
				Assert.Equal("Shop", run.Scene);
				run.Do("key Escape", "wait 0.5");
				Assert.Equal("GameList", run.Scene);
				run.Do("key Escape", "wait 0.5");
				Assert.Equal("Start", run.Scene);
			}
		}

		[Fact]
		public void TheLanguageButtonSwitchesEveryLabelAndTheChoiceSurvivesARestart() {
			using( var run = new AppRun() ) {
				run.Wait(1.5f);
				Assert.Equal("Play", run.Text("StartButton"));
				Assert.Equal("Play and collect stars", run.Text("Subtitle"));
				run.Do("tap LanguageButton");
				Assert.Equal("Играть", run.Text("StartButton"));
				Assert.Equal("Играй и собирай звёзды", run.Text("Subtitle"));
				// After the switch, the button offers the other language, English.
				Assert.Equal("English", run.Text("LanguageButton"));
				using( var second = run.Restart() ) {
					second.Wait(1.5f);
					Assert.Equal("Играть", second.Text("StartButton"));
				}
			}
		}

		[Fact]
		public void TheResetDialogResetsProgressOnlyOnOk() {
			using( var run = new AppRun() ) {
				run.Wait(1.5f);
				App.Player.Progress.CompleteAchievement("first");
				run.Do("tap ResetButton", "wait 0.5");
				Assert.Equal("Reset progress", run.Text("Title"));
				Assert.True(run.Find("DialogShade").activeSelf);
				Assert.True(run.Find("Mask").activeSelf);
				run.Do("tap CancelButton", "wait 0.5");
				Assert.Null(run.Find("CancelButton"));
				// This is the same as asserting null: the dialog's shade is gone once Cancel
				// closes it.
				Assert.False(run.Find("DialogShade") != null);
				Assert.True(App.Player.Progress.AchievementIsCompleted("first"));
				run.Do("tap ResetButton", "wait 0.5", "tap OkButton", "wait 0.5");
				Assert.False(App.Player.Progress.AchievementIsCompleted("first"));
			}
		}
	}
}
