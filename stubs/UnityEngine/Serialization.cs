// Unity's serializer as the engine stand-in needs it: which fields are serialized, fresh objects with no null
// serialized field, Instantiate's copy with references re-pointed into the clone, and assets read from JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine.Internal {

	public static class Serializer {
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

		/// <summary> Public fields and [SerializeField] ones, base classes' included, of serializable types. </summary>
		public static FieldInfo[] SerializedFields( Type type ) {
			if( _fields.TryGetValue(type, out var found) ) return found;
			var list = new List<FieldInfo>();
			for( var t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType ) {
				foreach( var f in t.GetFields(Flags) ) {
					if( f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized ) continue;
					if( !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null ) continue;
					// Auto-property backing fields are skipped here even when marked [field:
					// SerializeField], which Unity does serialize.
					if( f.Name.Contains("<") ) continue;
					if( !IsSerializable(f.FieldType) ) continue;
					list.Add(f);
				}
			}
			found = list.ToArray();
			_fields[type] = found;
			return found;
		}

		static bool IsSerializable( Type t ) {
			if( t.IsArray ) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
			if( t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ) return IsSerializableElement(t.GetGenericArguments()[0]);
			return IsSerializableElement(t);
		}
		static bool IsSerializableElement( Type t ) {
			if( t.IsPrimitive || t.IsEnum || t == typeof(string) ) return true;
			if( typeof(Object).IsAssignableFrom(t) ) return true;
			if( typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition ) return false;
			if( t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ) return false;
			if( t.Namespace == "UnityEngine" && t.IsValueType ) return true;
			return t.IsSerializable && !t.IsGenericType;
		}
		static bool IsValueClass( Type t ) {
			return !t.IsValueType && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !t.IsArray
				&& !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializableElement(t);
		}

		/// <summary> A serialized field is never null: empty strings, arrays and lists, new serializable classes. </summary>
		public static void InitSerializedFields( object target, int depth = 0 ) {
			// The nesting cut-off is 7 levels in this stub, while Unity's serializer stops at a
			// depth of 10.
			if( depth > 7 ) return;
			foreach( var f in SerializedFields(target.GetType()) ) {
				if( f.GetValue(target) != null ) {
					var existing = f.GetValue(target);
					if( IsValueClass(f.FieldType) ) InitSerializedFields(existing, depth + 1);
					continue;
				}
				var t = f.FieldType;
				object value = null;
				if( t == typeof(string) ) value = "";
				else if( t.IsArray ) value = Array.CreateInstance(t.GetElementType(), 0);
				else if( t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ) value = Activator.CreateInstance(t);
				else if( IsValueClass(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ) {
					value = Activator.CreateInstance(t, true);
					InitSerializedFields(value, depth + 1);
				}
				if( value != null ) f.SetValue(target, value);
			}
		}

		//---- copying (Instantiate)

		/// <summary> Copies serialized fields from one object to another; Unity objects found in the map are re-pointed. </summary>
		public static void CopyFields( object from, object to, IDictionary<Object, Object> map ) {
			foreach( var f in SerializedFields(from.GetType()) ) {
				f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, 0));
			}
		}

		static object CopyValue( object value, Type type, IDictionary<Object, Object> map, int depth ) {
			if( value == null ) return null;
			if( value is Object o ) return map != null && map.TryGetValue(o, out var m) ? m : o;
			if( value is string || type.IsPrimitive || type.IsEnum || value.GetType().IsValueType ) return value;
			if( value is Array arr ) {
				var elem = arr.GetType().GetElementType();
				var copy = Array.CreateInstance(elem, arr.Length);
				for( int i = 0; i < arr.Length; i++ ) copy.SetValue(CopyValue(arr.GetValue(i), elem, map, depth), i);
				return copy;
			}
			if( value is IList list && value.GetType().IsGenericType ) {
				var elem = value.GetType().GetGenericArguments()[0];
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach( var item in list ) copy.Add(CopyValue(item, elem, map, depth));
				return copy;
			}
			if( depth > 7 ) return value;
			var clone = Activator.CreateInstance(value.GetType(), true);
			foreach( var f in SerializedFields(value.GetType()) ) f.SetValue(clone, CopyValue(f.GetValue(value), f.FieldType, map, depth + 1));
			return clone;
		}

		//---- JSON assets

		static readonly JsonSerializerSettings _settings = new JsonSerializerSettings {
			ContractResolver = new UnityContractResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
			Converters = { new ObjectReferenceConverter() },
		};

		/// <summary> Fills an asset's serialized fields from JSON; a string for a Unity object field is a resource path. </summary>
		public static void Populate( object target, string json ) {
			JsonConvert.PopulateObject(json, target, _settings);
		}

		sealed class UnityContractResolver : Newtonsoft.Json.Serialization.DefaultContractResolver {
			protected override List<MemberInfo> GetSerializableMembers( Type objectType ) {
				if( typeof(Object).IsAssignableFrom(objectType) || objectType.IsSerializable || objectType.Namespace == "UnityEngine" ) {
					return SerializedFields(objectType).Cast<MemberInfo>().ToList();
				}
				return base.GetSerializableMembers(objectType);
			}
			protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty( MemberInfo member, MemberSerialization memberSerialization ) {
				var p = base.CreateProperty(member, memberSerialization);
				p.Readable = true;
				p.Writable = true;
				return p;
			}
		}

		/// <summary> A Unity object field: a string names a resource path, an object is an inline asset. </summary>
		sealed class ObjectReferenceConverter : JsonConverter {
			public override bool CanConvert( Type objectType ) { return typeof(Object).IsAssignableFrom(objectType); }
			public override bool CanWrite { get { return false; } }
			public override void WriteJson( JsonWriter writer, object value, JsonSerializer serializer ) { throw new NotSupportedException(); }
			public override object ReadJson( JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer ) {
				if( reader.TokenType == JsonToken.Null ) return null;
				if( reader.TokenType == JsonToken.String ) {
					var path = (string)reader.Value;
					var found = Resources.Load(path, objectType);
					if( found == null ) Debug.LogWarning("Resource '" + path + "' (" + objectType.Name + ") not found");
					return found;
				}
				var obj = JObject.Load(reader);
				if( typeof(ScriptableObject).IsAssignableFrom(objectType) ) {
					var so = ScriptableObject.CreateInstance(objectType);
					if( obj["name"] != null ) so.name = (string)obj["name"];
					Populate(so, obj.ToString());
					return so;
				}
				throw new JsonSerializationException("An inline " + objectType.Name + " cannot be read; give a resource path");
			}
		}
	}

	/// <summary> Instantiate: clones a hierarchy with new component instances and copied serialized fields. </summary>
	static class Cloner {
		internal static Object Instantiate( Object original, Transform parent, Vector3? position, Quaternion? rotation ) {
			if( original == null ) throw new ArgumentException("The Object you want to instantiate is null.");
			if( original is ScriptableObject so ) {
				var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
				Serializer.CopyFields(so, copy, null);
				copy.name = so.name + "(Clone)";
				return copy;
			}
			var sourceGo = original as GameObject ?? (original as Component)?.gameObject;
			// Any other Object, such as a Material or Texture, comes back as the same instance in
			// this stub, while Unity's Instantiate returns a new copy of it.
			if( sourceGo == null ) return original;
			var map = new Dictionary<Object, Object>();
			GameObject clone;
			using( Engine.Loading() ) {
				clone = CloneTree(sourceGo, map);
				foreach( var pair in map.ToArray() ) {
					if( pair.Key is Component c && !(c is Transform) ) Serializer.CopyFields(c, pair.Value, map);
					if( pair.Key is Component bc && bc is Behaviour b ) ((Behaviour)pair.Value).enabled = b.enabled;
				}
				clone.name = sourceGo.name + "(Clone)";
				var t = clone.transform;
				if( parent != null ) t.SetParent(parent, false);
				if( position.HasValue ) t.position = position.Value;
				if( rotation.HasValue ) t.rotation = rotation.Value;
			}
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneTree( GameObject source, Dictionary<Object, Object> map ) {
			var go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go._activeSelf = source._activeSelf;
			map[source] = go;
			var st = source.transform;
			var tt = go.transform;
			if( st is RectTransform ) tt = go.ReplaceTransform<RectTransform>();
			tt.localPosition = st.localPosition;
			tt.localRotation = st.localRotation;
			tt.localScale = st.localScale;
			if( st is RectTransform srt ) { var trt = (RectTransform)tt; trt.sizeDelta = srt.sizeDelta; trt.pivot = srt.pivot; }
			map[st] = tt;
			foreach( var c in source._components ) {
				if( c is Transform || c._destroyed ) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc._gameObject = go;
				go._components.Add(nc);
				map[c] = nc;
			}
			foreach( var child in st._children ) {
				var cc = CloneTree(child.gameObject, map);
				cc.transform._parent = tt;
				tt._children.Add(cc.transform);
			}
			return go;
		}
	}
}
