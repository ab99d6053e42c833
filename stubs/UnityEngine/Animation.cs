// Stand-in for Unity's Animator and legacy Animation. The Animator keeps its parameters and plays the states of
// its controller's data (a RuntimeAnimatorController asset in src/Resources): state names, tags, lengths, an
// optional local move, and transitions on triggers, bools and exit time, each with an optional name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum AnimatorConditionMode { If, IfNot, Greater, Less, Equals, NotEqual }

	[Serializable]
	public class AnimatorCondition {
		public string parameter = "";
		public AnimatorConditionMode mode;
		public float threshold;
	}

	[Serializable]
	public class AnimatorTransitionData {
		public string name = "";
		public string to = "";
		public bool hasExitTime;
		public float exitTime = 1;
		public float duration;
		public AnimatorCondition[] conditions = new AnimatorCondition[0];
	}

	[Serializable]
	public class AnimatorStateData {
		public string name = "";
		public string tag = "";
		public float length = 1;
		public bool loop;
		/// <summary> When set, the state moves its object's local position from moveFrom to moveTo over its length. </summary>
		public bool move;
		public Vector3 moveFrom, moveTo;
		public AnimatorTransitionData[] transitions = new AnimatorTransitionData[0];
	}

	/// <summary> A controller's data: its states (the first is the default) and transitions from any state. </summary>
	public class RuntimeAnimatorController : Object {
		public AnimatorStateData[] states = new AnimatorStateData[0];
		public AnimatorTransitionData[] anyStateTransitions = new AnimatorTransitionData[0];
		public AnimatorStateData Find( string name ) { return states.FirstOrDefault(s => s.name == name); }
	}

	public struct AnimatorStateInfo {
		internal AnimatorStateData _state;
		internal float _time;
		public bool IsName( string name ) { return _state != null && (_state.name == name || name.EndsWith("." + _state.name)); }
		public bool IsTag( string tag ) { return _state != null && _state.tag == tag; }
		public float length { get { return _state?.length ?? 0; } }
		public float normalizedTime { get { return _state == null || _state.length <= 0 ? 0 : _time / _state.length; } }
		public bool loop { get { return _state?.loop ?? false; } }
		public int shortNameHash { get { return Animator.StringToHash(_state?.name ?? ""); } }
		public int fullPathHash { get { return Animator.StringToHash("Base Layer." + (_state?.name ?? "")); } }
		public int nameHash { get { return fullPathHash; } }
		public int tagHash { get { return Animator.StringToHash(_state?.tag ?? ""); } }
	}

	public struct AnimatorTransitionInfo {
		internal AnimatorTransitionData _transition;
		internal float _time;
		public bool IsUserName( string name ) { return _transition != null && _transition.name == name; }
		public bool IsName( string name ) { return _transition != null && _transition.name == name; }
		public float normalizedTime { get { return _transition == null || _transition.duration <= 0 ? 0 : _time / _transition.duration; } }
		public int userNameHash { get { return Animator.StringToHash(_transition?.name ?? ""); } }
	}

	public class Animator : Behaviour {
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1;
		public bool applyRootMotion;

		readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
		readonly HashSet<string> _triggers = new HashSet<string>();
		static readonly Dictionary<int, string> _hashes = new Dictionary<int, string>();

		AnimatorStateData _state;
		float _stateTime;
		AnimatorTransitionData _transition;
		AnimatorStateData _transitionTarget;
		float _transitionTime;
		AnimatorUpdater _updater;

		/// <summary>
		/// Hashes here differ from the values Unity's StringToHash gives. Each hashed name is
		/// remembered in _hashes, so the int overloads below can turn an id back into a name. An id
		/// never made here falls back to its digits.
		/// </summary>
		public static int StringToHash( string name ) {
			int h = 17;
			foreach( var ch in name ) h = unchecked(h * 31 + ch);
			_hashes[h] = name;
			return h;
		}
		static string Name( int hash ) { return _hashes.TryGetValue(hash, out var n) ? n : hash.ToString(); }

		/// <summary>
		/// Setting a trigger, bool or float runs Evaluate at once, so a transition can start before
		/// the call returns; Unity applies parameter changes in its next animator update.
		/// </summary>
		public void SetTrigger( string name ) { _triggers.Add(name); Evaluate(); }
		public void SetTrigger( int id ) { SetTrigger(Name(id)); }
		public void ResetTrigger( string name ) { _triggers.Remove(name); }
		public void ResetTrigger( int id ) { ResetTrigger(Name(id)); }
		public void SetBool( string name, bool value ) { _bools[name] = value; Evaluate(); }
		public void SetBool( int id, bool value ) { SetBool(Name(id), value); }
		public bool GetBool( string name ) { return _bools.TryGetValue(name, out var v) && v; }
		public bool GetBool( int id ) { return GetBool(Name(id)); }
		public void SetFloat( string name, float value ) { _floats[name] = value; Evaluate(); }
		public void SetFloat( int id, float value ) { SetFloat(Name(id), value); }
		public float GetFloat( string name ) { return _floats.TryGetValue(name, out var v) ? v : 0; }
		/// <summary>
		/// Integers share the float table here, while Unity keeps them as a separate parameter
		/// type.
		/// </summary>
		public void SetInteger( string name, int value ) { SetFloat(name, value); }
		public void SetInteger( int id, int value ) { SetFloat(id, value); }
		public int GetInteger( string name ) { return (int)GetFloat(name); }
		public bool IsTrigger( string name ) { return _triggers.Contains(name); }

		public void Play( string stateName ) { Play(stateName, -1, 0); }
		public void Play( string stateName, int layer ) { Play(stateName, layer, 0); }
		/// <summary>
		/// The layer is ignored, and only the text after the last dot is looked up.
		/// </summary>
		public void Play( string stateName, int layer, float normalizedTime ) {
			var s = runtimeAnimatorController?.Find(stateName.Split('.').Last());
			if( s == null ) { Debug.LogWarning("Animator.Play: state '" + stateName + "' not found on " + name); return; }
			Enter(s, normalizedTime * s.length);
		}
		public void Play( int stateNameHash, int layer = -1, float normalizedTime = 0 ) { Play(Name(stateNameHash), layer, normalizedTime); }
		/// <summary>
		/// Switches at once without a blend; Unity fades over the given duration.
		/// </summary>
		public void CrossFade( string stateName, float duration ) { Play(stateName); }
		public void Rebind() { _state = null; EnsureState(); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo( int layer ) {
			EnsureState();
			return new AnimatorStateInfo { _state = _state, _time = _stateTime };
		}
		public AnimatorStateInfo GetNextAnimatorStateInfo( int layer ) {
			return new AnimatorStateInfo { _state = _transitionTarget, _time = _transitionTime };
		}
		public bool IsInTransition( int layer ) { return _transition != null; }
		public AnimatorTransitionInfo GetAnimatorTransitionInfo( int layer ) {
			return new AnimatorTransitionInfo { _transition = _transition, _time = _transitionTime };
		}

		void EnsureState() {
			if( _state == null && runtimeAnimatorController != null && runtimeAnimatorController.states.Length > 0 ) {
				Enter(runtimeAnimatorController.states[0], 0);
			}
		}

		void Enter( AnimatorStateData s, float time ) {
			_state = s;
			_stateTime = time;
			_transition = null;
			_transitionTarget = null;
			ApplyMove();
		}

		void ApplyMove() {
			if( _state != null && _state.move ) {
				var t = _state.length > 0 ? Mathf.Clamp01(_stateTime / _state.length) : 1;
				transform.localPosition = Vector3.Lerp(_state.moveFrom, _state.moveTo, t);
			}
		}

		bool ConditionsMet( AnimatorTransitionData tr, bool exitReached ) {
			if( tr.hasExitTime && !exitReached ) return false;
			if( !tr.hasExitTime && tr.conditions.Length == 0 ) return false;
			foreach( var c in tr.conditions ) {
				bool ok;
				switch( c.mode ) {
					case AnimatorConditionMode.If: ok = _triggers.Contains(c.parameter) || GetBool(c.parameter); break;
					case AnimatorConditionMode.IfNot: ok = !GetBool(c.parameter); break;
					case AnimatorConditionMode.Greater: ok = GetFloat(c.parameter) > c.threshold; break;
					case AnimatorConditionMode.Less: ok = GetFloat(c.parameter) < c.threshold; break;
					case AnimatorConditionMode.Equals: ok = GetFloat(c.parameter) == c.threshold; break;
					default: ok = GetFloat(c.parameter) != c.threshold; break;
				}
				if( !ok ) return false;
			}
			return true;
		}

		/// <summary> Starts the first transition whose conditions hold; triggers it uses are consumed. </summary>
		void Evaluate() {
			EnsureState();
			if( _state == null || _transition != null ) return;
			bool exitReached = _state.length <= 0 || _stateTime / _state.length >= 1;
			foreach( var tr in runtimeAnimatorController.anyStateTransitions.Concat(_state.transitions) ) {
				bool exit = exitReached || tr.hasExitTime && _state.length > 0 && _stateTime / _state.length >= tr.exitTime;
				if( !ConditionsMet(tr, exit) ) continue;
				var target = runtimeAnimatorController.Find(tr.to);
				if( target == null || target == _state && tr.conditions.Length == 0 ) continue;
				foreach( var c in tr.conditions ) _triggers.Remove(c.parameter);
				if( tr.duration > 0 ) {
					_transition = tr;
					_transitionTarget = target;
					_transitionTime = 0;
				} else {
					Enter(target, 0);
				}
				return;
			}
		}

		internal void Tick( float dt ) {
			EnsureState();
			if( _state == null ) return;
			dt *= speed;
			if( dt == 0 ) return;
			_stateTime += dt;
			ApplyMove();
			if( _transition != null ) {
				_transitionTime += dt;
				if( _transitionTime >= _transition.duration ) Enter(_transitionTarget, _transitionTime);
			}
			Evaluate();
		}

		internal override void OnEngineEnable() {
			if( _updater == null ) _updater = AnimatorUpdater.Instance;
			_updater.Add(this);
		}
		internal override void OnEngineDisable() { _updater?.Remove(this); }
	}

	/// <summary> Ticks the enabled animators once a frame after the behaviours' Update. </summary>
	internal sealed class AnimatorUpdater : MonoBehaviour {
		static AnimatorUpdater _instance;
		readonly List<Animator> _animators = new List<Animator>();
		internal static AnimatorUpdater Instance {
			get {
				if( _instance == null ) {
					var go = new GameObject("#Animators");
					go.hideFlags = HideFlags.HideInHierarchy;
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<AnimatorUpdater>();
				}
				return _instance;
			}
		}
		internal void Add( Animator a ) { if( !_animators.Contains(a) ) _animators.Add(a); }
		internal void Remove( Animator a ) { _animators.Remove(a); }
		/// <summary>
		/// Animators tick inside this LateUpdate, so other LateUpdate code may run before or after
		/// the tick; Unity updates animators after Update and before any LateUpdate.
		/// </summary>
		void LateUpdate() {
			foreach( var a in _animators.ToArray() ) {
				if( a != null && a.isActiveAndEnabled ) a.Tick(Time.deltaTime);
			}
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object {
		public float length = 1;
		public WrapMode wrapMode;
	}

	public class AnimationState {
		public string name;
		public float speed = 1;
		public float time;
		public float length = 1;
		public bool enabled;
		public WrapMode wrapMode;
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
	}

	/// <summary> Legacy Animation: plays its clip (or a named one) over the clip's length in game time. </summary>
	public class Animation : Behaviour {
		public AnimationClip clip;
		public AnimationClip[] clips = new AnimationClip[0];
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		string _playing;
		float _start;

		AnimationClip Find( string n ) { return n == null ? clip : clips.FirstOrDefault(c => c != null && c.name == n) ?? (clip != null && clip.name == n ? clip : null); }
		public bool Play() { return Play(clip?.name ?? ""); }
		public bool Play( string animation ) { _playing = animation; _start = Time.time; return true; }
		public void Stop() { _playing = null; }
		public void Rewind() { _start = Time.time; }
		/// <summary>
		/// Rewinds whatever plays and ignores the name.
		/// </summary>
		public void Rewind( string name ) { Rewind(); }
		public bool isPlaying {
			get {
				if( _playing == null ) return false;
				var c = Find(_playing) ?? clip;
				var length = c?.length ?? 1;
				return (c?.wrapMode ?? wrapMode) == WrapMode.Loop || Time.time - _start < length;
			}
		}
		public bool IsPlaying( string name ) { return _playing == name && isPlaying; }
		public AnimationState this[string name] {
			// Each read builds a new AnimationState, so setting its speed or time changes nothing;
			// Unity returns the live state.
			get { var c = Find(name); return new AnimationState { name = name, length = c?.length ?? 1, time = _playing == name ? Time.time - _start : 0 }; }
		}
	}
}
