// The engine stand-in's frame loop, which the host drives: object lifecycle (Awake/OnEnable at once, Start before
// the first Update, deferred Destroy), Update phases, Invoke, coroutines, physics contacts, scene loading,
// application messages. Not a Unity API: namespace UnityEngine.Internal is for the host and tests.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Internal {

	public static class Engine {

		public enum FramePhase { Idle, Start, FixedUpdate, Update, Coroutines, LateUpdate, EndOfFrame }

		public const float FrameStep = 1f / 60f;

		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		static readonly List<string> _sceneOrder = new List<string>();
		static readonly List<PendingLoad> _pendingLoads = new List<PendingLoad>();
		static int _loading;

		/// <summary> Exceptions thrown by project code inside messages, coroutines and invokes (Unity logs and goes on). </summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static FramePhase Phase { get; private set; }

		/// <summary> Called when a scene is asked for that no builder was registered for. </summary>
		public static event Action<string> SceneMissing;
		/// <summary> Called at the end of each frame, after destroys (the host feeds input from here). </summary>
		public static event Action FrameEnded;

		//---- objects

		internal static void Register( GameObject go ) { _objects.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects() {
			return _objects.Where(g => !g._destroyed && !g._isAsset).ToArray();
		}
		public static IReadOnlyList<GameObject> AllObjects { get { return SceneObjects().ToList(); } }

		/// <summary> Objects made inside a loading scope wake (Awake/OnEnable) only when the outermost scope ends,
		/// after their fields are set, as objects of a loaded scene or of an instantiated prefab do. </summary>
		public static IDisposable Loading() {
			_loading++;
			return new Scope(() => {
				if( --_loading == 0 ) {
					foreach( var go in SceneObjects() ) {
						if( go._transform._parent == null ) SyncHierarchy(go);
					}
				}
			});
		}
		public static bool IsLoading { get { return _loading > 0; } }

		/// <summary> Turns an object (and its children) into an asset: a prefab that never wakes or updates. </summary>
		public static void MakeAsset( GameObject go ) {
			foreach( var t in go.GetComponentsInChildren<Transform>(true) ) t._gameObject._isAsset = true;
		}

		sealed class Scope : IDisposable {
			Action _end;
			public Scope( Action end ) { _end = end; }
			public void Dispose() { _end?.Invoke(); _end = null; }
		}

		/// <summary> Brings the object's components in line with its active state: Awake, OnEnable, OnDisable. </summary>
		internal static void Sync( GameObject go ) {
			if( go._destroyed || go._isAsset || _loading > 0 ) return;
			bool active = go.activeInHierarchy;
			foreach( var c in go._components.ToArray() ) {
				if( c._destroyed || c._gameObject != go ) continue;
				if( active && !c._awoken ) {
					c._awoken = true;
					SendLifecycle(c, "Awake");
					if( c._destroyed || go._destroyed ) continue;
				}
				bool enable = go.activeInHierarchy && c._awoken && (!(c is Behaviour b) || b.enabled);
				if( enable && !c._enabledState ) {
					c._enabledState = true;
					c.OnEngineEnable();
					SendLifecycle(c, "OnEnable");
				} else if( !enable && c._enabledState ) {
					c._enabledState = false;
					c.OnEngineDisable();
					SendLifecycle(c, "OnDisable");
				}
			}
			if( !go.activeInHierarchy ) {
				foreach( var c in go._components.OfType<MonoBehaviour>().ToArray() ) c.StopAllCoroutines();
			}
		}

		internal static void SyncHierarchy( GameObject go ) {
			Sync(go);
			foreach( var child in go._transform._children.ToArray() ) SyncHierarchy(child._gameObject);
		}

		public static void SendLifecycle( Object target, string message ) {
			var result = Messages.Invoke(target, message, Messages.NoArgument);
			if( result is System.Collections.IEnumerator e && target is MonoBehaviour mb && !mb._destroyed && mb.gameObject.activeInHierarchy ) {
				mb.StartCoroutine(e);
			}
		}

		public static void ReportException( Exception e ) {
			while( e is System.Reflection.TargetInvocationException && e.InnerException != null ) e = e.InnerException;
			Errors.Add(e);
			Debug.LogException(e);
		}

		//---- destroy

		internal static void QueueDestroy( Object obj, float delay ) {
			if( obj is ScriptableObject || obj is AudioClip || obj is Texture || obj is Material ) { obj._destroyed = true; return; }
			_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow( Object obj ) {
			if( obj._destroyed ) return;
			if( obj is GameObject go ) {
				DestroyGameObject(go);
			} else if( obj is Component c ) {
				if( c is Transform ) { DestroyGameObject(c.gameObject); return; }
				DestroyComponent(c);
			} else {
				obj._destroyed = true;
			}
		}

		static void DestroyGameObject( GameObject go ) {
			if( go._destroyed ) return;
			foreach( var child in go._transform._children.ToArray() ) DestroyGameObject(child._gameObject);
			foreach( var c in go._components.ToArray() ) {
				if( !(c is Transform) ) DestroyComponent(c);
			}
			if( go._destroyed ) return;
			go._destroyed = true;
			go._transform._destroyed = true;
			if( go._transform._parent != null ) go._transform._parent._children.Remove(go._transform);
			_objects.Remove(go);
		}

		static void DestroyComponent( Component c ) {
			if( c._destroyed ) return;
			if( c._enabledState ) {
				c._enabledState = false;
				c.OnEngineDisable();
				SendLifecycle(c, "OnDisable");
			}
			if( c is MonoBehaviour mb ) {
				mb.StopAllCoroutines();
				CancelInvoke(mb, null);
			}
			if( c._awoken ) SendLifecycle(c, "OnDestroy");
			c._destroyed = true;
			c._gameObject._components.Remove(c);
		}

		//---- invoke and coroutines

		sealed class InvokeEntry {
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeat;
		}

		internal static void AddInvoke( MonoBehaviour target, string method, float delay, float repeat ) {
			_invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + delay, repeat = repeat });
		}
		internal static void CancelInvoke( MonoBehaviour target, string method ) {
			_invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
		}
		internal static bool IsInvoking( MonoBehaviour target, string method ) {
			return _invokes.Any(i => i.target == (object)target && (method == null || i.method == method));
		}
		internal static void AddCoroutine( Coroutine c ) { _coroutines.Add(c); }

		//---- the frame

		/// <summary> Runs one frame of FrameStep seconds (scaled by Time.timeScale). </summary>
		public static void Frame() {
			Time.Advance(FrameStep);

			Phase = FramePhase.Start;
			foreach( var mb in Behaviours() ) {
				if( !mb._started && mb._enabledState && !mb._destroyed && !DestroyDue(mb) ) {
					mb._started = true;
					SendLifecycle(mb, "Start");
				}
			}

			Phase = FramePhase.FixedUpdate;
			if( Time.deltaTime > 0 ) Call("FixedUpdate");
			Physics.Step(Time.deltaTime);

			Phase = FramePhase.Update;
			Call("Update");

			Phase = FramePhase.Coroutines;
			RunInvokes();
			RunCoroutines(false);

			Phase = FramePhase.LateUpdate;
			Call("LateUpdate");
			GUI.BeginPass();
			Call("OnGUI");
			GUI.EndPass();

			Phase = FramePhase.EndOfFrame;
			RunCoroutines(true);
			RunDestroys();
			RunPendingLoads();
			Input.EndFrame();
			Phase = FramePhase.Idle;
			FrameEnded?.Invoke();
		}

		/// <summary> Runs frames for the given game seconds (unscaled frame steps). </summary>
		public static void Run( float seconds ) {
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
			for( int i = 0; i < frames; i++ ) Frame();
		}

		/// <summary> True when a destroy of the behaviour or of its object (or a parent) is due: as in Unity, a behaviour
		/// destroyed before its Start (in its Awake, say) gets no Start and so no Update. </summary>
		static bool DestroyDue( MonoBehaviour mb ) {
			return _destroyQueue.Any(p => p.Value <= Time.time
				&& (ReferenceEquals(p.Key, mb) || p.Key is GameObject go && mb.transform.IsChildOf(go.transform)));
		}

		static IEnumerable<MonoBehaviour> Behaviours() {
			var list = new List<MonoBehaviour>();
			foreach( var go in _objects.ToArray() ) {
				if( go._destroyed || go._isAsset ) continue;
				foreach( var c in go._components ) {
					if( c is MonoBehaviour mb ) list.Add(mb);
				}
			}
			return list;
		}

		/// <summary> Sends a per-frame message to every started, enabled behaviour of an active object. </summary>
		static void Call( string message ) {
			foreach( var mb in Behaviours() ) {
				if( mb._started && mb._enabledState && !mb._destroyed && Messages.Has(mb.GetType(), message) ) {
					Messages.Invoke(mb, message, Messages.NoArgument);
				}
			}
		}

		static void RunInvokes() {
			foreach( var i in _invokes.ToArray() ) {
				if( !_invokes.Contains(i) || Time.time < i.time ) continue;
				if( i.target._destroyed ) { _invokes.Remove(i); continue; }
				if( i.repeat > 0 ) i.time += i.repeat; else _invokes.Remove(i);
				Messages.Invoke(i.target, i.method, Messages.NoArgument);
			}
		}

		static void RunCoroutines( bool endOfFrame ) {
			_coroutines.RemoveAll(c => c._done);
			foreach( var c in _coroutines.ToArray() ) {
				if( c.Ready(endOfFrame) ) c.Step();
			}
		}

		static void RunDestroys() {
			var due = _destroyQueue.Where(p => p.Value <= Time.time).ToList();
			foreach( var p in due ) _destroyQueue.Remove(p);
			foreach( var p in due ) DestroyNow(p.Key);
		}

		//---- application messages

		/// <summary> Sends a message to every component of every active object (OnApplicationFocus and the like). </summary>
		public static void Broadcast( string message, object argument ) {
			foreach( var go in SceneObjects() ) {
				if( !go.activeInHierarchy ) continue;
				foreach( var c in go._components.ToArray() ) {
					if( !c._destroyed && Messages.Has(c.GetType(), message) ) Messages.Invoke(c, message, argument);
				}
			}
		}

		//---- scenes

		sealed class PendingLoad {
			public string name;
			public bool additive;
			public AsyncOperation operation;
		}

		/// <summary> Registers the builder that makes a scene's objects (the scene file's part). </summary>
		public static void RegisterScene( string name, Action build ) {
			if( !_scenes.ContainsKey(name) ) _sceneOrder.Add(name);
			_scenes[name] = build;
		}
		public static bool HasScene( string name ) { return name != null && _scenes.ContainsKey(name); }
		public static int SceneIndex( string name ) { return _sceneOrder.IndexOf(name); }
		public static string SceneName( int index ) { return index >= 0 && index < _sceneOrder.Count ? _sceneOrder[index] : null; }

		public static string LoadedScene { get; private set; } = "";
		public static int LoadedSceneIndex { get { return SceneIndex(LoadedScene); } }

		/// <summary> Queues a scene load for the end of the frame, as Unity does. </summary>
		internal static AsyncOperation QueueLoad( string name, bool additive ) {
			var op = new AsyncOperation();
			_pendingLoads.Add(new PendingLoad { name = name, additive = additive, operation = op });
			return op;
		}

		static void RunPendingLoads() {
			while( _pendingLoads.Count > 0 ) {
				var p = _pendingLoads[0];
				_pendingLoads.RemoveAt(0);
				LoadNow(p.name, p.additive);
				p.operation._progress = 1;
				p.operation._done = true;
			}
		}

		/// <summary> Loads a scene now: the last scene's objects go (not those kept by DontDestroyOnLoad),
		/// the builder makes the new ones, they wake, and every object hears OnLevelWasLoaded. </summary>
		public static void LoadNow( string name, bool additive = false ) {
			if( !HasScene(name) ) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				SceneMissing?.Invoke(name);
				return;
			}
			if( !additive ) {
				foreach( var go in SceneObjects() ) {
					if( go._transform._parent == null && !go._dontDestroy ) DestroyNow(go);
				}
				_destroyQueue.RemoveAll(p => p.Key._destroyed);
				LoadedScene = name;
				Time.LevelLoaded();
			}
			using( Loading() ) {
				_scenes[name]();
			}
			int index = SceneIndex(name);
			Broadcast("OnLevelWasLoaded", index);
			SceneManagement.SceneManager.RaiseLoaded(name, additive);
		}

		//---- reset

		/// <summary> Ends every object and timer and starts a new session on the given data folder (tests). </summary>
		public static void Reset( string dataPath ) {
			// objects made while the last ones go (an OnDisable asking for a manager) go as well
			for( int pass = 0; pass < 3 && _objects.Any(g => !g._isAsset && !g._destroyed); pass++ ) {
				foreach( var go in _objects.ToArray() ) {
					if( !go._isAsset && go._transform._parent == null ) DestroyNow(go);
				}
			}
			_objects.Clear();
			_coroutines.Clear();
			_invokes.Clear();
			_destroyQueue.Clear();
			_pendingLoads.Clear();
			_loading = 0;
			Errors.Clear();
			LoadedScene = "";
			Time.Reset();
			Input.EndFrame();
			Input.Clear();
			Physics.Reset();
			Application.persistentDataPath = dataPath;
			PlayerPrefs.Reload();
		}
	}
}
