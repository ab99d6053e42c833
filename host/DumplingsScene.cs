// The dumplings scenes on one canvas in pixels: holes the dumplings rise from, the pan they fly into, the
// mascot, the tutorial and the round's interface. "DumplingsChallenge" plays the challenge mode: masks with
// objects behind them, the cells the wanted object goes to, the fine notice and the places of the clocks.
using Games.ZenvotoDumplings.GameEngine;
using Games.ZenvotoDumplings.Managers.CollectableObjectsManager.Controllers;
using Games.ZenvotoDumplings.Managers.CollectableObjectsManager.Settings;
using Games.ZenvotoDumplings.Managers.DumplingsManager.Settings;
using Games.ZenvotoDumplings.Managers.GameManager.Settings;
using Games.ZenvotoDumplings.Managers.Settings;
using Games.ZenvotoDumplings.Managers.TimerManager.Settings;
using Games.ZenvotoDumplings.Managers.ZenvotoAnimationManager.Settings;
using Games.ZenvotoDumplings.Types;
using Games.ZenvotoDumplings.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Internal;
using static Host.Build;

namespace Host {

	/// <summary>
	/// Builds the dumpling, clock and object prefabs and the two scenes that play them.
	/// </summary>
	static class DumplingsScene {
		/// <summary>
		/// This is the number of collectable object prefabs and glow prefabs. Both loops and both
		/// arrays are sized by it.
		/// </summary>
		const int Objects = 4;

		public static void Register() {
			Prefab("Dumplings/Dumpling", go => Piece(go, "dumpling", 120, 90));
			Prefab("Dumplings/GoldenDumpling", go => Piece(go, "golden_dumpling", 120, 90));
			Prefab("Dumplings/Clock", go => Piece(go, "clock", 100, 100));
			for( int i = 1; i <= Objects; i++ ) {
				// Each lambda needs its own copy of the index. A C# for-loop variable is shared
				// across iterations, so a delegate run after the loop would see its final value of
				// 5.
				int n = i;
				Prefab("Dumplings/Object" + n, go => {
					Piece(go, "object" + n, 140, 140);
					go.Add<Animator>();
					Obj("MainModel", go).Add<RectTransform>().sizeDelta = new Vector2(140, 140);
				});
				Prefab("Dumplings/ObjectGlow" + n, go => go.Add<Image>().sprite = Asset<Sprite>("Dumplings/object" + n + "_glow"));
			}
			Engine.RegisterScene("Dumplings", () => Scene(GameMode.DumplingsGame));
			Engine.RegisterScene("DumplingsChallenge", () => Scene(GameMode.Challenge_1x1));
		}

		static void Piece( GameObject go, string sprite, float w, float h ) {
			go.Add<RectTransform>().sizeDelta = new Vector2(w, h);
			go.Add<Image>().sprite = Asset<Sprite>("Dumplings/" + sprite);
			go.Add<Button>();
		}

		static Transform PrefabOf( string path ) { return Asset<GameObject>(path).transform; }

		static Text UIText( GameObject parent, string name, string text, float x = 0, float y = 0 ) {
			var t = Obj(name, parent, x, y).Add<Text>();
			t.text = text;
			return t;
		}

		static GameSettings.LevelSettings Level( float time, int objects, float showFrom, float showTo, float delayFrom, float delayTo ) {
			return new GameSettings.LevelSettings { levelTime = time, objectsCount = objects, showTimeFrom = showFrom, showTimeTo = showTo,
				delayBetweenShowsFrom = delayFrom, delayBetweenShowsTo = delayTo };
		}

		static ZenvotoAnimationSettings.ZenvotoAnimationSettingsHolder Animation( ZenvotoAnimationType type, string name ) {
			return new ZenvotoAnimationSettings.ZenvotoAnimationSettingsHolder { zenvotoAnimationType = type, animationName = name };
		}

		static void Scene( GameMode mode ) {
			// A ScreenSpaceCamera canvas needs a worldCamera. Without one, Unity draws it like an
			// overlay canvas.
			var camera = Camera().GetComponent<Camera>();
			var canvas = Obj("Canvas");
			var c = canvas.Add<Canvas>();
			c.renderMode = RenderMode.ScreenSpaceCamera;
			c.worldCamera = camera;

			var engineObject = Obj("GameEngine");
			var gameSettings = engineObject.Add<GameSettings>();
			// There are three 20-second levels with 2, 3 and 4 objects, and the show times and
			// delays narrow as the levels go. The last count of 4 equals Objects.
			gameSettings.levelSettings = new[] { Level(20, 2, 1, 2, 2, 3), Level(20, 3, 1, 1.5f, 2, 3), Level(20, 4, 0.8f, 1.2f, 1.5f, 2.5f) };
			var dumplingsSettings = engineObject.Add<DumplingsSettings>();
			dumplingsSettings.dumplingPrefab = PrefabOf("Dumplings/Dumpling");
			dumplingsSettings.dumplingGoldenPrefab = PrefabOf("Dumplings/GoldenDumpling");
			engineObject.Add<TimerManagerSettings>().timerPrefab = PrefabOf("Dumplings/Clock");
			var objectsSettings = engineObject.Add<CollectableObjectsSettings>();
			objectsSettings.objectPrefabs = new Transform[Objects];
			objectsSettings.objectGlowPrefabs = new Transform[Objects];
			for( int i = 0; i < Objects; i++ ) {
				objectsSettings.objectPrefabs[i] = PrefabOf("Dumplings/Object" + (i + 1));
				objectsSettings.objectGlowPrefabs[i] = PrefabOf("Dumplings/ObjectGlow" + (i + 1));
			}
			var animationSettings = engineObject.Add<ZenvotoAnimationSettings>().Set("zenvotoAnimationSettings", new[] {
				Animation(ZenvotoAnimationType.ZenvotoIdle1, "zenvoto_stryke"), Animation(ZenvotoAnimationType.ZenvotoIdle2, "animation"),
				Animation(ZenvotoAnimationType.ZenvotoIdle3, "zenvoto_stryke"), Animation(ZenvotoAnimationType.ZenvotoIdle4, "zenvoto_idle"),
				Animation(ZenvotoAnimationType.ZenvotoFunny1, "zenvoto_lol"), Animation(ZenvotoAnimationType.ZenvotoFunny2, "zenvoto_lol"),
				Animation(ZenvotoAnimationType.ZenvotoFunny3, "zenvoto_lol"), Animation(ZenvotoAnimationType.ZenvotoFunny4, "zenvoto_lol"),
				Animation(ZenvotoAnimationType.ZenvotoSad1, "zenvoto_sad"), Animation(ZenvotoAnimationType.ZenvotoSad2, "zenvoto_sad"),
				Animation(ZenvotoAnimationType.ZenvotoSad3, "zenvoto_sad"), Animation(ZenvotoAnimationType.ZenvotoSad4, "zenvoto_sad") });

			var holes = Obj("PanelDumplings", canvas);
			for( int i = 0; i < 6; i++ ) {
				// The six holes form two rows of three at x = -400, 0 and 400, with y = 60 for the
				// first three and -160 for the rest. Each hole's end point is 100 above its start.
				var start = Obj("ShowPositionStart", holes, -400 + (i % 3) * 400, i < 3 ? 60 : -160);
				Obj("ShowPositionEnd", start, 0, 100);
			}
			var panelPan = Obj("PanelPan", canvas);
			var pan = Obj("Pan", panelPan, 0, -300);
			pan.Add<Image>().sprite = Asset<Sprite>("Dumplings/pan");
			panelPan.Add<PanelPan>().Set("pan", pan.transform);
			// This takes the PanelPan added above rather than adding a second one.
			var panels = new System.Collections.Generic.List<PanelBase> { holes.Add<PanelDumplings>(), panelPan.GetComponent<PanelPan>() };

			var zenvoto = Obj("Zenvoto", canvas, -550, 150).Add<SkeletonAnimation>();
			zenvoto.skeletonDataAsset = Asset<SkeletonDataAsset>("Spine/Zenvoto");

			if( mode == GameMode.Challenge_1x1 ) Challenge(canvas, panels);
			// This order puts the challenge panels between the pan and PanelDumplingsFull in the
			// list the engine receives.
			panels.Add(Obj("PanelDumplingsFull", canvas).Add<PanelDumplingsFull>());

			var ui = Obj("Interface", canvas);
			var pause = Obj("PanelPause", ui);
			UIText(pause, "PauseText", "Pause");
			var canvasInterface = ui.Add<CanvasInterface>()
				.Set("countdownText", UIText(ui, "Countdown", "", 0, 0))
				.Set("panelPause", pause)
				.Set("popupText", UIText(ui, "Popup", "", 0, 200));

			var tutorialCanvas = Obj("CanvasTutorial", canvas);
			var tutorial = Obj("PanelTutorial", tutorialCanvas);
			tutorial.Add<Image>();
			tutorial.Add<Button>();
			UIText(tutorial, "TutorialText", mode == GameMode.DumplingsGame
				? "Tap the dumplings to put them into the pan!" : "Tap a mask to look behind it and find the object of the cell!");
			panels.Add(tutorial.Add<PanelTutorial>());

			var engine = engineObject.Add<GameEngine>();
			engine.Set("gameMode", mode)
				.Set("settings", engineObject.GetComponents<SettingsBase>())
				.Set("canvases", new CanvasBase[] { canvasInterface, tutorialCanvas.Add<CanvasTutorial>() })
				.Set("panels", panels.ToArray())
				.Set("zenvotoSkeletonAnimation", zenvoto);
			engine.mainCanvasCamera = camera;
			engine.canvasInterface = canvasInterface;

			// The app's UI is added last so that it comes after the game's own parts. Outside the
			// app it adds nothing.
			GameUI.Add("dumplings");
		}

		/// <summary> Six masks in two rows over the places of the objects, the two cells on the right, the fine
		/// notice and three places for clocks. </summary>
		static void Challenge( GameObject canvas, System.Collections.Generic.List<PanelBase> panels ) {
			var objects = Obj("PanelCollectableObjects", canvas);
			var masks = Obj("PanelMasks", canvas);
			var containers = new PanelMasks.MaskContainer[6];
			for( int i = 0; i < 6; i++ ) {
				// Masks sit at x = -300, 0 and 300, in rows at y = 150 and -50, and each moves
				// along +y.
				var mask = Obj("Mask" + (i + 1), masks, -300 + (i % 3) * 300, i < 3 ? 150 : -50);
				mask.Add<Image>().sprite = Asset<Sprite>("Dumplings/mask");
				mask.Add<Button>();
				mask.Add<CanvasGroup>();
				var glow = Obj("Glow", mask);
				glow.Add<Image>();
				mask.Add<MaskController>();
				containers[i] = new PanelMasks.MaskContainer().Set("mask", mask).Set("moveDirrection", new Vector3(0, 1, 0));
			}
			var cells = Obj("PanelCollectableObjectsCells", canvas);
			var cell1 = Obj("Cell1", cells, 500, 250);
			var cell2 = Obj("Cell2", cells, 500, 80);
			var fine = Obj("PanelFine", canvas, 0, 300);
			fine.Add<Text>().text = "Not this one!";
			// The fine notice starts hidden.
			fine.SetActive(false);
			var clocks = Obj("PanelCollectibleTimer", canvas);
			var places = new Transform[3];
			// Clock places sit at x = -300, 0 and 300 along y = 300.
			for( int i = 0; i < 3; i++ ) places[i] = Obj("TimerPosition" + (i + 1), clocks, -300 + i * 300, 300).transform;

			panels.Add(objects.Add<PanelCollectableObjects>());
			panels.Add(masks.Add<PanelMasks>().Set("masks", containers));
			panels.Add(cells.Add<PanelCollectableObjectsCells>().Set("cell1", cell1.transform).Set("cell2", cell2.transform));
			panels.Add(fine.Add<PanelFine>());
			panels.Add(clocks.Add<PanelCollectibleTimer>().Set("timerPositions", places));
		}
	}
}
