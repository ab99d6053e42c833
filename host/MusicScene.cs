// The music scene: four lanes on a canvas in pixels, notes falling from the top through each lane's hit zone
// above its button.
using Games.ZenvotoMusic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Internal;
using static Host.Build;

namespace Host {

	/// <summary>
	/// Builds the music scene and its note prefabs; every per-lane array the manager receives is
	/// indexed 0 to 3 in the order of Lanes.
	/// </summary>
	static class MusicScene {
		/// <summary>
		/// Lane x positions, 200 pixels apart and symmetric around 0; the spawn, target, hit zone
		/// and button of lane i all use Lanes[i].
		/// </summary>
		static readonly float[] Lanes = { -300, -100, 100, 300 };

		/// <summary> The schedule the game plays when no recorded one is stored: lane and second of each note. </summary>
		const string Schedule =
			"l 1 t 1.0\nl 2 t 1.5\nl 3 t 2.0\nl 4 t 2.5\nl 2 t 3.0\nl 3 t 3.5\nl 1 t 4.0\nl 4 t 4.5\nl 2 t 5.0\nl 3 t 5.5\n" +
			"l 1 t 6.0\nl 2 t 6.5\nl 4 t 7.0\nl 3 t 7.5\nl 2 t 8.0\nl 1 t 8.5\nl 4 t 9.0\nl 3 t 9.5\nl 2 t 10.0\nl 1 t 10.5\n" +
			"l 3 t 11.0\nl 4 t 11.5\nl 1 t 12.0\nl 2 t 12.5\nl 3 t 13.0\nl 4 t 13.5\nl 2 t 14.0\nl 3 t 14.5\nl 1 t 15.0\nl 4 t 15.5";

		/// <summary>
		/// Registers four note and four gold-note prefabs, built alike, as Note1 to Note4 and
		/// GoldNote1 to GoldNote4, plus one alarm prefab.
		/// </summary>
		public static void Register() {
			for( int i = 0; i < 4; i++ ) {
				int lane = i;
				// The path uses i + 1, so lane index 0 maps to "Music/Note1".
				Prefab("Music/Note" + (i + 1), go => Note(go, ObjType.NOTE, "note"));
				Prefab("Music/GoldNote" + (i + 1), go => Note(go, ObjType.GOLD_NOTE, "gold_note"));
			}
			Prefab("Music/Alarm", go => Note(go, ObjType.ALARM, "alarm"));
			Engine.RegisterScene("Music", Scene);
		}

		/// <summary>
		/// Each note gets the "BDEV_Note" tag, a 40 x 40 box, and its sprite from "Music/" plus the
		/// name. It also gets an inactive Glow child, handed to NoteController as activate_glow.
		/// </summary>
		static void Note( GameObject go, ObjType type, string sprite ) {
			go.tag = "BDEV_Note";
			go.Add<BoxCollider>().size = new Vector3(40, 40, 10);
			go.Add<Image>().sprite = Asset<Sprite>("Music/" + sprite);
			var glow = Obj("Glow", go);
			glow.Add<Image>().sprite = Asset<Sprite>("Music/glow");
			glow.SetActive(false);
			var note = go.Add<NoteController>();
			note.type = type;
			note.activate_glow = glow;
		}

		/// <summary>
		/// Returns the Button so the caller can add a listener or keep it on the manager.
		/// </summary>
		static Button UIButton( GameObject parent, string name, string text, float x, float y ) {
			var go = Obj(name, parent, x, y);
			go.Add<Image>();
			var label = Obj("Text", go);
			label.Add<Text>().text = text;
			return go.Add<Button>();
		}

		static void Scene() {
			// One camera for the whole scene; the canvas keeps the Canvas defaults, with no render
			// mode or camera set.
			Camera();
			var canvas = Obj("Canvas");
			canvas.Add<Canvas>();
			var notes = Obj("Notes", canvas);
			var spawns = new Transform[4];
			var targets = new Transform[4];
			var zones = new CollidersController[4];
			var buttons = new Button[4];
			// For each lane: spawn at y 300, target at y -500, hit zone at y -230 and button at y
			// -300. The zone is a 150 x 80 trigger, so it spans y -270 to -190, just above the
			// button.
			for( int i = 0; i < 4; i++ ) {
				spawns[i] = Obj("Spawn" + (i + 1), notes, Lanes[i], 300).transform;
				targets[i] = Obj("Target" + (i + 1), notes, Lanes[i], -500).transform;
				var zone = Obj("Zone" + (i + 1), notes, Lanes[i], -230);
				var box = zone.Add<BoxCollider>();
				box.size = new Vector3(150, 80, 10);
				box.isTrigger = true;
				zones[i] = zone.Add<CollidersController>();
				// Every lane uses the same delayBeforeDestroying of 0.4.
				zones[i].delayBeforeDestroying = 0.4f;
				buttons[i] = UIButton(canvas, "Lane" + (i + 1), (i + 1).ToString(), Lanes[i], -300);
				buttons[i].gameObject.Add<Animator>();
				// For lane index 2 this gives "BUTTON_03"; the leading zero is part of the
				// literal.
				buttons[i].gameObject.Add<BtnHandler>().Set("btnType", "BUTTON_0" + (i + 1));
			}

			var ui = Obj("Interface", canvas);
			var uiText = Obj("Texts", ui);
			var timer = Obj("Timer", uiText, 500, 320).Add<Text>();
			var score = Obj("Score", uiText, -500, 320).Add<Text>();
			// The combo text starts inactive with its own Animator; the manager receives only its
			// Text.
			var combo = Obj("Combo", uiText, 0, 150);
			combo.Add<Text>().text = "Combo!";
			combo.Add<Animator>();
			combo.SetActive(false);
			var countdown = Obj("Countdown", ui, 0, 0).Add<Text>();
			countdown.gameObject.SetActive(false);
			var uiButtons = Obj("Buttons", ui);
			var pausePanel = Obj("PausePanel", ui);
			var tutorial = Obj("Tutorial", ui);
			Obj("TutorialText", tutorial).Add<Text>().text = "Tap a lane's button when its note crosses the line";
			var roads = Obj("Roads", canvas);
			roads.Add<Animator>();

			var zenvoto = Obj("Zenvoto", canvas, -550, 100);
			zenvoto.Add<SkeletonAnimation>().skeletonDataAsset = Asset<SkeletonDataAsset>("Spine/Zenvoto");
			var sounds = Obj("Sounds", canvas);
			var music = sounds.Add<AudioSource>();
			music.playOnAwake = false;
			music.loop = true;
			// Three events whose clips load from "Sounds/Music/" plus the name, so "GoldNote"
			// loads "Sounds/Music/GoldNote".
			var events = new SoundsController.EventsWithSounds[3];
			var names = new[] { "BackgroundMusic", "AlarmNote", "GoldNote" };
			for( int i = 0; i < 3; i++ ) events[i] = new SoundsController.EventsWithSounds { eventName = names[i], audioClip = Asset<AudioClip>("Sounds/Music/" + names[i]) };
			sounds.Add<SoundsController>().Set("eventsWithSounds", events);
			var bonusSounds = Obj("BonusSounds", canvas);
			bonusSounds.Add<AudioSource>().playOnAwake = false;
			bonusSounds.Add<BonusSoundsSource>();

			var manager = Obj("GameManager", canvas).Add<GameManager>();
			// timingData is the Schedule text as written: thirty notes, half a second apart, from
			// 1.0 to 15.5. timePath gives 0.42 to each of the four lanes.
			manager.timingData = Schedule;
			manager.timePath = new[] { 0.42f, 0.42f, 0.42f, 0.42f };
			manager.note = new GameObject[4];
			manager.goldNote = new GameObject[4];
			// note[i] and goldNote[i] get the prefabs registered for lane i + 1.
			for( int i = 0; i < 4; i++ ) {
				manager.note[i] = Asset<GameObject>("Music/Note" + (i + 1));
				manager.goldNote[i] = Asset<GameObject>("Music/GoldNote" + (i + 1));
			}
			manager.alarm = Asset<GameObject>("Music/Alarm");
			// New notes are parented under the same Notes object that holds the spawns, targets
			// and zones.
			manager.parrent = notes.transform;
			manager.roads = roads;
			manager.tutorial = tutorial;
			manager.skeletonAnimation = zenvoto.GetComponent<SkeletonAnimation>();
			manager.timerText = timer;
			manager.screenTimerText = countdown;
			manager.scoreText = score;
			manager.comboText = combo.GetComponent<Text>();
			manager.pausePanel = pausePanel;
			manager.spawns = spawns;
			manager.targets = targets;
			manager.colliders = zones;
			manager.btn = buttons;
			manager.canvasInterface = ui;
			manager.game = Asset<Project.Game>("Games/music");
			// The pause and tutorial buttons are stored on the manager and also get listeners; the
			// four pause-panel buttons only get listeners, at x -200, 0, 200 and 400.
			manager.pauseBtn = UIButton(uiButtons, "MusicPause", "||", 560, 320);
			manager.pauseBtn.onClick.AddListener(manager.GamePause);
			manager.tutorialBtn = UIButton(tutorial, "CloseTutorial", "OK", 0, -100);
			manager.tutorialBtn.onClick.AddListener(manager.HideTutotial);
			UIButton(pausePanel, "MusicResume", "Resume", -200, 0).onClick.AddListener(manager.Resume);
			UIButton(pausePanel, "MusicRestart", "Restart", 0, 0).onClick.AddListener(manager.Return);
			UIButton(pausePanel, "StartRecording", "Record", 200, 0).onClick.AddListener(manager.StartRecording);
			UIButton(pausePanel, "PlayRecording", "Play record", 400, 0).onClick.AddListener(manager.PlayRecording);
			ui.Add<CanvasInterface>().Set("pausePanel", pausePanel).Set("uiBtnsPanel", uiButtons).Set("uiTextPanel", uiText);

			// Added last, after the manager is fully wired.
			GameUI.Add("music");
		}
	}
}
