// The hockey game on its own scene: goals, the penguin's snowball streak, bonuses, its own pause and restart.
using System.Linq;
using Games.ZenvotoHockey;
using Project;
using UnityEngine;
using Xunit;

namespace Tests {

	public class HockeyTests {

		/// <summary> Runs frames until a puck of the type waits at the launch point; others are shot away first. </summary>
		static PuckController WaitForPuck( AppRun run, params PuckController.TypeObject[] types ) {
			for( int i = 0; i < 3600; i++ ) {
				var clone = ObjectRiferences.conveyorController.GetPuckClone();
				var puck = clone != null ? clone.GetComponent<PuckController>() : null;
				if( puck != null && puck.GetIfActivate() && types.Contains(puck.GetTypeObject()) ) return puck;
				if( puck != null && puck.GetIfActivate() ) {
					// a snowball would block the gate until it is gone: it goes to the back wall above it
					if( puck.GetTypeObject() == PuckController.TypeObject.SNOWBALL ) Shoot(run, 1050, 300); else run.Do("tap Gate");
					run.Wait(1.5f);
				} else {
					run.Wait(Time.deltaTime);
				}
			}
			throw new Xunit.Sdk.XunitException("no " + string.Join("/", types) + " came");
		}

		/// <summary> A tap that aims at a point of the game's canvas (pixels from the launch point). </summary>
		static void Shoot( AppRun run, float x, float y ) {
			run.Do("tap " + (x + 140) + " " + (y + 360));
		}

		/// <summary> A shot at the gate when the penguin is well away from its line; the points the goal gave (those of a
		/// bonus it flew through on the way, before the gate, left out). </summary>
		static int ShootAtGate( AppRun run ) {
			for( int i = 0; i < 900 && Mathf.Abs(ObjectRiferences.penguinController.GetPosition().y) < 150; i++ ) run.Wait(Time.deltaTime);
			run.Do("tap Gate", "wait 0.8");
			var before = Gameplay.Context.Score;
			run.Wait(0.7f);
			return Gameplay.Context.Score - before;
		}

		[Fact]
		public void GoalsScoreThreeTimesTheValueForAPuckFiveForAGoldPuckAndTheRoundEndsWhenTheTimeRunsOut() {
			using( var run = new AppRun("Hockey") ) {
				run.Do("wait 0.5", "tap CloseTutorial", "wait 5");
				Assert.Equal(StateGame.GAME, ObjectRiferences.gamaeManager.GetStateGame());
				WaitForPuck(run, PuckController.TypeObject.PUCK);
				Assert.Equal(15, ShootAtGate(run));
				Assert.Equal(Gameplay.Context.Score.ToString(), run.Text("Score"));
				WaitForPuck(run, PuckController.TypeObject.GOLD_PUCK);
				Assert.Equal(25, ShootAtGate(run));
				WaitForPuck(run, PuckController.TypeObject.SNOWBALL);
				Assert.Equal(0, ShootAtGate(run));

				while( !Gameplay.Finished && Time.time < 200 ) run.Wait(1);
				Assert.True(Gameplay.Finished);
				Assert.Equal(0f, Gameplay.Context.Time.TimerValue);
				Assert.NotNull(run.Find("GameOver"));
			}
		}

		[Fact]
		public void APuckThatHitsAWallGoesOnInTheMirroredDirectionForTheRestOfItsWay() {
			using( var run = new AppRun("Hockey") ) {
				run.Do("wait 0.5", "tap CloseTutorial", "wait 5");
				var puck = WaitForPuck(run, PuckController.TypeObject.PUCK, PuckController.TypeObject.GOLD_PUCK);
				// aimed just past the top wall's edge (340; the puck is 60 high) while the penguin is well below the way,
				// the puck meets the wall at y 310 to 325
				while( ObjectRiferences.penguinController.GetPosition().y > -120 ) run.Wait(Time.deltaTime);
				Shoot(run, 600, 355);
				run.Wait(1.5f);
				Assert.Equal(600f, puck.transform.localPosition.x, 0);
				Assert.InRange(puck.transform.localPosition.y, 265, 295);
			}
		}

		[Fact]
		public void PucksThatBounceOffThePenguinBackThroughTheDestroyerPassItOnTheirFirstEntry() {
			using( var run = new AppRun("Hockey") ) {
				run.Do("wait 0.5", "tap CloseTutorial", "wait 5");
				var penguin = ObjectRiferences.penguinController;
				var bounced = new System.Collections.Generic.List<PuckController>();
				for( int attempt = 0; attempt < 100 && bounced.Count < 2; attempt++ ) {
					var puck = WaitForPuck(run, PuckController.TypeObject.PUCK, PuckController.TypeObject.GOLD_PUCK, PuckController.TypeObject.SNOWBALL);
					if( puck.GetTypeObject() == PuckController.TypeObject.SNOWBALL ) { Shoot(run, 1050, 300); run.Wait(1.5f); continue; }
					var y = penguin.GetPosition().y;
					run.Wait(Time.deltaTime);
					// where the penguin will be when the puck, aimed at the gate, meets it (224 px on at 900 px/s)
					var at = penguin.GetPosition().y + (penguin.GetPosition().y - y) / Time.deltaTime * (224f / 900f);
					if( Mathf.Abs(at) > 80 ) continue;
					Shoot(run, 1000, at * 1000 / 304);
					for( int i = 0; i < 60 && puck != null && puck.transform.localPosition.x > -100; i++ ) run.Wait(Time.deltaTime);
					if( puck == null || puck.transform.localPosition.x > -100 ) continue;
					bounced.Add(puck);
					run.Wait(1);
					// through the destroyer (x -350 to -250) once, and still there
					Assert.True(puck != null && puck.transform.localPosition.x < -400);
				}
				Assert.Equal(2, bounced.Count);
			}
		}

		[Fact]
		public void SnowballsOnThePenguinScoreAndTheThirdInARowScoresFiveTimesAndStunsIt() {
			using( var run = new AppRun("Hockey") ) {
				run.Do("wait 0.5", "tap CloseTutorial", "wait 5");
				var penguin = ObjectRiferences.penguinController;
				var scores = new System.Collections.Generic.List<int>();
				while( scores.Count < 3 ) {
					WaitForPuck(run, PuckController.TypeObject.SNOWBALL);
					var before = Gameplay.Context.Score;
					var y = penguin.GetPosition().y;
					run.Wait(Time.deltaTime);
					var step = penguin.GetPosition().y - y;
					// where the penguin will be when the snowball crosses its line (304 px at 900 px/s)
					var at = penguin.GetPosition().y + step / Time.deltaTime * (304f / 900f);
					if( Mathf.Abs(at) > 190 ) continue;
					Shoot(run, 608, at * 2);
					run.Wait(1);
					scores.Add(Gameplay.Context.Score - before);
				}
				Assert.Equal(new[] { 5, 5, 25 }, scores);
				Assert.True(penguin.GetComponent<BoxCollider>().isTrigger);
				Assert.True(penguin.GetIfWait());
				run.Wait(5);
				Assert.False(penguin.GetComponent<BoxCollider>().isTrigger);
			}
		}

		[Fact]
		public void AStarOrClockPickupAddsPointsOrTimeWhenAPuckFliesThroughIt() {
			using( var run = new AppRun("Hockey") ) {
				run.Do("wait 0.5", "tap CloseTutorial", "wait 5");
				var penguin = ObjectRiferences.penguinController;
				for( int attempt = 0; attempt < 1200; attempt++ ) {
					WaitForPuck(run, PuckController.TypeObject.PUCK, PuckController.TypeObject.GOLD_PUCK, PuckController.TypeObject.SNOWBALL);
					var bonus = Object.FindObjectOfType<Bonus>();
					// the shot through the bonus crosses the penguin's line at 304 / 440 of its height, a third of a second on
					var at = penguin.GetPosition().y;
					run.Wait(Time.deltaTime);
					var then = penguin.GetPosition().y + (penguin.GetPosition().y - at) * 20;
					if( bonus == null || Mathf.Abs(then - bonus.transform.localPosition.y * 304 / 440) < 200 ) {
						if( bonus == null ) { Shoot(run, 1050, 300); run.Wait(1.5f); }
						continue;
					}
					var type = bonus.GetBonusType();
					var score = Gameplay.Context.Score;
					var left = Gameplay.Context.Time.TimerValue;
					Shoot(run, 660, bonus.transform.localPosition.y * 1.5f);
					run.Wait(0.6f);
					Assert.True(bonus == null);
					Assert.True(ObjectRiferences.gamaeManager.GetTookBonus());
					if( type == BonusType.STAR ) Assert.Equal(score + 20, Gameplay.Context.Score);
					else Assert.True(Gameplay.Context.Time.TimerValue > left + 4);
					return;
				}
				Assert.Fail("no clear shot at a bonus");
			}
		}

		[Fact]
		public void TheGamesOwnButtonsPauseResumeAndRestartTheRound() {
			using( var run = new AppRun("Hockey") ) {
				run.Do("wait 0.5", "tap CloseTutorial", "wait 5");
				run.Do("tap HockeyPause", "wait 0.5");
				Assert.True(Gameplay.Paused);
				Assert.NotNull(run.Find("HockeyResume"));
				var left = Gameplay.Context.Time.TimerValue;
				run.Do("wait 2", "tap HockeyResume", "wait 0.5");
				Assert.True(Gameplay.IsPlaying);
				Assert.InRange(left - Gameplay.Context.Time.TimerValue, 0.4f, 0.6f);
				run.Do("tap HockeyPause", "wait 0.5", "tap HockeyRestart", "wait 0.5");
				Assert.Equal(StateGame.TUTORIAL, ObjectRiferences.gamaeManager.GetStateGame());
				Assert.Equal(30f, Gameplay.Context.Time.TimerValue);
				run.Do("tap CloseTutorial", "wait 3", "tap HockeyPause", "wait 0.5", "tap HockeyHome");
				Assert.True(run.Quit);
			}
		}
	}
}
