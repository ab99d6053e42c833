// Stand-in for UnityEngine.GameObject, Component and Behaviour: components found by class, base class or
// interface, active flags through the parent chain, messages by name, and Unity 4's component shortcuts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Internal;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _dontDestroy;
		internal bool _isAsset;
		internal Transform _transform;

		public string tag = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }
		public GameObject( string name ) {
			this.name = name;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			Engine.Register(this);
		}
		public GameObject( string name, params Type[] components ) : this(name) {
			foreach( var t in components ) AddComponent(t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy {
			get {
				if( _destroyed || _isAsset ) return false;
				for( var t = _transform; t != null; t = t._parent ) {
					if( !t._gameObject._activeSelf ) return false;
				}
				return true;
			}
		}
		[Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive( bool value ) {
			if( _activeSelf == value ) return;
			_activeSelf = value;
			Engine.SyncHierarchy(this);
		}

		public bool CompareTag( string t ) { return tag == t; }

		//---- components

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent( Type type ) {
			if( type == typeof(RectTransform) ) return _transform as RectTransform ?? ReplaceTransform<RectTransform>();
			var c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			Serializer.InitSerializedFields(c);
			_components.Add(c);
			foreach( RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true) ) {
				foreach( var rt in new[] { req.m_Type0, req.m_Type1 } ) {
					if( rt != null && GetComponent(rt) == null ) AddComponent(rt);
				}
			}
			Engine.Sync(this);
			return c;
		}

		internal T ReplaceTransform<T>() where T : Transform, new() {
			var old = _transform;
			var t = new T();
			t._gameObject = this;
			t.localPosition = old.localPosition;
			t.localRotation = old.localRotation;
			t.localScale = old.localScale;
			t._parent = old._parent;
			if( old._parent != null ) old._parent._children[old._parent._children.IndexOf(old)] = t;
			foreach( var c in old._children ) { c._parent = t; t._children.Add(c); }
			_components[0] = t;
			_transform = t;
			old._destroyed = true;
			return t;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent( Type type ) {
			foreach( var c in _components ) {
				if( !c._destroyed && type.IsInstanceOfType(c) ) return c;
			}
			return null;
		}
		public Component GetComponent( string type ) {
			return _components.FirstOrDefault(c => !c._destroyed && c.GetType().Name == type);
		}
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component[] GetComponents( Type type ) {
			return _components.Where(c => !c._destroyed && type.IsInstanceOfType(c)).ToArray();
		}
		public void GetComponents<T>( List<T> results ) { results.Clear(); results.AddRange(GetComponents<T>()); }

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T GetComponentInChildren<T>( bool includeInactive ) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren( Type type ) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren( Type type, bool includeInactive ) {
			return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren(typeof(T), false).Cast<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>( bool includeInactive ) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren( Type type ) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren( Type type, bool includeInactive ) {
			var result = new List<Component>();
			CollectInChildren(this, type, includeInactive, result);
			return result.ToArray();
		}
		static void CollectInChildren( GameObject go, Type type, bool includeInactive, List<Component> result ) {
			if( !includeInactive && !go.activeInHierarchy ) return;
			result.AddRange(go.GetComponents(type));
			foreach( var child in go._transform._children.ToArray() ) CollectInChildren(child._gameObject, type, includeInactive, result);
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent( Type type ) { return GetComponentsInParent(type, false).FirstOrDefault(); }
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent(typeof(T), false).Cast<T>().ToArray(); }
		public T[] GetComponentsInParent<T>( bool includeInactive ) { return GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInParent( Type type, bool includeInactive = false ) {
			var result = new List<Component>();
			for( var t = _transform; t != null; t = t._parent ) {
				if( includeInactive || t._gameObject.activeInHierarchy ) result.AddRange(t._gameObject.GetComponents(type));
			}
			return result.ToArray();
		}

		//---- messages

		public void SendMessage( string methodName ) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage( string methodName, object value ) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage( string methodName, SendMessageOptions options ) { SendMessage(methodName, null, options); }
		public void SendMessage( string methodName, object value, SendMessageOptions options ) {
			if( !activeInHierarchy ) return;
			bool received = false;
			foreach( var c in _components.ToArray() ) {
				if( !c._destroyed ) received |= Messages.Send(c, methodName, value);
			}
			if( !received && options == SendMessageOptions.RequireReceiver ) {
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			}
		}
		public void BroadcastMessage( string methodName ) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage( string methodName, object parameter ) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage( string methodName, SendMessageOptions options ) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage( string methodName, object parameter, SendMessageOptions options ) {
			if( !activeInHierarchy ) return;
			// The options argument is never read: this object and each descendant get
			// DontRequireReceiver, so nothing is logged when no component takes the message,
			// whereas Unity's BroadcastMessage with RequireReceiver, the default, logs an error.
			SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
			foreach( var child in _transform._children.ToArray() ) {
				child._gameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
			}
		}
		public void SendMessageUpwards( string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver ) {
			// The options argument is ignored here too: every object from this one up to the root
			// is sent DontRequireReceiver, so a message nobody receives logs nothing, unlike
			// Unity, where RequireReceiver logs an error.
			for( var t = _transform; t != null; t = t._parent ) t._gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		//---- find

		/// <summary> An active object by name, or by path "a/b/c" from a root. </summary>
		public static GameObject Find( string name ) {
			if( name.Contains('/') ) {
				var parts = name.TrimStart('/').Split('/');
				foreach( var root in Engine.SceneObjects().Where(g => g._transform._parent == null && g.activeInHierarchy && g.name == parts[0]) ) {
					var t = root._transform.Find(string.Join("/", parts.Skip(1)));
					if( parts.Length == 1 ) return root;
					if( t != null && t.gameObject.activeInHierarchy ) return t.gameObject;
				}
				return null;
			}
			return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
		public static GameObject FindWithTag( string tag ) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag( string tag ) {
			// A tag that is not defined gives null in this stub, and FindGameObjectsWithTag below
			// gives an empty array; Unity throws for an undefined tag in both.
			return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
		}
		public static GameObject[] FindGameObjectsWithTag( string tag ) {
			return Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}

		public static GameObject CreatePrimitive( PrimitiveType type ) {
			var go = new GameObject(type.ToString());
			// Every primitive except Sphere gets a BoxCollider, and none gets a MeshFilter. Unity
			// adds a MeshFilter with the primitive's mesh, a CapsuleCollider for Capsule and
			// Cylinder, and a MeshCollider for Plane and Quad.
			if( type == PrimitiveType.Sphere ) go.AddComponent<SphereCollider>(); else go.AddComponent<BoxCollider>();
			go.AddComponent<MeshRenderer>();
			return go;
		}
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public class Component : Object {
		internal GameObject _gameObject;
		internal bool _awoken;
		internal bool _enabledState;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject?._transform; } }
		public override string name {
			get { return _gameObject != null ? _gameObject.name : base.name; }
			set { if( _gameObject != null ) _gameObject.name = value; else base.name = value; }
		}
		public string tag {
			get { return _gameObject.tag; }
			set { _gameObject.tag = value; }
		}
		public bool CompareTag( string t ) { return _gameObject.tag == t; }

		/// <summary> Called by the engine when the component becomes enabled in an active object (built-in components). </summary>
		internal virtual void OnEngineEnable() { }
		internal virtual void OnEngineDisable() { }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent( Type type ) { return _gameObject.GetComponent(type); }
		public Component GetComponent( string type ) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public Component[] GetComponents( Type type ) { return _gameObject.GetComponents(type); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>( bool includeInactive ) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren( Type type ) { return _gameObject.GetComponentInChildren(type); }
		public Component GetComponentInChildren( Type type, bool includeInactive ) { return _gameObject.GetComponentInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>( bool includeInactive ) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren( Type type ) { return _gameObject.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren( Type type, bool includeInactive ) { return _gameObject.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
		public Component GetComponentInParent( Type type ) { return _gameObject.GetComponentInParent(type); }
		public T[] GetComponentsInParent<T>() { return _gameObject.GetComponentsInParent<T>(); }
		public T[] GetComponentsInParent<T>( bool includeInactive ) { return _gameObject.GetComponentsInParent<T>(includeInactive); }
		public Component[] GetComponentsInParent( Type type, bool includeInactive = false ) { return _gameObject.GetComponentsInParent(type, includeInactive); }

		public void SendMessage( string methodName ) { _gameObject.SendMessage(methodName); }
		public void SendMessage( string methodName, object value ) { _gameObject.SendMessage(methodName, value); }
		public void SendMessage( string methodName, SendMessageOptions options ) { _gameObject.SendMessage(methodName, options); }
		public void SendMessage( string methodName, object value, SendMessageOptions options ) { _gameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage( string methodName ) { _gameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage( string methodName, object parameter ) { _gameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage( string methodName, object parameter, SendMessageOptions options ) { _gameObject.BroadcastMessage(methodName, parameter, options); }
		public void SendMessageUpwards( string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver ) { _gameObject.SendMessageUpwards(methodName, value, options); }

		// Unity 4 shortcuts
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Behaviour : Component {
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if( _enabled == value ) return;
				_enabled = value;
				if( _gameObject != null ) Engine.Sync(_gameObject);
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy && !_destroyed; } }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0, m_Type1;
		public RequireComponent( Type requiredComponent ) { m_Type0 = requiredComponent; }
		public RequireComponent( Type requiredComponent, Type requiredComponent2 ) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}
