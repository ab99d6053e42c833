// The dumplings game: a round from the game list with its tutorial, taps, sounds and mascot, its pause, and the
// challenge mode on its own scene with its levels.
using System.Linq;
using Games.ZenvotoDumplings.GameEngine;
using Games.ZenvotoDumplings.GameEngine.Managers.DumplingsManager.Controllers;
using Games.ZenvotoDumplings.GameEngine.Managers.TimerManager.Controllers;
using Games.ZenvotoDumplings.Managers.CollectableObjectsManager.Controllers;
using Project;
using UnityEngine;
using Xunit;

namespace Tests {

	public class DumplingsTests {

		/// <summary> The dumpling that is up in its hole (not flying to the pan), once one is. </summary>
		static DumplingController Up( AppRun run ) {
			// Polls for at most 600 frames of one deltaTime each, then throws, so a round where
			// nothing comes up fails here instead of hanging.
			for( int i = 0; i < 600; i++ ) {
				var up = Object.FindObjectsOfType<DumplingController>().LastOrDefault(d => d.transform.parent.name == "PanelDumplings");
				if( up != null ) return up;
				run.Wait(Time.deltaTime);
			}
			throw new Xunit.Sdk.XunitException("no dumpling came up");
		}

		static bool Playing( string sound ) {
			return GameEngine.GetInstance().GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name == sound);
		}

		static AppRun FromTheGameList( AppRun run ) {
			run.ToGameList();
			// Dumplings is tapped twice with a 2 s wait between; the tests then expect the
			// Dumplings scene.
			return run.Do("tap Dumplings", "wait 2", "tap Dumplings", "wait 1.5");
		}

		[Fact]
		public void ARoundScoresEachTapKindWaitsForTheTutorialAndEndsOnTheResults() {
			using( var run = FromTheGameList(new AppRun()) ) {
				Assert.Equal("Dumplings", run.Scene);
				run.Wait(4);
				// Four seconds with the tutorial left open bring no dumpling and no time, so the
				// round waits for the tutorial tap.
				Assert.Empty(Object.FindObjectsOfType<DumplingController>());
				Assert.Equal(0, Gameplay.Context.Time.Value);
				run.Do("tap PanelTutorial", "wait 1");
				// One second after the tutorial closes, the countdown shows 2, and 2.2 s more
				// takes the round past it.
				Assert.Equal("2", run.Text("Countdown"));
				run.Wait(2.2f);

				var taps = new System.Collections.Generic.List<(string kind, int points, float time)>();
				while( taps.Count < 14 ) {
					var d = Up(run);
					var kind = d.name.Replace("(Clone)", "");
					// Score and time left are read before the tap, so the differences are what the
					// tap gave; for example, 120 points before a golden dumpling and 170 after
					// gives 50.
					var (score, left) = (Gameplay.Context.Score, Gameplay.Context.Time.TimerValue);
					run.Do("tap " + d.name);
					taps.Add((kind, Gameplay.Context.Score - score, Gameplay.Context.Time.TimerValue - left));
					if( kind == "Clock" ) {
						run.Wait(0.3f);
						Assert.Equal("zenvoto_lol", GameEngine.GetInstance().GetZenvotoSkeletonAnimation().AnimationName);
					}
				}
				Assert.Equal(new[] { "Dumpling", "Clock", "GoldenDumpling" }, taps.Select(t => t.kind).Distinct());
				Assert.All(taps, t => Assert.Equal(t.kind == "GoldenDumpling" ? 50 : t.kind == "Clock" ? 0 : 10, t.points));
				// Precision 0 rounds both values to whole seconds, so a clock that added 4.98 s
				// still counts as 5; Single also requires exactly one clock among the 14 taps.
				Assert.Equal(5f, taps.Single(t => t.kind == "Clock").time, 0);
				Assert.False(Playing("EmptySpaceTap"));
				// A tap on the point 640, 700 hits no dumpling and must start the empty-space
				// sound.
				run.Do("wait 0.1", "tap 640 700", "wait 0.1");
				Assert.True(Playing("EmptySpaceTap"));

				while( !Gameplay.Context.Time.IsOver ) run.Wait(1);
				var total = taps.Sum(t => t.points);
				// The final score equals the sum over the tapped dumplings, so the empty tap and
				// the rest of the round added nothing.
				Assert.Equal(total, Gameplay.Context.Score);
				run.Do("wait 0.5", "tap NoThanksButton", "wait 3");
				Assert.Equal("Results", run.Scene);
				Assert.Equal(total, App.Player.Progress.GetGameResult("dumplings").score);

				run.Do("tap PlayAgainButton", "wait 4");
				Assert.Equal("Dumplings", run.Scene);
				Assert.Null(run.Find("TutorialText"));
				Assert.NotNull(Up(run));
			}
		}

		[Fact]
		public void APausedRoundLosesNoDumplingAndGoesOnAfterTheCountdown() {
			using( var run = FromTheGameList(new AppRun()) ) {
				run.Do("tap PanelTutorial", "wait 3.5");
				var d = Up(run);
				var time = Gameplay.Context.Time.Value;
				run.Do("tap PauseButton", "wait 6");
				Assert.True(d != null && d.transform.parent.name == "PanelDumplings");
				// Six seconds of pause move the round's time by at most 0.1 s, and the dumpling
				// stays in its hole.
				Assert.InRange(Gameplay.Context.Time.Value - time, 0, 0.1f);
				run.Do("tap ResumeButton", "wait 3.5");
				Assert.True(d != null);
				// Losing and regaining focus pauses the round, and it stays paused until Resume is
				// tapped.
				run.Do("focus false", "focus true", "wait 5");
				Assert.True(Gameplay.Paused && d != null);
				run.Do("tap ResumeButton", "wait 6");
				// The comparison with null turns true once play goes on and the dumpling object is
				// destroyed.
				Assert.True(d == null);
				Assert.True(Gameplay.Context.Time.Value > time + 2);
			}
		}

		[Fact]
		public void AChallengeRoundPutsTheWantedObjectIntoItsCellFinesAWrongOneAndMovesThroughTheLevels() {
			using( var run = new AppRun("DumplingsChallenge") ) {
				run.Do("wait 0.5", "tap PanelTutorial", "wait 3.2");
				// The first child of Cell1 names the wanted object: one with sid 0 shows as
				// "ObjectGlow1(Clone)".
				var cell = run.Find("Cell1").transform.GetChild(0).name;
				var objects = Object.FindObjectsOfType<CollectableObjectsController>();
				Assert.Equal(2, objects.Length);
				var wanted = objects.Single(o => cell == "ObjectGlow" + (o.GetSid() + 1) + "(Clone)");
				var other = objects.Single(o => o != wanted);

				// The other object's mask is opened first, and tapping that object then shows the
				// fine panel with no points.
				run.Do("tap " + other.GetMask().GetMask().name, "wait 0.5", "tap " + other.name, "wait 0.1");
				Assert.True(run.Find("PanelFine").activeSelf);
				Assert.Equal(0, Gameplay.Context.Score);
				run.Do("tap " + wanted.name);
				Assert.Equal(0, Gameplay.Context.Score);
				run.Do("tap " + wanted.GetMask().GetMask().name, "wait 0.5", "tap " + wanted.name);
				Assert.Equal(50, Gameplay.Context.Score);
				run.Do("wait 0.1", "tap " + wanted.name);
				Assert.Equal(50, Gameplay.Context.Score);
				run.Wait(4.5f);
				Assert.True(wanted == null);
				Assert.Equal(2, Object.FindObjectsOfType<CollectableObjectsController>().Length);
				Assert.NotEqual(cell, run.Find("Cell1").transform.GetChild(0).name);

				run.Wait(7);
				var left = Gameplay.Context.Time.TimerValue;
				Assert.Single(Object.FindObjectsOfType<TimerController>());
				run.Do("tap Clock(Clone)");
				// The clock adds 5 s, and its TimerController is gone after the tap.
				Assert.Equal(left + 5, Gameplay.Context.Time.TimerValue, 0);
				Assert.Empty(Object.FindObjectsOfType<TimerController>());
				run.Wait(8);
				var level = GameEngine.GetInstance().GetManager<Games.ZenvotoDumplings.GameEngine.Managers.GameManager.GameManager>().GetLevelSettings();
				// After the extra waits, the level settings ask for 3 objects.
				Assert.Equal(3, level.objectsCount);
				run.Wait(20);
				Assert.True(Gameplay.Finished);
			}
		}
	}
}
