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

	public class MiniGameTests {

		[Fact]
		public void BeesScoreEachKillTheRoundEndsOnTheResultsAndTheBestScoreShowsNextTime() {
			using( var run = new AppRun() ) {
				run.ToGameList();
				StoreService.GiveItem("star", 12);
				run.Do("tap Bees", "wait 2", "tap Bees", "wait 1.5");
				Assert.Equal("Bees", run.Scene);
				Assert.Equal("Best: 0", run.Text("BestScore"));
				Assert.NotNull(run.Find("Tutorial"));
				run.Do("tap 640 650", "wait 0.5");
				Assert.Null(run.Find("Tutorial"));
				run.Wait(8);

				var kills = new List<(string kind, int points, float time)>();
				while( !kills.Any(k => k.kind == "GoldBee") ) {
					var bees = Object.FindObjectsOfType<mm_beeTapper>();
					var bee = bees.LastOrDefault(b => !b.beeLanded && bees.All(o => o == b || Vector3.Distance(o.transform.position, b.transform.position) > 150));
					if( bee == null ) { run.Wait(0.1f); continue; }
					var (score, left, kind) = (Gameplay.Context.Score, Gameplay.Context.Time.TimerValue, bee.name);
					while( bee != null ) {
						var point = Camera.main.WorldToScreenPoint(bee.transform.position);
						run.Do("tap " + point.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + point.y.ToString(System.Globalization.CultureInfo.InvariantCulture));
					}
					kills.Add((kind.Replace("(Clone)", ""), Gameplay.Context.Score - score, Gameplay.Context.Time.TimerValue - left));
				}
				while( !Gameplay.Context.Time.IsOver ) run.Wait(1);
				var points = new Dictionary<string, int> { { "Bee", 10 }, { "BigBee", 20 }, { "GoldBee", 50 }, { "TimeBee", 0 } };
				Assert.All(kills, k => Assert.Equal(points[k.kind], k.points));
				Assert.Contains(kills, k => k.kind == "BigBee");
				Assert.InRange(kills.First(k => k.kind == "TimeBee").time, 4.9f, 5f);
				Assert.Contains(kills, k => k.kind == "GoldBee");

				var total = Gameplay.Context.Score;
				run.Do("wait 0.5", "tap NoThanksButton", "wait 3");
				Assert.Equal("Results", run.Scene);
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
				var rules = (mm_butterfliesGameRules)mm_basicGameRules.inst;
				var flowers = Enumerable.Range(1, 3).Select(i => run.Find("Flower" + i).GetComponent<mm_flowers_flower>()).ToArray();
				for( int squad = 1; squad <= 5; squad++ ) {
					while( !rules.squad.GetCurrentAnimatorStateInfo(0).IsTag("count") ) run.Wait(0.1f);
					int count = rules.butterSquad.Count;
					var (score, left) = (Gameplay.Context.Score, Gameplay.Context.Time.TimerValue);
					var right = squad != 2;
					run.Do("tap " + flowers.First(f => (f.value == count) == right).name, "wait 0.1");
					if( !right ) Assert.Equal(score, Gameplay.Context.Score);
					else if( squad == 5 ) {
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
					var next = Object.FindObjectsOfType<mm_Apple>().Where(a => a.transform.position.x > penguin.position.x - 60)
						.OrderBy(a => a.transform.position.x).FirstOrDefault();
					float y = next != null ? next.transform.position.y : 0;
					int score = Gameplay.Context.Score;
					if( !holding && penguin.position.y < y - 10 ) { run.Do("hold 640 360"); holding = true; }
					else if( holding && penguin.position.y > y + 10 ) { run.Do("release"); holding = false; }
					else run.Wait(Time.deltaTime);
					if( Gameplay.Context.Score > score ) gains.Add(Gameplay.Context.Score - score);
				}
				Assert.True(gains.Count > 20);
				Assert.Equal(1, gains.First());
				Assert.Contains(gains, g => g > 2);
				Assert.True(penguin.position.y > -300);
			}
		}
	}
}
