// The music game on its own scene: hits, gold notes, combos, alarms, misses, and recording a schedule.
using System.Globalization;
using System.IO;
using System.Linq;
using Games.ZenvotoMusic;
using Project;
using UnityEngine;
using Xunit;

namespace Tests {

	public class MusicTests {

		/// <summary>
		/// Lanes are 0 to 3 in code and Lane1 to Lane4 on screen, hence the +1 in every tap
		/// command.
		/// </summary>
		static CollidersController Zone( int lane ) { return ObjectRefernces.gameManager.colliders[lane]; }

		/// <summary> Plays until the time is over, tapping each note once while it is in its lane's zone; returns what
		/// each hit gave. </summary>
		static System.Collections.Generic.List<(ObjType type, int points, float time)> PlayTheNotes( AppRun run, int hits = int.MaxValue ) {
			var results = new System.Collections.Generic.List<(ObjType, int, float)>();
			var tapped = new System.Collections.Generic.HashSet<GameObject>();
			while( !Gameplay.Finished && !Gameplay.Context.Time.IsOver && results.Count < hits ) {
				// FirstOrDefault gives 0 when no lane qualifies, so the condition is checked
				// again. The tapped.Add in that check also keeps a note from being tapped twice.
				var lane = Enumerable.Range(0, 4).FirstOrDefault(i => Zone(i).GetInZone() && Zone(i).GetObject() != null && !tapped.Contains(Zone(i).GetObject()));
				if( Zone(lane).GetInZone() && Zone(lane).GetObject() != null && tapped.Add(Zone(lane).GetObject()) ) {
					var type = Zone(lane).GetObjType();
					var before = Gameplay.Context.Score;
					var left = Gameplay.Context.Time.TimerValue;
					run.Do("tap Lane" + (lane + 1));
					results.Add((type, Gameplay.Context.Score - before, Gameplay.Context.Time.TimerValue - left));
				} else {
					run.Wait(Time.deltaTime);
				}
			}
			return results;
		}

		[Fact]
		public void HitsScoreAGoldNoteFiveTimesTenInARowAComboAndAMissBreaksTheChain() {
			using( var run = new AppRun("Music") ) {
				run.Do("wait 0.5", "tap CloseTutorial", "wait 4.5");
				Assert.Equal(StateGame.GAME, ObjectRefernces.gameManager.GetStateGame());
				// In ten hits in a row, the first five give 1 and a gold note among the next five
				// gives 5. The tenth adds a 25 combo bonus, making 26 for a plain note or 30 for a
				// gold one, and the count then starts over at 0.
				var hits = PlayTheNotes(run, 10);
				Assert.Equal(new[] { 1, 1, 1, 1, 1 }, hits.Take(5).Select(h => h.points));
				var gold = hits.FindIndex(h => h.type == ObjType.GOLD_NOTE);
				Assert.InRange(gold, 5, 9);
				Assert.Equal(5, hits[gold].points);
				Assert.Equal((hits[9].type == ObjType.GOLD_NOTE ? 5 : 1) + 25, hits[9].points);
				Assert.Equal(0, ObjectRefernces.gameManager.GetComboCount());
				Assert.NotNull(run.Find("Combo"));

				PlayTheNotes(run, 3);
				Assert.Equal(3, ObjectRefernces.gameManager.GetComboCount());
				// A tap on a lane with no note in its zone is a miss: it gives no points and
				// clears the combo.
				var empty = Enumerable.Range(0, 4).First(i => !Zone(i).GetInZone());
				var score = Gameplay.Context.Score;
				run.Do("tap Lane" + (empty + 1));
				Assert.Equal(score, Gameplay.Context.Score);
				Assert.Equal(0, ObjectRefernces.gameManager.GetComboCount());

				var rest = PlayTheNotes(run, 12);
				// The alarm adds about 5 seconds and scores 0, or 25 when it closes a combo.
				var alarm = hits.Concat(rest).First(h => h.type == ObjType.ALARM);
				Assert.Contains(alarm.points, new[] { 0, 25 });
				Assert.InRange(alarm.time, 4.9f, 5f);
				while( !Gameplay.Finished ) run.Wait(1);
				Assert.Equal(0f, Gameplay.Context.Time.TimerValue);
			}
		}

		[Fact]
		public void ARecordedScheduleIsWrittenWhenTheRoundEndsAndPlayedBackInTheNext() {
			using( var run = new AppRun("Music") ) {
				run.Do("wait 0.5", "tap CloseTutorial", "wait 4.5", "tap Lane" + (Enumerable.Range(0, 4).First(i => !Zone(i).GetInZone()) + 1));
				// Recording is started from the pause menu, and while it runs no notes spawn.
				run.Do("tap MusicPause", "wait 0.5", "tap StartRecording", "wait 0.5", "tap CloseTutorial", "wait 4.5");
				Assert.Empty(Object.FindObjectsOfType<NoteController>());
				// Each schedule line reads "l <lane> t <seconds>". The 1 s and 1.5 s waits put the
				// taps near 0.x, 1.x and 3.x seconds.
				run.Do("tap Lane3", "wait 1", "tap Lane1", "wait 1.5", "tap Lane4");
				while( !Gameplay.Finished ) run.Wait(1);
				run.Wait(0.5f);
				var lines = File.ReadAllLines(Path.Combine(run.Data, "CYTEBEX_MUSIC", "timing.txt"));
				Assert.Equal(3, lines.Length);
				Assert.Matches(@"^l 3 t 0\.\d+$", lines[0]);
				Assert.Matches(@"^l 1 t 1\.\d+$", lines[1]);
				Assert.Matches(@"^l 4 t 3\.\d+$", lines[2]);

				// A new recording replaces the file, leaving only the lane-2 tap.
				run.Do("tap StartRecording", "wait 0.5", "tap CloseTutorial", "wait 4.5", "tap Lane2");
				while( !Gameplay.Finished ) run.Wait(1);
				run.Wait(0.5f);
				Assert.Matches(@"^l 2 t 0\.\d+$", File.ReadAllLines(Path.Combine(run.Data, "CYTEBEX_MUSIC", "timing.txt")).Single());

				// Playback spawns that note at spawns[1], the lane-2 spawn point; up to 600 frames
				// are waited for it.
				run.Do("tap PlayRecording", "wait 0.5", "tap CloseTutorial");
				for( int i = 0; i < 600 && Object.FindObjectOfType<NoteController>() == null; i++ ) run.Wait(Time.deltaTime);
				var first = Object.FindObjectsOfType<NoteController>().Single();
				Assert.Equal(ObjectRefernces.gameManager.spawns[1].localPosition.x, first.transform.localPosition.x);
			}
		}

		[Fact]
		public void TheScheduleReadsTheSameWhereTheDecimalMarkIsAComma() {
			// ru-RU writes decimals with a comma. The culture is restored in the finally block so
			// later tests on this thread parse as before.
			var culture = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
			try {
				using( var run = new AppRun("Music") ) {
					run.Do("wait 0.5", "tap CloseTutorial", "wait 5");
					Assert.NotEmpty(Object.FindObjectsOfType<NoteController>());
				}
			} finally {
				CultureInfo.CurrentCulture = culture;
			}
		}
	}
}
