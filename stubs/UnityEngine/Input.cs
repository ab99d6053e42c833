// Stand-in for UnityEngine.Input, Touch and KeyCode: the state the host feeds for a frame (keys, mouse button and
// position, one touch), cleared of its "down"/"up" edges at the end of the frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Home = 278, End = 279, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get { return position; } }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>(), _held = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();
		static readonly bool[] _mouseDown = new bool[3], _mouse = new bool[3], _mouseUp = new bool[3];
		static readonly List<Touch> _touches = new List<Touch>();
		static Vector3 _mousePosition;

		public static bool multiTouchEnabled { get; set; } = true;
		public static bool GetKeyDown( KeyCode key ) { return _down.Contains(key); }
		public static bool GetKey( KeyCode key ) { return _held.Contains(key); }
		public static bool GetKeyUp( KeyCode key ) { return _up.Contains(key); }
		public static bool anyKeyDown { get { return _down.Count > 0 || _mouseDown.Any(b => b); } }
		public static bool GetMouseButtonDown( int button ) { return _mouseDown[button]; }
		public static bool GetMouseButton( int button ) { return _mouse[button]; }
		public static bool GetMouseButtonUp( int button ) { return _mouseUp[button]; }
		public static Vector3 mousePosition { get { return _mousePosition; } }
		public static int touchCount { get { return _touches.Count; } }
		public static Touch[] touches { get { return _touches.ToArray(); } }
		public static Touch GetTouch( int index ) { return _touches[index]; }
		/// <summary>
		/// Gives 0 for any name, unlike Unity, which returns the axis value and throws an
		/// ArgumentException for an axis that is not set up.
		/// </summary>
		public static float GetAxis( string axisName ) { return 0; }

		internal static void EndFrame() {
			foreach( var k in _up ) _held.Remove(k);
			_down.Clear();
			_up.Clear();
			for( int i = 0; i < 3; i++ ) {
				if( _mouseUp[i] ) _mouse[i] = false;
				_mouseDown[i] = _mouseUp[i] = false;
			}
			for( int i = _touches.Count - 1; i >= 0; i-- ) {
				var t = _touches[i];
				if( t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled ) { _touches.RemoveAt(i); continue; }
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				_touches[i] = t;
			}
		}
		internal static void Clear() {
			_held.Clear();
			for( int i = 0; i < 3; i++ ) _mouse[i] = false;
			_touches.Clear();
		}

		internal static void KeyDown( KeyCode key ) { _down.Add(key); _held.Add(key); }
		internal static void KeyUp( KeyCode key ) { _up.Add(key); }
		internal static void Press( Vector2 p ) {
			_mousePosition = p;
			_mouseDown[0] = _mouse[0] = true;
			_touches.Clear();
			_touches.Add(new Touch { fingerId = 0, position = p, phase = TouchPhase.Began, tapCount = 1, deltaTime = Time.unscaledDeltaTime });
		}
		internal static void Move( Vector2 p ) {
			var delta = (Vector2)p - (Vector2)_mousePosition;
			_mousePosition = p;
			if( _touches.Count > 0 ) {
				var t = _touches[0];
				t.position = p;
				t.deltaPosition = delta;
				t.phase = TouchPhase.Moved;
				_touches[0] = t;
			}
		}
		internal static void Release() {
			_mouseUp[0] = true;
			if( _touches.Count > 0 ) {
				var t = _touches[0];
				t.phase = TouchPhase.Ended;
				_touches[0] = t;
			}
		}
		internal static bool Pressed { get { return _mouse[0]; } }
	}
}

namespace UnityEngine.Internal {
	/// <summary> What the host feeds into Input for the next frame. </summary>
	public static class InputFeed {
		public static void KeyDown( KeyCode key ) { Input.KeyDown(key); }
		public static void KeyUp( KeyCode key ) { Input.KeyUp(key); }
		public static void Press( Vector2 screenPoint ) { Input.Press(screenPoint); }
		public static void Move( Vector2 screenPoint ) { Input.Move(screenPoint); }
		public static void Release() { Input.Release(); }
		public static bool Pressed { get { return Input.Pressed; } }
		public static Vector2 Position { get { return Input.mousePosition; } }
	}
}
