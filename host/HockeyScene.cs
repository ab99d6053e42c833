// The hockey scene: a rink in world units that taps are cast on (camera of 1.8 units, 200 pixels a unit), and
// the game's canvas in pixels, whose origin is the launch point 2.5 units left of the rink's centre, placed away
// from the rink so the two never touch.
using Games.ZenvotoHockey;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Internal;
using static Host.Build;

namespace Host {

	/// <summary>
	/// Builds the hockey scene and its prefabs. Register hands Scene to the engine under "Hockey",
	/// and Scene wires the game's manager to the bodies, texts and buttons it creates.
	/// </summary>
	static class HockeyScene {

		/// <summary>
		/// Obj first places the body at (x, y); the body is then moved onto the plane z = -71. That
		/// is the depth of the launch point and of the conveyor's puck position, and a box 200 deep
		/// around it reaches colliders near that plane.
		/// </summary>
		static GameObject Body( string name, GameObject parent, float x, float y, float w, float h, bool trigger = false ) {
			var go = Obj(name, parent, x, y);
			go.transform.localPosition = new Vector3(x, y, -71);
			var box = go.Add<BoxCollider>();
			box.size = new Vector3(w, h, 200);
			box.isTrigger = trigger;
			return go;
		}

		static AudioClip Sound( string name ) { return Asset<AudioClip>("Sounds/Hockey/" + name); }

		/// <summary>
		/// Image, Button and a child Text with the given label; the Button is returned so the
		/// caller can attach a listener.
		/// </summary>
		static Button UIButton( GameObject parent, string name, string text, float x, float y ) {
			var go = Obj(name, parent, x, y);
			go.Add<Image>();
			var button = go.Add<Button>();
			var label = Obj("Text", go);
			label.Add<Text>().text = text;
			return button;
		}

		public static void Register() {
			// Puck, gold puck and snowball share one builder that differs only in type. The sprite
			// path is the enum name in lower case, so GOLD_PUCK loads "Hockey/gold_puck".
			Prefab("Hockey/Puck", go => Puck(go, PuckController.TypeObject.PUCK));
			Prefab("Hockey/GoldPuck", go => Puck(go, PuckController.TypeObject.GOLD_PUCK));
			Prefab("Hockey/Snowball", go => Puck(go, PuckController.TypeObject.SNOWBALL));
			// Bonus pickups are built the same way from BonusType, so STAR loads "Hockey/star".
			Prefab("Hockey/StarBonus", go => BonusPickup(go, BonusType.STAR));
			Prefab("Hockey/ClockBonus", go => BonusPickup(go, BonusType.CLOCK));
			Engine.RegisterScene("Hockey", Scene);
		}

		static void Puck( GameObject go, PuckController.TypeObject type ) {
			// A solid 60-unit cube, so the puck collides with the walls and the penguin, which are
			// not triggers.
			go.Add<BoxCollider>().size = new Vector3(60, 60, 60);
			go.Add<AudioSource>().playOnAwake = false;
			go.Add<SpriteRenderer>().sprite = Asset<Sprite>("Hockey/" + type.ToString().ToLowerInvariant());
			go.Add<PuckController>().typeObject = type;
		}

		/// <summary>
		/// Pickups are 80 x 80 triggers, so pucks pass through them instead of bouncing off.
		/// </summary>
		static void BonusPickup( GameObject go, BonusType type ) {
			var box = go.Add<BoxCollider>();
			box.size = new Vector3(80, 80, 200);
			box.isTrigger = true;
			go.Add<SpriteRenderer>().sprite = Asset<Sprite>("Hockey/" + type.ToString().ToLowerInvariant());
			go.Add<Bonus>().type = type;
		}

		static void Scene() {
			// The world camera sits at z -10. The Rink collider is 3.6 high, twice the 1.8 given
			// to Camera, and 6.4 wide.
			Camera(1.8f).transform.localPosition = new Vector3(0, 0, -10);
			Obj("Rink").Add<BoxCollider>().size = new Vector3(6.4f, 3.6f, 1);

			// A second camera for the canvas. It is untagged so it never counts as Camera.main,
			// which HostApp.ScreenPointOf falls back on.
			var uiCamera = Camera(360);
			uiCamera.name = "Canvas Camera";
			uiCamera.tag = "Untagged";
			// x 500 is halfway between the launch point at 0 and the gate at 1000; z 990 puts the
			// camera 10 units in front of the canvas at z 1000.
			uiCamera.transform.localPosition = new Vector3(500, 0, 990);
			var canvas = Obj("Canvas");
			canvas.transform.localPosition = new Vector3(0, 0, 1000);
			// ScreenSpaceCamera ties the canvas to this camera, and HostApp.ScreenPointOf reads
			// that same worldCamera to find where its children appear on screen.
			var c = canvas.Add<Canvas>();
			c.renderMode = RenderMode.ScreenSpaceCamera;
			c.worldCamera = uiCamera.GetComponent<Camera>();

			var rink = Obj("Field", canvas);
			var launch = Obj("LaunchPoint", rink);
			launch.transform.localPosition = new Vector3(0, 0, -71);
			// Layout in canvas pixels: conveyor trigger below the launch point at (0, -250),
			// penguin at x 304, gate trigger at x 1000, walls at y ±350 and x 1080, destroyer
			// trigger at x -300.
			var conveyor = Body("Conveyor", rink, 0, -250, 100, 40, true);
			conveyor.Add<AudioSource>().playOnAwake = false;
			var conveyorController = conveyor.Add<ConveyorController>();
			var penguin = Body("Penguin", rink, 304, 0, 100, 150);
			penguin.Add<AudioSource>().playOnAwake = false;
			penguin.Add<Animator>();
			var penguinController = penguin.Add<PenguinController>();
			var gate = Body("Gate", rink, 1000, 0, 40, 240, true);
			gate.Add<AudioSource>().playOnAwake = false;
			var gateController = gate.Add<GateController>();
			Body("TopWall", rink, 600, 350, 1000, 20);
			Body("BottomWall", rink, 600, -350, 1000, 20);
			Body("BackWall", rink, 1080, 0, 20, 720);
			// The destroyer is 720 high, as tall as the back wall, covering y -360 to 360 at x
			// -300 behind the launch point.
			Body("Destroyer", rink, -300, 0, 100, 720, true).Add<DestroyerController>();
			var walls = Obj("Walls", rink);
			walls.Add<AudioSource>().playOnAwake = false;
			walls.Add<WallsSoundController>();
			var bonusSounds = Obj("BonusSounds", rink);
			bonusSounds.Add<AudioSource>().playOnAwake = false;
			bonusSounds.Add<BonusSoundsSource>();

			var zenvoto = Obj("Zenvoto", canvas, -100, 250);
			zenvoto.Add<AudioSource>().playOnAwake = false;
			zenvoto.Add<SkeletonAnimation>().skeletonDataAsset = Asset<SkeletonDataAsset>("Spine/Zenvoto");
			zenvoto.Add<ZenvotoSoundController>();
			zenvoto.Add<ZenvotoAnimationController>();

			var sounds = Obj("Sounds", canvas);
			var music = sounds.Add<AudioSource>();
			music.playOnAwake = false;
			music.loop = true;
			// Thirteen event names, each paired by index with the clip of the same name, so "Goal"
			// gets "Sounds/Hockey/Goal".
			var names = new[] { "BackgroundMusic", "PuckInGame", "GoldPuckInGame", "PuckMove", "KickThePuck", "HitThePenguin_01", "HitThePenguin_02",
				"HitThePenguin_03", "Goal", "PuckHitsWall", "SnowballHitsWall", "BonusTime", "BonusStar" };
			var events = new EventsWithSounds[names.Length];
			for( int i = 0; i < names.Length; i++ ) events[i] = new EventsWithSounds { eventName = names[i], audioClip = Sound(names[i]) };
			sounds.Add<SoundController>().Set("eventsWithSounds", events);

			// the game's own interface (Unity UI)
			var ui = Obj("Interface", canvas);
			var uiPanel = Obj("UIPanel", ui);
			var timerText = Obj("Timer", uiPanel, 900, 320).Add<Text>();
			var scoreText = Obj("Score", uiPanel, 100, 320).Add<Text>();
			// The countdown text starts hidden; it reaches the manager through Settings.uiObjects
			// along with the other texts.
			var screenTimer = Obj("Countdown", ui, 500, 0).Add<Text>();
			screenTimer.gameObject.SetActive(false);
			var pausePanel = Obj("PausePanel", ui);
			var endPanel = Obj("GameEndPanel", ui);
			Obj("GameOver", endPanel).Add<Text>().text = "Game over";
			var tutorial = Obj("Tutorial", ui, 500, 0);
			Obj("TutorialText", tutorial).Add<Text>().text = "Tap where the puck should fly";

			var manager = Obj("GameManager", canvas);
			var settings = manager.Add<Settings>();
			settings.gameSettings = new GameSettings { time = 60, scoreValue = 5, bonusClockValue = 5, bonusStarValue = 20, instGoldPuckWhen = 6, instStarBonusWhen = 4, instClockBonusWhen = 7 };
			settings.puckSettings = new PuckSettings { speed = 900 };
			// puckPossition (0, -395, -71) lies 145 pixels below the conveyor at y -250, on the
			// same z plane as the bodies.
			settings.conveyorSettings = new ConveyorSettings { parent = rink.transform, target = launch.transform, puckPossition = new Vector3(0, -395, -71) };
			settings.uiObjects = new UIObjects {
				timerText = timerText, screenTimerText = screenTimer, scoreText = scoreText,
				pausePanel = pausePanel, endGamePanel = endPanel, tutorialsPanel = tutorial, canvasInterface = ui
			};
			// Fetches the prefabs registered in Register by their paths.
			settings.objectsGame = new ObjectsGame {
				puck = Asset<GameObject>("Hockey/Puck").transform, goldPuck = Asset<GameObject>("Hockey/GoldPuck").transform,
				snowBall = Asset<GameObject>("Hockey/Snowball").transform, starBonus = Asset<GameObject>("Hockey/StarBonus").transform,
				clockBonus = Asset<GameObject>("Hockey/ClockBonus").transform
			};
			// Besides the Settings component on the same object, the manager is handed the gate,
			// conveyor and penguin controllers directly.
			var gamaeManager = manager.Add<GamaeManager>();
			gamaeManager.game = Asset<Project.Game>("Games/hockey");
			gamaeManager.gate = gateController;
			gamaeManager.conveyor = conveyorController;
			gamaeManager.penguin = penguinController;
			ui.Add<CanvasInterface>().Set("pausePanel", pausePanel).Set("gameEndPanel", endPanel).Set("uiPanel", uiPanel);

			// These buttons are made after the manager so their listeners can point at its
			// methods; all five call GamaeManager directly.
			UIButton(tutorial, "CloseTutorial", "OK", 0, -100).onClick.AddListener(gamaeManager.HideTurtorial);
			UIButton(uiPanel, "HockeyPause", "||", 1000, 320).onClick.AddListener(gamaeManager.GamePause);
			UIButton(pausePanel, "HockeyResume", "Resume", 400, 0).onClick.AddListener(gamaeManager.GameResume);
			UIButton(pausePanel, "HockeyRestart", "Restart", 500, 0).onClick.AddListener(gamaeManager.GameRestart);
			UIButton(pausePanel, "HockeyHome", "Home", 600, 0).onClick.AddListener(gamaeManager.Home);

			// Comes last, once the game's own objects and the manager exist.
			GameUI.Add("hockey");
		}
	}
}
