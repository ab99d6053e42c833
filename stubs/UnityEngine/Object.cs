// Stand-in for UnityEngine.Object, ScriptableObject and HideFlags: Unity's "destroyed equals null" comparisons,
// Instantiate (hierarchy clone with re-pointed references), deferred Destroy, DontDestroyOnLoad and Find*.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Internal;

namespace UnityEngine {

	/// <summary>
	/// Unity also names the single flags DontSaveInEditor, NotEditable, DontSaveInBuild and
	/// DontUnloadUnusedAsset, which this stub lacks.
	/// </summary>
	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 52, HideAndDontSave = 61 }

	public class Object {
		static int _nextId = 1;
		readonly int _id = _nextId++;
		string _name = "";
		internal bool _destroyed;

		public HideFlags hideFlags;

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		public int GetInstanceID() { return _id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull( Object o ) { return ReferenceEquals(o, null) || o._destroyed; }

		public static bool operator ==( Object a, Object b ) {
			bool an = IsNull(a), bn = IsNull(b);
			if( an || bn ) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=( Object a, Object b ) { return !(a == b); }
		public static implicit operator bool( Object o ) { return !IsNull(o); }
		public override bool Equals( object other ) {
			if( other == null ) return IsNull(this);
			return other is Object o && this == o;
		}
		public override int GetHashCode() { return _id; }

		//---- Instantiate

		public static Object Instantiate( Object original ) { return Cloner.Instantiate(original, null, null, null); }
		public static Object Instantiate( Object original, Transform parent ) { return Cloner.Instantiate(original, parent, null, null); }
		/// <summary>
		/// worldPositionStays is ignored here. In Unity, true keeps the clone's world position
		/// instead of its local one.
		/// </summary>
		public static Object Instantiate( Object original, Transform parent, bool worldPositionStays ) { return Cloner.Instantiate(original, parent, null, null); }
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation ) { return Cloner.Instantiate(original, null, position, rotation); }
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation, Transform parent ) { return Cloner.Instantiate(original, parent, position, rotation); }
		public static T Instantiate<T>( T original ) where T : Object { return (T)Cloner.Instantiate(original, null, null, null); }
		public static T Instantiate<T>( T original, Transform parent ) where T : Object { return (T)Cloner.Instantiate(original, parent, null, null); }
		public static T Instantiate<T>( T original, Vector3 position, Quaternion rotation ) where T : Object { return (T)Cloner.Instantiate(original, null, position, rotation); }
		public static T Instantiate<T>( T original, Vector3 position, Quaternion rotation, Transform parent ) where T : Object { return (T)Cloner.Instantiate(original, parent, position, rotation); }

		//---- Destroy

		public static void Destroy( Object obj ) { Destroy(obj, 0f); }
		public static void Destroy( Object obj, float t ) {
			if( IsNull(obj) ) return;
			Engine.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate( Object obj ) {
			if( IsNull(obj) ) return;
			Engine.DestroyNow(obj);
		}
		/// <summary>
		/// allowDestroyingAssets is ignored and no asset check is made. Unity refuses to destroy an
		/// asset unless it is true.
		/// </summary>
		public static void DestroyImmediate( Object obj, bool allowDestroyingAssets ) { DestroyImmediate(obj); }

		public static void DontDestroyOnLoad( Object target ) {
			var go = target as GameObject ?? (target as Component)?.gameObject;
			// Here a child object marks its root. Unity only warns for a non-root object and does
			// not apply this to it.
			if( go != null ) go.transform.root.gameObject._dontDestroy = true;
		}

		//---- Find

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType( Type type ) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType( Type type ) {
			var result = new List<Object>();
			foreach( var go in Engine.SceneObjects() ) {
				if( !go.activeInHierarchy ) continue;
				if( type.IsInstanceOfType(go) ) result.Add(go);
				foreach( var c in go._components ) {
					if( type.IsInstanceOfType(c) && !c._destroyed && (!(c is Behaviour b) || b.enabled) ) result.Add(c);
				}
			}
			return result.ToArray();
		}
	}

	/// <summary> An asset holding data; assets load from src/Resources/&lt;path&gt;.json (see Resources). </summary>
	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance( Type type ) {
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Serializer.InitSerializedFields(so);
			Engine.SendLifecycle(so, "Awake");
			Engine.SendLifecycle(so, "OnEnable");
			return so;
		}
		public static ScriptableObject CreateInstance( string className ) {
			var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
			return type == null ? null : CreateInstance(type);
		}
	}
}
