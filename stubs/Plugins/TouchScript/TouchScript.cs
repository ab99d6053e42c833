// Stand-in for TouchScript (the touch-gesture plug-in): the touch manager turns the engine's touch into touch
// events and hands each touch to the gestures of the object it landed on (a target the host names, else the
// colliders under the point); tap, flick and meta gestures move through their states as TouchScript's do.
using System;
using System.Collections.Generic;
using System.Linq;
using TouchScript.Gestures;
using UnityEngine;

namespace TouchScript {

	public interface ITouch {
		int Id { get; }
		Vector2 Position { get; }
		Vector2 PreviousPosition { get; }
		Transform Target { get; }
	}

	public class TouchEventArgs : EventArgs {
		public IList<ITouch> Touches { get; private set; }
		public TouchEventArgs( IList<ITouch> touches ) { Touches = touches; }
	}

	public interface ITouchManager {
		event EventHandler<TouchEventArgs> TouchesBegan;
		event EventHandler<TouchEventArgs> TouchesMoved;
		event EventHandler<TouchEventArgs> TouchesEnded;
		event EventHandler<TouchEventArgs> TouchesCancelled;
		int NumberOfTouches { get; }
		IList<ITouch> ActiveTouches { get; }
	}

	sealed class TouchPoint : ITouch {
		public int Id { get; set; }
		public Vector2 Position { get; set; }
		public Vector2 PreviousPosition { get; set; }
		public Transform Target { get; set; }
		public List<Gesture> Gestures = new List<Gesture>();
	}

	public sealed class TouchManager : MonoBehaviour, ITouchManager {
		static TouchManager _instance;
		static GameObject _nextTarget;

		/// <summary> The manager (made on first use, kept across scenes). </summary>
		public static ITouchManager Instance {
			get {
				if( _instance == null ) {
					var go = new GameObject("TouchManager");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<TouchManager>();
				}
				return _instance;
			}
		}

		/// <summary> The host names the object the next touch lands on (a tap or swipe on a named object). </summary>
		public static void SetNextTarget( GameObject target ) { _nextTarget = target; }

		public event EventHandler<TouchEventArgs> TouchesBegan;
		public event EventHandler<TouchEventArgs> TouchesMoved;
		public event EventHandler<TouchEventArgs> TouchesEnded;
		public event EventHandler<TouchEventArgs> TouchesCancelled;

		readonly List<TouchPoint> _touches = new List<TouchPoint>();
		public int NumberOfTouches { get { return _touches.Count; } }
		public IList<ITouch> ActiveTouches { get { return _touches.Cast<ITouch>().ToList(); } }

		void Update() {
			foreach( var t in Input.touches ) {
				var point = _touches.Find(p => p.Id == t.fingerId);
				switch( t.phase ) {
					case TouchPhase.Began:
						if( point != null ) break;
						point = new TouchPoint { Id = t.fingerId, Position = t.position, PreviousPosition = t.position };
						var target = _nextTarget != null && _nextTarget.activeInHierarchy ? _nextTarget
							: UnityEngine.Physics.ObjectsAt(t.position).FirstOrDefault();
						_nextTarget = null;
						point.Target = target != null ? target.transform : null;
						_touches.Add(point);
						if( target != null ) {
							// Every active gesture on the hit object and on each of its ancestors
							// receives the touch. TouchScript's gesture manager also asks gestures
							// and their delegates whether they may receive it and whether they may
							// be recognized together.
							for( var tr = target.transform; tr != null; tr = tr.parent ) {
								point.Gestures.AddRange(tr.GetComponents<Gesture>().Where(g => g.isActiveAndEnabled));
							}
						}
						TouchesBegan?.Invoke(this, new TouchEventArgs(new List<ITouch> { point }));
						foreach( var g in point.Gestures.ToArray() ) g.Began(point);
						break;
					case TouchPhase.Moved:
						if( point == null ) break;
						point.PreviousPosition = point.Position;
						point.Position = t.position;
						TouchesMoved?.Invoke(this, new TouchEventArgs(new List<ITouch> { point }));
						foreach( var g in point.Gestures.ToArray() ) if( g ) g.Moved(point);
						break;
					case TouchPhase.Ended:
					case TouchPhase.Canceled:
						if( point == null ) break;
						point.PreviousPosition = point.Position;
						point.Position = t.position;
						bool cancelled = t.phase == TouchPhase.Canceled;
						foreach( var g in point.Gestures.ToArray() ) if( g ) g.Ended(point, cancelled);
						_touches.Remove(point);
						var args = new TouchEventArgs(new List<ITouch> { point });
						if( cancelled ) TouchesCancelled?.Invoke(this, args); else TouchesEnded?.Invoke(this, args);
						break;
				}
			}
		}
	}
}

namespace TouchScript.Gestures {

	public class GestureStateChangeEventArgs : EventArgs {
		public Gesture.GestureState State { get; private set; }
		public Gesture.GestureState PreviousState { get; private set; }
		public GestureStateChangeEventArgs( Gesture.GestureState state, Gesture.GestureState previousState ) { State = state; PreviousState = previousState; }
	}

	public class MetaGestureEventArgs : EventArgs {
		public ITouch Touch { get; private set; }
		public MetaGestureEventArgs( ITouch touch ) { Touch = touch; }
	}

	public abstract class Gesture : MonoBehaviour {
		public enum GestureState { Possible, Began, Changed, Ended, Cancelled, Failed, Recognized = Ended }

		public event EventHandler<GestureStateChangeEventArgs> StateChanged;
		GestureState _state = GestureState.Possible;
		protected readonly List<ITouch> activeTouches = new List<ITouch>();

		public GestureState State {
			get { return _state; }
			protected set {
				var previous = _state;
				_state = value;
				StateChanged?.Invoke(this, new GestureStateChangeEventArgs(value, previous));
				OnStateChanged(value);
				if( value == GestureState.Ended || value == GestureState.Cancelled || value == GestureState.Failed ) _state = GestureState.Possible;
			}
		}
		public IList<ITouch> ActiveTouches { get { return activeTouches.ToList(); } }
		public int NumTouches { get { return activeTouches.Count; } }
		public Vector2 ScreenPosition { get { return activeTouches.Count > 0 ? activeTouches[0].Position : _lastPosition; } }
		public Vector2 PreviousScreenPosition { get { return activeTouches.Count > 0 ? activeTouches[0].PreviousPosition : _lastPosition; } }
		Vector2 _lastPosition;

		/// <summary> A gesture makes sure the touch manager is there to feed it, as TouchScript's do. </summary>
		void OnEnable() { _ = TouchManager.Instance; }

		protected virtual void OnStateChanged( GestureState state ) { }
		protected virtual void TouchBeganHandler( ITouch touch ) { }
		protected virtual void TouchMovedHandler( ITouch touch ) { }
		protected virtual void TouchEndedHandler( ITouch touch, bool cancelled ) { }

		internal void Began( ITouch touch ) { activeTouches.Add(touch); _lastPosition = touch.Position; TouchBeganHandler(touch); }
		internal void Moved( ITouch touch ) { _lastPosition = touch.Position; TouchMovedHandler(touch); }
		internal void Ended( ITouch touch, bool cancelled ) {
			_lastPosition = touch.Position;
			activeTouches.Remove(touch);
			TouchEndedHandler(touch, cancelled);
		}
	}

	/// <summary> Recognized when a touch ends within the time and distance limits of where it began. </summary>
	public class TapGesture : Gesture {
		public float TimeLimit = float.PositiveInfinity;
		public float DistanceLimit = float.PositiveInfinity;
		public event EventHandler<EventArgs> Tapped;
		float _began;
		Vector2 _start;
		protected override void TouchBeganHandler( ITouch touch ) { _began = Time.unscaledTime; _start = touch.Position; }
		protected override void TouchEndedHandler( ITouch touch, bool cancelled ) {
			if( NumTouches > 0 ) return;
			bool ok = !cancelled && Time.unscaledTime - _began <= TimeLimit && Vector2.Distance(touch.Position, _start) <= DistanceLimit * Screen.dpi / 2.54f;
			State = ok ? GestureState.Recognized : GestureState.Failed;
			if( ok ) Tapped?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary> Recognized when a touch moves at least MinDistance (in cm at 160 dpi) within FlickTime and ends. </summary>
	public class FlickGesture : Gesture {
		public enum GestureDirection { Any, Horizontal, Vertical }
		public float FlickTime = 0.5f;
		public float MinDistance = 1f;
		public GestureDirection Direction;
		public Vector2 ScreenFlickVector { get; private set; }
		public float ScreenFlickTime { get; private set; }
		public event EventHandler<EventArgs> Flicked;
		float _began;
		Vector2 _start;
		protected override void TouchBeganHandler( ITouch touch ) { _began = Time.unscaledTime; _start = touch.Position; }
		protected override void TouchEndedHandler( ITouch touch, bool cancelled ) {
			if( NumTouches > 0 ) return;
			var v = touch.Position - _start;
			if( Direction == GestureDirection.Horizontal ) v.y = 0;
			if( Direction == GestureDirection.Vertical ) v.x = 0;
			float pixels = MinDistance * Screen.dpi / 2.54f;
			// Here the whole touch, from start to release, is timed against FlickTime plus half a
			// second. TouchScript instead checks the movement made during the last FlickTime
			// seconds before release.
			bool ok = !cancelled && v.magnitude >= pixels && Time.unscaledTime - _began <= FlickTime + 0.5f;
			ScreenFlickVector = v;
			ScreenFlickTime = Time.unscaledTime - _began;
			State = ok ? GestureState.Recognized : GestureState.Failed;
			if( ok ) Flicked?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary> Passes on every touch event of its object. </summary>
	public class MetaGesture : Gesture {
		public event EventHandler<MetaGestureEventArgs> TouchBegan;
		public event EventHandler<MetaGestureEventArgs> TouchMoved;
		public event EventHandler<MetaGestureEventArgs> TouchEnded;
		public event EventHandler<MetaGestureEventArgs> TouchCancelled;
		protected override void TouchBeganHandler( ITouch touch ) {
			if( NumTouches == 1 ) State = GestureState.Began;
			TouchBegan?.Invoke(this, new MetaGestureEventArgs(touch));
		}
		/// <summary>
		/// No Changed state is set when touches move. TouchScript's MetaGesture moves to Changed
		/// once it has begun and its touches move.
		/// </summary>
		protected override void TouchMovedHandler( ITouch touch ) {
			TouchMoved?.Invoke(this, new MetaGestureEventArgs(touch));
		}
		protected override void TouchEndedHandler( ITouch touch, bool cancelled ) {
			if( cancelled ) TouchCancelled?.Invoke(this, new MetaGestureEventArgs(touch));
			else TouchEnded?.Invoke(this, new MetaGestureEventArgs(touch));
			if( NumTouches == 0 ) State = cancelled ? GestureState.Cancelled : GestureState.Ended;
		}
	}
}
