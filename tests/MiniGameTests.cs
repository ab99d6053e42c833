// The mini-games of the first kind: bees from the game list to the results and the best score, butterflies and the
// airplane on their own scenes.
using System.Collections.Generic;
using System.Linq;
using CYTEBEX.ValnoRio;
using Project;
using Project.Services;
using UnityEngine;
using Xunit;

namespace Tests {

	/// <summary>
	/// Each test drives a mini-game through AppRun's text commands (tap, wait, hold, release,
	/// swipe). It reads score and timer from Gameplay.Context before and after an action to see
	/// what that action gave.
	/// </summary>
	public class MiniGameTests {

		[Fact]
		public void BeesScoreEachKillTheRoundEndsOnTheResultsAndTheBestScoreShowsNextTime() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				// Bees needs 12 stars to open. Two taps on its entry, 2 seconds apart, first focus
				// the game and then launch it.
				StoreService.GiveItem("star", 12);
				run.Do("tap Bees", "wait 2", "tap Bees", "wait 1.5");
				Assert.Equal("Bees", run.Scene);
				Assert.Equal("Best: 0", run.Text("BestScore"));
				Assert.NotNull(run.Find("Tutorial"));
				// The tap at 640 650 closes the tutorial.
				run.Do("tap 640 650", "wait 0.5");
				Assert.Null(run.Find("Tutorial"));
				run.Wait(8);

				var kills = new List<(string kind, int points, float time)>();
				while( !kills.Any(k => k.kind == "GoldBee") ) {
					var bees = Object.FindObjectsOfType<mm_beeTapper>();
					// Picks a flying bee more than 150 units from every other bee, so taps at its
					// position hit only that bee.
					var bee = bees.LastOrDefault(b => !b.beeLanded && bees.All(o => o == b || Vector3.Distance(o.transform.position, b.transform.position) > 150));
					if( bee == null ) { run.Wait(0.1f); continue; }
					// Score and timer are read before the first tap, so the differences afterward
					// are what this kill gave.
					var (score, left, kind) = (Gameplay.Context.Score, Gameplay.Context.Time.TimerValue, bee.name);
					// Taps repeat until the bee is destroyed, which Unity's overloaded == reports
					// as null, so bees that need several taps are covered.
					while( bee != null ) {
						var point = Camera.main.WorldToScreenPoint(bee.transform.position);
						// InvariantCulture keeps a dot as the decimal mark in the command under
						// any current culture.
						run.Do("tap " + point.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + point.y.ToString(System.Globalization.CultureInfo.InvariantCulture));
					}
					// Instantiated names end in "(Clone)", which is stripped so the name matches
					// the points table.
					kills.Add((kind.Replace("(Clone)", ""), Gameplay.Context.Score - score, Gameplay.Context.Time.TimerValue - left));
				}
				while( !Gameplay.Context.Time.IsOver ) run.Wait(1);
				// A TimeBee gives no points but adds time: the expected 4.9 to 5 seconds is +5
				// less the time spent tapping it.
				var points = new Dictionary<string, int> { { "Bee", 10 }, { "BigBee", 20 }, { "GoldBee", 50 }, { "TimeBee", 0 } };
				Assert.All(kills, k => Assert.Equal(points[k.kind], k.points));
				Assert.Contains(kills, k => k.kind == "BigBee");
				Assert.InRange(kills.First(k => k.kind == "TimeBee").time, 4.9f, 5f);
				Assert.Contains(kills, k => k.kind == "GoldBee");

				var total = Gameplay.Context.Score;
				run.Do("wait 0.5", "tap NoThanksButton", "wait 3");
				Assert.Equal("Results", run.Scene);
				// The results score is padded to three digits, so 85 shows as "085".
				Assert.Equal(total.ToString("000"), run.Text("Score"));
				run.Do("tap PlayAgainButton", "wait 4");
				Assert.Equal("Bees", run.Scene);
				Assert.Equal("Best: " + total, run.Text("BestScore"));
			}
		}

		[Fact]
		public void ButterfliesPayOnlyForTheFlowerWithTheirCountWhileTheyAreCounted() {
			using( var run = new AppRun("Butterflies") ) {
				run.Do("wait 0.5", "tap 640 650");
				// The rules object is reached through the static instance on the base class and
				// cast to the butterfly rules.
				var rules = (mm_butterfliesGameRules)mm_basicGameRules.inst;
				var flowers = Enumerable.Range(1, 3).Select(i => run.Find("Flower" + i).GetComponent<mm_flowers_flower>()).ToArray();
				for( int squad = 1; squad <= 5; squad++ ) {
					while( !rules.squad.GetCurrentAnimatorStateInfo(0).IsTag("count") ) run.Wait(0.1f);
					int count = rules.butterSquad.Count;
					var (score, left) = (Gameplay.Context.Score, Gameplay.Context.Time.TimerValue);
					// The second squad is answered with a flower whose value differs from the
					// squad's size, and that answer must leave the score unchanged.
					var right = squad != 2;
					run.Do("tap " + flowers.First(f => (f.value == count) == right).name, "wait 0.1");
					if( !right ) Assert.Equal(score, Gameplay.Context.Score);
					else if( squad == 5 ) {
						// The fifth squad pays for one butterfly fewer and adds 4.5 to 5 seconds:
						// a squad of 4 gives 30.
						Assert.Equal(score + (count - 1) * 10, Gameplay.Context.Score);
						Assert.InRange(Gameplay.Context.Time.TimerValue - left, 4.5f, 5f);
					} else Assert.Equal(score + count * 10, Gameplay.Context.Score);
					while( rules.squad.GetCurrentAnimatorStateInfo(0).IsTag("count") ) run.Wait(0.1f);
				}
			}
		}

		[Fact]
		public void TheAirplaneCollectsTheApplesItFliesThroughAndABombCollectsThoseAroundIt() {
			using( var run = new AppRun("Airplane") ) {
				run.Do("wait 0.5", "hold 640 360");
				bool holding = true;
				var penguin = run.Find("Penguin").transform;
				var gains = new List<int>();
				for( int frame = 0; frame < 60 * 20; frame++ ) {
					// The target is the nearest apple no more than 60 units behind the penguin;
					// with none in sight the penguin steers for height 0.
					var next = Object.FindObjectsOfType<mm_Apple>().Where(a => a.transform.position.x > penguin.position.x - 60)
						.OrderBy(a => a.transform.position.x).FirstOrDefault();
					float y = next != null ? next.transform.position.y : 0;
					int score = Gameplay.Context.Score;
					// The penguin holds when it is more than 10 below the target and releases when
					// it is more than 10 above, so the 20-unit band keeps it from toggling every
					// step.
					if( !holding && penguin.position.y < y - 10 ) { run.Do("hold 640 360"); holding = true; }
					else if( holding && penguin.position.y > y + 10 ) { run.Do("release"); holding = false; }
					else run.Wait(Time.deltaTime);
					// Score rises are collected per step. The first, a single apple, is 1, and a
					// bomb collecting the apples around it gives more than 2 at once.
					if( Gameplay.Context.Score > score ) gains.Add(Gameplay.Context.Score - score);
				}
				Assert.True(gains.Count > 20);
				Assert.Equal(1, gains.First());
				Assert.Contains(gains, g => g > 2);
				Assert.True(penguin.position.y > -300);
			}
		}

		/// <summary>
		/// Formats a world position as the "x y" screen coordinates that a tap command takes, with
		/// a dot as the decimal mark.
		/// </summary>
		static string At( Vector3 world ) {
			var p = Camera.main.WorldToScreenPoint(world);
			return p.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + p.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary> The newest log of the type that has not been thrown yet, once one is there. </summary>
		static mm_Log NextLog( AppRun run, mm_Log.TLogType type ) {
			// A log with a zero swipe has not been thrown, and one above -300 has not fallen away.
			// Up to 3000 frames are waited for such a log.
			for( int i = 0; i < 3000; i++ ) {
				var log = Object.FindObjectsOfType<mm_Log>().LastOrDefault(l => l.logType == type && l.swipe == Vector2.zero && l.transform.position.y > -300);
				if( log != null ) return log;
				run.Wait(Time.deltaTime);
			}
			// The failure message carries the engine's logged errors and the screen text.
			throw new Xunit.Sdk.XunitException("no " + type + " log came " + string.Join(",", UnityEngine.Internal.Engine.Errors) + run.Screen);
		}

		[Fact]
		public void LogsScoreOnTheirSideFeedTheFireAndStandStillWhileTheRoundIsPaused() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				StoreService.GiveItem("star", 24);
				run.Do("tap Logs", "wait 2", "tap Logs", "wait 1.5", "tap 640 650", "wait 1.5");
				var rules = (mm_LogsGameRules)mm_basicGameRules.inst;
				var log = NextLog(run, mm_Log.TLogType.good);
				run.Wait(0.1f);
				// The velocity is sampled after 0.1 s, so the log is already moving. Pausing must
				// zero both it and the fire animator's speed, and resuming must restore the same x
				// velocity to one decimal place.
				var velocity = log.rigidbody2D.velocity;
				run.Do("tap PauseButton", "wait 1");
				Assert.Equal(Vector2.zero, log.rigidbody2D.velocity);
				Assert.Equal(0, rules.fireAnimator.speed);
				run.Do("tap ResumeButton", "wait 0.1");
				Assert.Equal(velocity.x, log.rigidbody2D.velocity.x, 1);

				for( int i = 1; i <= 6; i++ ) {
					var good = NextLog(run, mm_Log.TLogType.good);
					int score = Gameplay.Context.Score;
					// Good logs are swiped right by 200. Each adds 10, and the sixth adds 60.
					run.Do("swipe " + good.name + " 200 0");
					// the swipe pushes the log once: it flies off at the speed it was given
					var speed = good.rigidbody2D.velocity.x;
					while( good != null ) { Assert.Equal(speed, good.rigidbody2D.velocity.x, 1); run.Wait(Time.deltaTime); }
					Assert.Equal(score + (i == 6 ? 60 : 10), Gameplay.Context.Score);
					run.Wait(0.5f);
				}
				Assert.Equal(6, rules.bearLogs);

				var bad = NextLog(run, mm_Log.TLogType.bad);
				// The bad log goes left, and the fire state rises by one up to a cap of 5, so a
				// state of 5 stays 5.
				var (before, fire) = (Gameplay.Context.Score, rules.fireState);
				run.Do("swipe " + bad.name + " -200 0");
				while( bad != null ) run.Wait(Time.deltaTime);
				Assert.Equal(before + 10, Gameplay.Context.Score);
				Assert.Equal(System.Math.Min(fire + 1, 5), rules.fireState);
				while( rules.previousFireState != rules.fireState ) run.Wait(Time.deltaTime);
				Assert.True(rules.fireAnimator.GetCurrentAnimatorStateInfo(0).IsName("fire_0" + rules.fireState));
			}
		}

		[Fact]
		public void TheRiverBearChangesLanesAndCatchesLaundryTimeAndSpeedUpsAndIsSlowedByObstacles() {
			using( var run = new AppRun("River") ) {
				run.Do("wait 0.5", "tap 640 650", "wait 0.5");
				var rules = (mm_riverGameRules)mm_basicGameRules.inst;
				var bear = run.Find("Bear").transform;
				// The swipe up and then the two Down taps show one lane per tap, from 2 down to 0.
				run.Do("swipe Bear 0 100", "wait 0.5");
				Assert.Equal(2, rules.lane);
				run.Do("tap DownButton", "tap DownButton", "wait 0.5");
				Assert.Equal(0, rules.lane);

				var caught = new List<(mm_riverObject.TRiverObjectType type, int points, float time, float speed)>();
				var seen = new HashSet<mm_riverObject>();
				var spawned = new HashSet<mm_riverObject>();
				while( !Gameplay.Context.Time.IsOver ) {
					var items = Object.FindObjectsOfType<mm_riverObject>();
					// each comes in from just past the right edge of the screen
					foreach( var o in items.Where(o => spawned.Add(o)) ) Assert.InRange(Camera.main.WorldToViewportPoint(o.transform.position).x, 1, 1.25f);
					// The bear steers for the nearest untouched object no more than 60 units
					// behind it. That object's lane is the index of its exact y in rules.lanes,
					// which is -1 when no lane matches and so steers down.
					var next = items.Where(o => !o.touched && o.transform.position.x > bear.position.x - 60).OrderBy(o => o.transform.position.x).FirstOrDefault();
					int lane = next == null ? rules.lane : System.Array.IndexOf(rules.lanes, next.transform.position.y);
					var (score, left, speed) = (Gameplay.Context.Score, Gameplay.Context.Time.TimerValue, rules.CurrentSpeed);
					if( lane > rules.lane ) run.Do("tap UpButton");
					else if( lane < rules.lane ) run.Do("tap DownButton");
					else run.Wait(Time.deltaTime);
					// seen.Add limits each touched object to a single record, while it stays in
					// the scene on later frames.
					foreach( var o in items.Where(o => o.touched && seen.Add(o)) ) {
						caught.Add((o.objectType, Gameplay.Context.Score - score, Gameplay.Context.Time.TimerValue - left, rules.CurrentSpeed - speed));
					}
				}
				Assert.All(caught.Where(c => c.type == mm_riverObject.TRiverObjectType.laundry), c => Assert.Equal(5, c.points));
				Assert.All(caught.Where(c => c.type == mm_riverObject.TRiverObjectType.honey), c => Assert.Equal(50, c.points));
				Assert.InRange(caught.Single(c => c.type == mm_riverObject.TRiverObjectType.time).time, 4.9f, 5f);
				// An obstacle lowers the speed and a speed bonus raises it, measured over the step
				// in which each was touched.
				Assert.True(caught.First(c => c.type == mm_riverObject.TRiverObjectType.obstacle).speed < 0);
				Assert.True(caught.First(c => c.type == mm_riverObject.TRiverObjectType.speedBonus).speed > 0);
			}
		}

		[Fact]
		public void PhotoHuntSquirrelsGiveCandyOrTimeAndATapOnTheAnimalTakesItsPicture() {
			using( var run = new AppRun("PhotoHunt") ) {
				run.Do("wait 0.5", "tap 640 650", "wait 0.5");
				var picture = run.Find("ZenvotoBubble").transform.Find("SquirrelPicture").gameObject;
				var frame = run.Find("Frame").GetComponent<SpriteRenderer>();
				for( int i = 1; i <= 3; i++ ) {
					while( Object.FindObjectOfType<mm_photoHuntSquirrel>() == null ) run.Wait(0.1f);
					// The bubble shows the squirrel's picture while a squirrel is out and hides it
					// once the squirrel is tapped. The first two squirrels give 50 points and the
					// third gives about 5 seconds.
					Assert.True(picture.activeSelf);
					var squirrel = Object.FindObjectOfType<mm_photoHuntSquirrel>();
					var (score, left) = (Gameplay.Context.Score, Gameplay.Context.Time.TimerValue);
					run.Do("tap Squirrel(Clone)");
					Assert.False(picture.activeSelf);
					if( i == 3 ) Assert.InRange(Gameplay.Context.Time.TimerValue - left, 4.9f, 5f);
					else Assert.Equal(score + 50, Gameplay.Context.Score);
				}
				var animal = Object.FindObjectOfType<mm_photoAnimal>();
				// Tapping the animal shows the good frame, which changes back within 1.2 seconds.
				run.Do("tap " + animal.name);
				Assert.Equal("frame_good", frame.sprite.name);
				run.Wait(1.2f);
				Assert.Equal("frame", frame.sprite.name);
			}
		}

		[Fact]
		public void TheMiniGameMenuLoadsTheGameOfTheButtonAndItsStartButtonPlaysItsTap() {
			using( var run = new AppRun("MiniGames") ) {
				run.Do("wait 0.5", "tap StartButton");
				Assert.True(run.Find("StartButton").GetComponentInChildren<Animator>().IsTrigger("tap"));
				run.Do("tap RiverButton", "wait 0.5");
				Assert.Equal("River", run.Scene);
			}
		}
	}
}
