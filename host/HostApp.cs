// Unity's part in a run: registers the scenes and prefabs, runs frames, turns the typed commands into input
// (touches, NGUI and uGUI events, TouchScript gestures, keys, focus, pushes) and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Internal;

namespace Host {

	public static class HostApp {
		public const string FirstScene = "Boot";
		static bool _registered;
		static bool _quit;

		/// <summary> A new session on the data folder: no objects, game time 0, the data folder's PlayerPrefs. </summary>
		public static void Setup( string dataPath, int seed = 0 ) {
			Engine.Reset(dataPath);
			UnityEngine.Random.InitState(seed);
			Application.QuitRequested = false;
			_quit = false;
			if( !_registered ) {
				_registered = true;
				AppScenes.Register();
				GameUI.RegisterPrefabs();
				HockeyScene.Register();
				MusicScene.Register();
				DumplingsScene.Register();
				ValnoRioScenes.Register();
			}
		}

		/// <summary> Loads the scene and runs its first frame. </summary>
		public static void Start( string scene ) {
			Engine.LoadNow(scene);
			Frames(1);
		}

		public static bool Quitting { get { return _quit; } }

		/// <summary> Runs frames, stopping when the app asks to quit. </summary>
		public static void Frames( int count ) {
			for( int i = 0; i < count && !_quit; i++ ) {
				Engine.Frame();
				if( Application.QuitRequested ) Quit();
			}
		}

		public static void Wait( float seconds ) { Frames(Math.Max(1, (int)Math.Round(seconds / Engine.FrameStep))); }

		public static void Quit() {
			if( _quit ) return;
			_quit = true;
			Engine.Broadcast("OnApplicationQuit", Messages.NoArgument);
			PlayerPrefs.Save();
			Console.WriteLine("(the app quit)");
		}

		//---- commands

		/// <summary> Carries out one command line; false once the app has quit. </summary>
		public static bool Execute( string line ) {
			var parts = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if( parts.Length == 0 || parts[0].StartsWith("#") ) return !_quit;
			var rest = line.Trim().Substring(parts[0].Length).Trim();
			switch( parts[0] ) {
				case "wait":
					Wait(Number(parts, 1));
					break;
				case "tap":
					if( parts.Length == 3 && IsNumber(parts[1]) && IsNumber(parts[2]) ) TapAt(new Vector2(Number(parts, 1), Number(parts, 2)));
					else Tap(rest);
					break;
				case "swipe":
					Swipe(string.Join(" ", parts.Skip(1).Take(parts.Length - 3)), new Vector2(Number(parts, parts.Length - 2), Number(parts, parts.Length - 1)));
					break;
				case "hold":
					Hold(new Vector2(Number(parts, 1), Number(parts, 2)));
					break;
				case "release":
					Release();
					break;
				case "key":
					Key((KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true));
					break;
				case "focus":
					Focus(bool.Parse(parts[1]));
					break;
				case "push":
					if( !OneSignal.Receive(rest) ) Console.WriteLine("(no push service is running)");
					Frames(1);
					break;
				case "screen":
					Console.Write(Screen());
					break;
				case "quit":
					Quit();
					break;
				default:
					Console.WriteLine("(unknown command: " + parts[0] + ")");
					break;
			}
			return !_quit;
		}

		static bool IsNumber( string s ) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _); }
		static float Number( string[] parts, int i ) { return float.Parse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture); }

		//---- input

		static string TextOf( GameObject go ) {
			var label = go.GetComponent<UILabel>();
			if( label != null ) return label.text;
			var text = go.GetComponent<UnityEngine.UI.Text>();
			if( text != null ) return text.text;
			var mesh = go.GetComponent<TextMesh>();
			return mesh != null ? mesh.text : null;
		}

		static bool Touchable( GameObject go ) {
			var c = go.GetComponent<Collider>();
			if( c != null && c.enabled ) return true;
			var c2 = go.GetComponent<Collider2D>();
			if( c2 != null && c2.enabled ) return true;
			return Tappable(go);
		}

		/// <summary> An object that answers a tap: NGUI messages, uGUI pointer handlers, TouchScript gestures. </summary>
		static bool Tappable( GameObject go ) {
			if( go.GetComponent<UIEventListener>() != null || go.GetComponent<IEventSystemHandler>() != null ) return true;
			if( go.GetComponent<TouchScript.Gestures.Gesture>() != null ) return true;
			return go.GetComponents<Component>().Any(c => Messages.Has(c.GetType(), "OnClick") || Messages.Has(c.GetType(), "OnPress"));
		}

		/// <summary> The active object with this name, or the one showing this text (then the touchable object that
		/// holds it); the newest one when several match, as it is drawn on top. </summary>
		public static GameObject Find( string name ) {
			var active = Engine.AllObjects.Where(g => g.activeInHierarchy).ToList();
			var byName = active.Where(g => g.name == name).ToList();
			var match = byName.LastOrDefault(Touchable) ?? byName.LastOrDefault();
			if( match != null ) return match;
			foreach( var g in active.Where(g => TextOf(g) == name).Reverse() ) {
				for( var t = g.transform; t != null; t = t.parent ) if( Touchable(t.gameObject) ) return t.gameObject;
				match = match ?? g;
			}
			return match;
		}

		/// <summary> Where the object is on screen: through its canvas's camera, else the main camera. </summary>
		static Vector2 ScreenPointOf( GameObject go ) {
			var canvas = go.GetComponentInParent<Canvas>();
			var cam = canvas != null && canvas.worldCamera != null ? canvas.worldCamera : Camera.main;
			return cam == null ? new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f) : (Vector2)cam.WorldToScreenPoint(go.transform.position);
		}

		public static void Tap( string name ) {
			var target = Find(name);
			if( target == null ) {
				if( GUI.Press(name) ) { Frames(1); return; }
				Console.WriteLine("(nothing to tap: " + name + ")");
				return;
			}
			Touch(target, ScreenPointOf(target));
		}

		public static void TapAt( Vector2 point ) {
			Touch(UnityEngine.Physics.ObjectsAt(point).FirstOrDefault(), point);
		}

		/// <summary> A touch down and up again: a frame for each, with the events of each input module. </summary>
		static void Touch( GameObject target, Vector2 point ) {
			Press(target, point);
			Frames(1);
			Up(target, point, true);
			Frames(1);
		}

		static void Press( GameObject target, Vector2 point ) {
			TouchScript.TouchManager.SetNextTarget(target);
			InputFeed.Press(point);
			if( target != null ) {
				UICamera.Press(target, point);
				EventSystem.Press(target, point);
			}
		}

		static void Up( GameObject target, Vector2 point, bool click ) {
			InputFeed.Release();
			if( target != null ) {
				UICamera.Release(target, click);
				EventSystem.Release(target, point, click);
			}
			TouchScript.TouchManager.SetNextTarget(null);
		}

		public static void Swipe( string name, Vector2 delta ) {
			var target = Find(name);
			if( target == null ) { Console.WriteLine("(nothing to swipe: " + name + ")"); return; }
			var start = ScreenPointOf(target);
			Press(target, start);
			Frames(1);
			const int steps = 5;
			var point = start;
			for( int i = 0; i < steps; i++ ) {
				point += delta / steps;
				InputFeed.Move(point);
				UICamera.Drag(target, delta / steps);
				EventSystem.Drag(target, point - delta / steps, delta / steps, i == 0);
				Frames(1);
			}
			EventSystem.EndDrag(target, point);
			Up(target, point, false);
			Frames(1);
		}

		static GameObject _held;
		static Vector2 _heldAt;

		public static void Hold( Vector2 point ) {
			_held = UnityEngine.Physics.ObjectsAt(point).FirstOrDefault();
			_heldAt = point;
			Press(_held, point);
			Frames(1);
		}

		public static void Release() {
			if( !InputFeed.Pressed ) return;
			Up(_held, _heldAt, true);
			_held = null;
			Frames(1);
		}

		public static void Key( KeyCode key ) {
			InputFeed.KeyDown(key);
			Frames(1);
			InputFeed.KeyUp(key);
			Frames(1);
		}

		/// <summary> The app goes to the background (false) or comes back (true), as on an Android device. </summary>
		public static void Focus( bool focused ) {
			if( focused ) {
				Engine.Broadcast("OnApplicationPause", false);
				Engine.Broadcast("OnApplicationFocus", true);
			} else {
				Engine.Broadcast("OnApplicationFocus", false);
				Engine.Broadcast("OnApplicationPause", true);
			}
			if( Application.QuitRequested ) Quit();
		}

		//---- the renderer's stand-in

		/// <summary> The active objects that show something: texts, what can be touched, sounds playing, animations. </summary>
		public static string Screen() {
			var sb = new StringBuilder();
			sb.AppendLine("-- screen: " + Application.loadedLevelName + " (t=" + Time.time.ToString("F1", CultureInfo.InvariantCulture) + "s) --");
			foreach( var root in Engine.AllObjects.Where(g => g.transform.parent == null) ) Describe(root, 0, sb);
			foreach( var label in GUI.Labels ) sb.AppendLine("[" + label + "] (GUI button)");
			sb.AppendLine("--");
			return sb.ToString();
		}

		static void Describe( GameObject go, int depth, StringBuilder sb ) {
			if( !go.activeInHierarchy ) return;
			var parts = new List<string>();
			var text = TextOf(go);
			if( !string.IsNullOrEmpty(text) ) parts.Add("\"" + text.Replace("\n", " ") + "\"");
			if( Tappable(go) ) parts.Add("[tap]");
			var sprite = go.GetComponent<UISprite>();
			if( sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName) ) parts.Add("(" + sprite.spriteName + ")");
			var image = go.GetComponent<UnityEngine.UI.Image>();
			if( image != null && image.enabled && image.sprite != null ) parts.Add("(" + image.sprite.name + ")");
			var spriteRenderer = go.GetComponent<SpriteRenderer>();
			if( spriteRenderer != null && spriteRenderer.enabled && spriteRenderer.sprite != null ) parts.Add("(" + spriteRenderer.sprite.name + ")");
			foreach( var audio in go.GetComponents<AudioSource>() ) if( audio.isPlaying ) parts.Add("sound " + audio.clip.name);
			var spine = go.GetComponent<SkeletonAnimation>();
			if( spine != null && spine.AnimationName != null ) parts.Add("animation " + spine.AnimationName);
			if( parts.Count > 0 ) {
				sb.AppendLine(new string(' ', depth * 2) + go.name + ": " + string.Join(" ", parts));
				depth++;
			}
			foreach( Transform child in go.transform ) Describe(child.gameObject, depth, sb);
		}
	}
}
