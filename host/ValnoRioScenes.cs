// The mini-game scenes, in world units of about a pixel (the camera shows 768 units of height): each has its rules
// object with the tutorial, the score, time and best-score texts, the mascot's reactions and the app's in-game UI.
using System.Linq;
using CYTEBEX.ValnoRio;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.Internal;
using static Host.Build;

namespace Host {

	/// <summary>
	/// Builds the mini-game scenes and their menu in world units. Register adds each game's prefabs
	/// next to its scene, and each scene method calls Common first, which also adds the app's
	/// in-game UI, before adding its own objects.
	/// </summary>
	static class ValnoRioScenes {

		/// <summary>
		/// Clips load from "Sounds/ValnoRio/", so Sound("collect") loads "Sounds/ValnoRio/collect".
		/// </summary>
		static AudioClip Sound( string name ) { return Asset<AudioClip>("Sounds/ValnoRio/" + name); }

		/// <summary>
		/// Sprites load from "ValnoRio/" plus the given name; the object is placed at (x, y) under
		/// parent.
		/// </summary>
		static GameObject Sprite( string name, GameObject parent, string sprite, float x = 0, float y = 0 ) {
			var go = Obj(name, parent, x, y);
			go.Add<SpriteRenderer>().sprite = Asset<Sprite>("ValnoRio/" + sprite);
			return go;
		}

		/// <summary>
		/// Texts in these scenes are TextMesh components, which HostApp.TextOf reads, so
		/// HostApp.Find can locate them by the text they show.
		/// </summary>
		static TextMesh Text( string name, GameObject parent, string text, float x = 0, float y = 0 ) {
			var t = Obj(name, parent, x, y).Add<TextMesh>();
			t.text = text;
			return t;
		}

		/// <summary>
		/// Adds a 2D collider, unlike the 3D boxes of the hockey and music scenes; it is solid
		/// unless trigger is passed.
		/// </summary>
		static BoxCollider2D Box( GameObject go, float w, float h, bool trigger = false ) {
			var box = go.Add<BoxCollider2D>();
			box.size = new Vector2(w, h);
			box.isTrigger = trigger;
			return box;
		}

		/// <summary>
		/// Fetches a prefab by the same path given to Prefab in Register.
		/// </summary>
		static GameObject P( string path ) { return Asset<GameObject>(path); }

		public static void Register() {
			// Popup prefabs: a score text with an empty label and time texts "+5" and "-5", each
			// with mm_screenMessage.
			Prefab("ScoreValue", go => { Text("Text", go, ""); go.Add<mm_screenMessage>(); });
			Prefab("TimerValue+5", go => { Text("Text", go, "+5"); go.Add<mm_screenMessage>(); });
			Prefab("TimerValue-5", go => { Text("Text", go, "-5"); go.Add<mm_screenMessage>(); });
			// The one poof prefab used by every bee for both taps and deaths; it fades over 0.5.
			Prefab("ValnoRio/Poof", go => { go.Add<SpriteRenderer>().sprite = Asset<Sprite>("ValnoRio/poof"); go.Add<mm_tapPoof>().fadeTime = 0.5f; });

			// The arguments are sprite, effect, health and reward: Bee 1 and 10, BigBee 2 and 20,
			// GoldBee 1 and 50, TimeBee 1 and 5, BoomBee 1 and 0.
			Prefab("Bees/Bee", go => Bee(go, "bee", mm_beeTapper.beeEffects.score, 1, 10));
			Prefab("Bees/BigBee", go => Bee(go, "big_bee", mm_beeTapper.beeEffects.score, 2, 20));
			Prefab("Bees/Sparkles", go => { go.Add<SpriteRenderer>().sprite = Asset<Sprite>("ValnoRio/sparkles"); go.Add<mm_bee_follower>(); });
			// The gold bee also gets the Sparkles prefab, registered just above, as
			// additionalAsset.
			Prefab("Bees/GoldBee", go => Bee(go, "gold_bee", mm_beeTapper.beeEffects.gold, 1, 50).additionalAsset = P("Bees/Sparkles"));
			Prefab("Bees/TimeBee", go => Bee(go, "time_bee", mm_beeTapper.beeEffects.time, 1, 5));
			// The boom bee is the only one set AlwaysFunny.
			Prefab("Bees/BoomBee", go => Bee(go, "boom_bee", mm_beeTapper.beeEffects.tnt, 1, 0).AlwaysFunny = true);
			Engine.RegisterScene("Bees", Bees);

			// The ordinary and blue butterflies share the ordinary type and a reward of 10; they
			// differ only in sprite.
			Prefab("Butterflies/Butterfly", go => Butterfly(go, "butterfly", mm_butterfly.TButterfly.ordinary, 10));
			Prefab("Butterflies/BlueButterfly", go => Butterfly(go, "blue_butterfly", mm_butterfly.TButterfly.ordinary, 10));
			Prefab("Butterflies/GoldButterfly", go => Butterfly(go, "gold_butterfly", mm_butterfly.TButterfly.gold, 50));
			Prefab("Butterflies/TimeButterfly", go => Butterfly(go, "time_butterfly", mm_butterfly.TButterfly.time, 5));
			Engine.RegisterScene("Butterflies", Butterflies);

			Prefab("Airplane/Apple", Apple);
			// mm_AppleSkip gets amountToSkip 3, the same as the number of apples built below.
			// Apple i sits at (i * 110, (i - 1) * 60), giving (0, -60), (110, 0) and (220, 60).
			Prefab("Airplane/AppleSet", go => {
				go.Add<mm_AppleSkip>().Set("amountToSkip", 3);
				for( int i = 0; i < 3; i++ ) Apple(Obj("Apple", go, i * 110, (i - 1) * 60));
			});
			// Tagged "obstacle", with a kinematic Rigidbody2D that forces do not move.
			Prefab("Airplane/Obstacle", go => {
				go.tag = "obstacle";
				go.Add<Rigidbody2D>().isKinematic = true;
				var top = Sprite("Top", go, "cloud_top", 0, 260);
				var bottom = Sprite("Bottom", go, "tree", 0, -260);
				// The cloud top at y 260 and the tree at y -260 are each a 160 x 260 trigger that
				// starts inactive; both go to mm_AirplaneObstacle.
				foreach( var part in new[] { top, bottom } ) {
					Box(part, 160, 260, true);
					part.SetActive(false);
				}
				go.Add<mm_AirplaneObstacle>().obstacles = new[] { top, bottom };
			});
			Prefab("Airplane/Tile", go => {
				// Hills and town share the position (0, -300) and go into objects; the bird at y
				// 250 goes into backdropElements.
				var hills = Sprite("Hills", go, "hills", 0, -300);
				var town = Sprite("Town", go, "town", 0, -300);
				var bird = Sprite("Bird", go, "bird", 0, 250);
				go.Add<mm_scrollableTile>().Set("objects", new[] { hills, town }).Set("backdropElements", new[] { bird });
			});
			Engine.RegisterScene("Airplane", Airplane);

			// A falling body with gravityScale 10 and a 160 x 60 trigger, tap and meta gestures,
			// and a fallSpeed of 120.
			Prefab("Logs/Log", go => {
				var body = go.Add<Rigidbody2D>();
				body.gravityScale = 10;
				Box(go, 160, 60, true);
				go.Add<TapGesture>();
				go.Add<MetaGesture>();
				var log = go.Add<mm_Log>();
				log.fallSpeed = 120;
				// Four child sprites, each named after its sprite, so "rotten_log" is both a child
				// name and "ValnoRio/rotten_log"; logObjects keeps the order of the name array.
				log.logObjects = new[] { "log", "rotten_log", "time_log", "gold_log" }.Select(n => Sprite(n, go, n)).ToArray();
			});
			Engine.RegisterScene("Logs", Logs);

			// One prefab serves every river item. It starts with the laundry1 sprite child, and
			// five arrays give the sprites for each kind.
			Prefab("River/Object", go => {
				Sprite("sprite", go, "laundry1");
				Box(go, 100, 80, true);
				var item = go.Add<mm_riverObject>();
				item.laundry = new[] { Asset<Sprite>("ValnoRio/laundry1"), Asset<Sprite>("ValnoRio/laundry2") };
				item.honey = new[] { Asset<Sprite>("ValnoRio/honey_pot") };
				item.time = new[] { Asset<Sprite>("ValnoRio/river_clock") };
				item.obstacle = new[] { Asset<Sprite>("ValnoRio/snag") };
				item.speedBonus = new[] { Asset<Sprite>("ValnoRio/fish") };
			});
			// Waves at y -340 and reeds at y 330 make up the river's scrolling tile.
			Prefab("River/Tile", go => {
				var waves = Sprite("Waves", go, "waves", 0, -340);
				var reeds = Sprite("Reeds", go, "reeds", 0, 330);
				go.Add<mm_scrollableTile>().Set("objects", new[] { waves }).Set("backdropElements", new[] { reeds });
			});
			Engine.RegisterScene("River", River);

			// The squirrel's solid 120 x 120 box takes taps; the candy, the clock and the effect
			// holder all sit at x 40 beside the sprite.
			Prefab("PhotoHunt/Squirrel", go => {
				Box(go, 120, 120);
				go.Add<TapGesture>();
				go.Add<mm_photoHuntSquirrel>()
					.Set("sprite", Sprite("sprite", go, "squirrel1").GetComponent<SpriteRenderer>())
					.Set("sprites", new[] { Asset<Sprite>("ValnoRio/squirrel1"), Asset<Sprite>("ValnoRio/squirrel2") })
					.Set("candyObj", Sprite("Candy", go, "candy", 40, 0)).Set("clockObj", Sprite("Clock", go, "clock", 40, 0))
					.Set("effectHolder", Obj("Effects", go, 40, 0));
			});
			// Deer and fox differ only in sprite and starting x, -750 and 750; Animal puts both at
			// y -150.
			Prefab("PhotoHunt/Deer", go => Animal(go, "deer", -750));
			Prefab("PhotoHunt/Fox", go => Animal(go, "fox", 750));
			Engine.RegisterScene("PhotoHunt", PhotoHunt);

			// The menu scene is registered as "MiniGames"; each game's scene name is also its
			// button label there.
			Engine.RegisterScene("MiniGames", MiniGames);
		}

		/// <summary> What every mini-game scene has, around its rules of type T. </summary>
		static T Common<T>( string gameId, string tutorial ) where T : mm_basicGameRules {
			Camera(384).Add<mm_camera>();
			var rulesObject = Obj("GameRules");
			rulesObject.Add<AudioSource>().playOnAwake = false;
			var rules = rulesObject.Add<T>();
			// The best-score key is the game id plus ".bestScore", for example "bees.bestScore".
			rules.prefsScoreString = gameId + ".bestScore";
			// The tutorial text at y 150 starts inactive; the rules receive its GameObject, not
			// the TextMesh.
			rules.tutorialObject = Text("Tutorial", null, tutorial, 0, 150).gameObject;
			rules.tutorialObject.SetActive(false);
			// The background sprite is the game id plus "_background", for example
			// "river_background". It is pushed to z 100, and the scaler gets 1024 x 768 as its
			// initial size.
			var back = Sprite("Background", null, gameId + "_background");
			back.transform.localPosition = new Vector3(0, 0, 100);
			var scaler = back.Add<mm_backScaler>();
			scaler.initialWidth = 1024;
			scaler.initialHeight = 768;

			// Score at top left (-550, 330), timer at top right (550, 330), and best score centred
			// at (0, 330) with the prefix "Best: ".
			var score = Obj("Score", null, -550, 330);
			Text("ScoreText", score, "");
			score.Add<mm_Score>();
			var timer = Obj("Timer", null, 550, 330);
			Text("TimeText", timer, "");
			timer.Add<mm_GameTimer>();
			Text("BestScore", null, "", 0, 330).gameObject.Add<mm_BestScore>().prefix = "Best: ";

			// The mascot sits at bottom left (-520, -250); ZenvotoNewAnimator is pointed at the
			// skeleton on the same object.
			var zenvoto = Obj("Zenvoto", null, -520, -250);
			var skeleton = zenvoto.Add<SkeletonAnimation>();
			skeleton.skeletonDataAsset = Asset<SkeletonDataAsset>("Spine/Zenvoto");
			zenvoto.Add<AudioSource>().playOnAwake = false;
			zenvoto.Add<ZenvotoNewAnimator>().Set("animator", skeleton);
			Obj("IdleCounter").Add<IdleCounter>();

			// The app UI is added here, so the objects each caller adds after Common returns come
			// after it.
			GameUI.Add(gameId);
			return rules;
		}

		//---- bees

		static mm_beeTapper Bee( GameObject go, string sprite, mm_beeTapper.beeEffects effect, int health, int reward ) {
			// The sprite and its Animator go on a child, while the collider and TapGesture sit on
			// the root next to mm_beeTapper.
			var body = Sprite("sprite", go, sprite);
			body.Add<Animator>();
			Box(go, 110, 90);
			go.Add<TapGesture>();
			go.Add<SplineWalker>().mode = SplineWalkerMode.Once;
			var bee = go.Add<mm_beeTapper>();
			bee.beeEffect = effect;
			bee.health = health;
			bee.reward = reward;
			bee.tapSound = Sound("bee_tap");
			bee.birthSound = Sound("bee_birth");
			bee.deathSound = Sound("bee_death");
			// Tap and death both use the one Poof prefab, each in a single-element array.
			bee.tapPoof = new[] { P("ValnoRio/Poof") };
			bee.deathPoof = new[] { P("ValnoRio/Poof") };
			return bee;
		}

		/// <summary>
		/// Three bee paths of four points each; all end at (0, -190), 70 above the barrel at y
		/// -260.
		/// </summary>
		static readonly Vector3[][] BeeWays = {
			new[] { new Vector3(-900, 300), new Vector3(-400, 420), new Vector3(-250, 0), new Vector3(0, -190) },
			new[] { new Vector3(900, 300), new Vector3(400, 420), new Vector3(250, 0), new Vector3(0, -190) },
			new[] { new Vector3(-900, -100), new Vector3(-300, 380), new Vector3(300, 380), new Vector3(0, -190) },
		};

		static void Bees() {
			var rules = Common<mm_BeesGameRules>("bees", "Tap the bees before they reach the honey!");
			rules.gameObject.Add<mm_ran>().weights = new[] { 7, 3 };
			rules.Set("bees", new[] { P("Bees/Bee"), P("Bees/BigBee") })
				.Set("goldBee", P("Bees/GoldBee")).Set("timeBee", P("Bees/TimeBee")).Set("boomBee", P("Bees/BoomBee"));

			var splines = Obj("Splines");
			splines.Add<mm_Splines>();
			// One object per path under Splines, named Spline1 to Spline3, each BezierSpline
			// taking its points from BeeWays[i].
			for( int i = 0; i < BeeWays.Length; i++ ) Obj("Spline" + (i + 1), splines).Add<BezierSpline>().points = BeeWays[i];

			var barrel = Sprite("Barrel", null, "barrel", 0, -260);
			// The honey is a child 30 above the barrel; both renderers go to mm_barrel.
			var honey = Sprite("Honey", barrel, "honey", 0, 30);
			var barrelRules = barrel.Add<mm_barrel>();
			barrelRules.barrels = new[] { barrel.GetComponent<SpriteRenderer>() };
			barrelRules.honey = honey.GetComponent<SpriteRenderer>();

			var sounds = Obj("BeeSounds");
			var audio = sounds.Add<AudioSource>();
			audio.playOnAwake = false;
			var beeSounds = sounds.Add<BeeSounds>();
			beeSounds.Audio = audio;
			beeSounds.EatHoneySound = Sound("eat_honey");
			Obj("BeeCounter").Add<mm_Bee_counter>();
		}

		//---- butterflies

		static void Butterfly( GameObject go, string sprite, mm_butterfly.TButterfly type, int reward ) {
			go.Add<SpriteRenderer>().sprite = Asset<Sprite>("ValnoRio/" + sprite);
			go.Add<Animator>();
			var butterfly = go.Add<mm_butterfly>();
			butterfly.butType = type;
			butterfly.reward = reward;
		}

		static void Butterflies() {
			var rules = Common<mm_butterfliesGameRules>("butterflies", "Count the butterflies and tap the flower with their number!");
			rules.butterflies = new[] { P("Butterflies/Butterfly"), P("Butterflies/BlueButterfly") };
			rules.goldButt = P("Butterflies/GoldButterfly");
			rules.timeButt = P("Butterflies/TimeButterfly");
			// The squad starts at (1100, 100), driven by the "Animators/ButterfliesSquad"
			// controller, with mm_AnimatorPausable beside it.
			var squad = Obj("Butterflies", null, 1100, 100);
			squad.Add<Animator>().runtimeAnimatorController = Asset<RuntimeAnimatorController>("Animators/ButterfliesSquad");
			squad.Add<mm_AnimatorPausable>();

			// Three flowers at x -300, 0 and 300 on y -250, tagged "flowerText". Each has a number
			// TextMesh plus good and bad renderers that start disabled.
			for( int i = 0; i < 3; i++ ) {
				var go = Sprite("Flower" + (i + 1), null, "flower", -300 + i * 300, -250);
				go.tag = "flowerText";
				Box(go, 200, 200);
				go.Add<TapGesture>();
				var flower = go.Add<mm_flowers_flower>();
				flower.text = Text("Number", go, "", 0, 0);
				flower.goodFlower = Sprite("Good", go, "flower_good").GetComponent<SpriteRenderer>();
				flower.badFlower = Sprite("Bad", go, "flower_bad").GetComponent<SpriteRenderer>();
				flower.goodFlower.enabled = flower.badFlower.enabled = false;
				flower.goodFlower.gameObject.Add<FixSortOrderBehaviour>();
				flower.badFlower.gameObject.Add<FixSortOrderBehaviour>();
				flower.tapSound = Sound("flower_tap");
			}

			// Two AudioSources share one object: Audio is not looped and FlyAudio is; the six
			// clips are assigned by name.
			var sounds = Obj("ButterFlySounds");
			var butterFlySounds = sounds.Add<ButterFlySounds>();
			butterFlySounds.Audio = sounds.Add<AudioSource>();
			butterFlySounds.Audio.playOnAwake = false;
			butterFlySounds.FlyAudio = sounds.Add<AudioSource>();
			butterFlySounds.FlyAudio.playOnAwake = false;
			butterFlySounds.FlyAudio.loop = true;
			butterFlySounds.FastFly = Sound("fast_fly");
			butterFlySounds.SlowFly = Sound("slow_fly");
			butterFlySounds.CorrectSound = Sound("correct");
			butterFlySounds.BadSound = Sound("bad");
			butterFlySounds.BonusTime = Sound("bonus_time");
			butterFlySounds.BonusGold = Sound("bonus_gold");
		}

		//---- airplane

		static void Apple( GameObject go ) {
			// Tagged "collectable", with a 60 x 60 trigger and a SpriteRenderer that starts
			// without a sprite; the four sprites go to mm_Apple.
			go.tag = "collectable";
			go.Add<SpriteRenderer>();
			Box(go, 60, 60, true);
			var audio = go.Add<AudioSource>();
			audio.playOnAwake = false;
			var apple = go.Add<mm_Apple>();
			apple.Audio = audio;
			apple.good = Asset<Sprite>("ValnoRio/apple");
			apple.bomb = Asset<Sprite>("ValnoRio/bomb");
			apple.gold = Asset<Sprite>("ValnoRio/gold_apple");
			apple.time = Asset<Sprite>("ValnoRio/time_apple");
		}

		static void Airplane() {
			var rules = Common<mm_AirplaneGameRules>("airplane", "Hold to fly up, let go to glide down!");
			rules.Set("appleObject", P("Airplane/Apple")).Set("appleSets", new[] { P("Airplane/AppleSet") })
				.Set("obstacleObject", P("Airplane/Obstacle")).Set("minSpeed", 0.2f);

			// The penguin plane starts at (-400, 0) with altitude limits of 300 and -300, a
			// maximum throttle of 5 and a throttle acceleration of 10.
			var penguin = Sprite("Penguin", null, "penguin_plane", -400, 0);
			Box(penguin, 140, 90);
			penguin.Add<Animator>();
			penguin.Add<mm_Penguin>().Set("maxAltitude", 300f).Set("minAltitude", -300f).Set("maxThrottle", 5f).Set("throttleAccel", 10f);

			// The scrolling background sits at z 50 and takes its tiles from "Airplane/Tile".
			var layer = Obj("Background");
			layer.transform.localPosition = new Vector3(0, 0, 50);
			layer.Add<mm_scrollableLayer>().Set("tileObject", P("Airplane/Tile"));

			var sounds = Obj("AirPlaneSounds");
			var airPlaneSounds = sounds.Add<AirPlaneSounds>();
			airPlaneSounds.Audio = sounds.Add<AudioSource>();
			airPlaneSounds.Audio.playOnAwake = false;
			airPlaneSounds.Collision = Sound("collision");
			airPlaneSounds.Golden = Sound("golden");
			airPlaneSounds.TimeSound = Sound("time");
			airPlaneSounds.MoveGold = Sound("move_gold");
			airPlaneSounds.MoveTime = Sound("move_time");
		}

		//---- logs

		static void Logs() {
			var rules = Common<mm_LogsGameRules>("logs", "Swipe good logs right to the bear and rotten ones left into the fire!");
			// The fire sits at (-450, -150) and the bear at (450, -150); each has a counter text
			// 150 lower, at y -300.
			var fire = Sprite("Fire", null, "fire", -450, -150);
			var fireAnimator = fire.Add<Animator>();
			fireAnimator.runtimeAnimatorController = Asset<RuntimeAnimatorController>("Animators/Fire");
			fire.Add<mm_AnimatorPausable>();
			// The rules get both the fire object and its Animator.
			rules.Set("logs", new[] { P("Logs/Log") }).Set("fireSprite", fire);
			rules.fireAnimator = fireAnimator;
			Text("FireLogsCounter", null, "", -450, -300);
			Text("BearLogsCounter", null, "", 450, -300);

			var bear = Sprite("Bear", null, "logs_bear", 450, -150);
			var hands = new GameObject[6];
			// Six log sprites on the bear at y -40 + i * 20, that is -40, -20, 0, 20, 40 and 60.
			for( int i = 0; i < 6; i++ ) hands[i] = Sprite("HandLog" + (i + 1), bear, "log", 0, -40 + i * 20);
			bear.Add<mm_LogsBear>().handsLogs = hands;

			var sounds = Obj("LogGameSounds");
			var logSounds = sounds.Add<LogGameSounds>();
			logSounds.Audio = sounds.Add<AudioSource>();
			logSounds.Audio.playOnAwake = false;
			logSounds.TapOnWood = Sound("wood");
			logSounds.TapOnRottenWood = Sound("rotten_wood");
			logSounds.GoldenPen = Sound("golden_log");
			logSounds.BonusTime = Sound("bonus_time");
		}

		//---- river

		static void River() {
			var rules = Common<mm_riverGameRules>("river", "Swipe up and down to change lanes and catch the laundry!");
			rules.gameObject.Add<mm_ran>().weights = new[] { 10, 1, 1, 1, 1 };
			// Three lanes at y -250, -50 and 150, 200 apart; the bear is placed at y -50, on the
			// middle one.
			rules.lanes = new[] { -250f, -50f, 150f };
			rules.riverObject = P("River/Object");
			rules.switchLanes = new[] { Sound("switch_lane") };
			rules.CollectItemSound = Sound("collect");
			rules.BonusTime = Sound("bonus_time");
			rules.BonusGold = Sound("bonus_gold");
			rules.ObstacleSound = Sound("obstacle");
			rules.NormalToFast = Sound("normal_to_fast");

			var bear = Sprite("Bear", null, "river_bear", -400, -50);
			Box(bear, 120, 80);
			bear.Add<Animator>();
			bear.Add<mm_Bear>();
			Obj("AnimalCounter").Add<AnimalCounter>();
			// Up button at (560, 100) and down button at (560, -200); both start with the arrow
			// sprite and get normal and pressed sprites.
			foreach( var up in new[] { true, false } ) {
				var button = Sprite(up ? "UpButton" : "DownButton", null, "arrow", 560, up ? 100 : -200);
				Box(button, 100, 100);
				button.Add<TapGesture>();
				var riverButton = button.Add<mm_riverButton>();
				riverButton.up = up;
				riverButton.norm = Asset<Sprite>("ValnoRio/arrow");
				riverButton.press = Asset<Sprite>("ValnoRio/arrow_pressed");
			}
			// The water layer sits at z 20 and takes its tiles from "River/Tile".
			var layer = Obj("Water");
			layer.transform.localPosition = new Vector3(0, 0, 20);
			layer.Add<mm_scrollableLayer>().Set("tileObject", P("River/Tile"));
		}

		//---- photo hunt

		static void Animal( GameObject go, string sprite, float x ) {
			go.transform.localPosition = new Vector3(x, -150, 0);
			go.Add<SpriteRenderer>().sprite = Asset<Sprite>("ValnoRio/" + sprite);
			Box(go, 160, 120);
			go.Add<TapGesture>();
			go.Add<mm_photoAnimal>();
		}

		static void PhotoHunt() {
			var rules = Common<mm_PhotohuntGameRules>("photohunt", "Tap the animal to take its picture, and the squirrels for their presents!");
			rules.TimeSound = Sound("bonus_time");
			rules.GoldSound = Sound("bonus_gold");
			rules.Set("squirrel", P("PhotoHunt/Squirrel")).Set("animals", new[] { P("PhotoHunt/Deer"), P("PhotoHunt/Fox") });
			var spots = new[] { new Vector2(-350, 200), new Vector2(0, 250), new Vector2(350, 200), new Vector2(200, -50) };
			// One mm_squirrelSpot object per position, named SquirrelSpot1 to SquirrelSpot4.
			for( int i = 0; i < spots.Length; i++ ) Obj("SquirrelSpot" + (i + 1), null, spots[i].x, spots[i].y).Add<mm_squirrelSpot>();
			var finder = Obj("ViewFinder");
			Sprite("Frame", finder, "frame");
			// The frame child starts with the "frame" sprite; all three frame sprites go to
			// mm_viewFinder.
			finder.Add<mm_viewFinder>().Set("frame_norm", Asset<Sprite>("ValnoRio/frame"))
				.Set("frame_good", Asset<Sprite>("ValnoRio/frame_good")).Set("frame_bad", Asset<Sprite>("ValnoRio/frame_bad"));
			var bubble = Obj("ZenvotoBubble", null, -450, -100);
			// The bubble sits at (-450, -100), and its squirrel picture child is handed to
			// h_photoHuntZenvoto.
			bubble.Add<h_photoHuntZenvoto>().Set("picture", Sprite("SquirrelPicture", bubble, "squirrel_picture"));
		}

		//---- the mini-games' menu

		static void MiniGames() {
			// The menu uses the same camera setup as the games but skips Common, so it gets no
			// rules object and no app UI.
			Camera(384).Add<mm_camera>();
			Obj("QualityTuning").Add<JalbeBex.Tuning.ChangeQuality>();
			var games = new[] { "Bees", "Butterflies", "Airplane", "Logs", "River", "PhotoHunt" };
			for( int i = 0; i < games.Length; i++ ) {
				// Two rows of three: x = -400 + (i % 3) * 400, and y is 100 for the first three
				// and -150 for the rest, so "Logs" (i = 3) lands at (-400, -150).
				var button = Sprite(games[i] + "Button", null, "menu_button", -400 + (i % 3) * 400, i < 3 ? 100 : -150);
				Box(button, 300, 150);
				button.Add<TapGesture>();
				Text("Title", button, games[i]);
				Obj("Animation", button).Add<Animator>();
				// nextScene is the label itself, which matches the scene names registered in
				// Register.
				button.Add<mm_LoadGameButton>().nextScene = games[i];
			}
			// The start button sits at (0, -320), below both rows.
			var start = Sprite("StartButton", null, "start_button", 0, -320);
			Box(start, 200, 100);
			start.Add<TapGesture>();
			Obj("Animation", start).Add<Animator>();
			start.Add<mm_StartButton>().buttonType = mm_StartButton.eMenuButton.startGame;
		}
	}
}
