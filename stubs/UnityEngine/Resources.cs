// Stand-in for UnityEngine.Resources: an asset is src/Resources/<path>.json (copied next to the program), its
// fields filled from the JSON, one instance per path; prefabs are the ones the host registered; art and sound
// loaded by path are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Internal;

namespace UnityEngine {

	public static class Resources {
		static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();
		static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

		/// <summary> The folder that holds the JSON assets. </summary>
		public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary> Makes a prefab loadable by path (the host's part: prefabs are built, not read). </summary>
		public static void RegisterPrefab( string path, GameObject prefab ) {
			Engine.MakeAsset(prefab);
			_prefabs[Normalize(path)] = prefab;
		}

		static string Normalize( string path ) { return path.Replace('\\', '/').Trim('/'); }
		static string FileOf( string path ) { return Path.Combine(Root, Normalize(path) + ".json"); }

		static bool IsPlaceholderType( Type t ) {
			return typeof(AudioClip).IsAssignableFrom(t) || typeof(Texture).IsAssignableFrom(t) || typeof(Sprite).IsAssignableFrom(t)
				|| typeof(Material).IsAssignableFrom(t) || typeof(Font).IsAssignableFrom(t);
		}

		public static Object Load( string path ) { return Load(path, typeof(Object)); }
		public static T Load<T>( string path ) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load( string path, Type type ) {
			if( path == null ) return null;
			path = Normalize(path);
			if( _prefabs.TryGetValue(path, out var prefab) ) {
				if( type.IsInstanceOfType(prefab) ) return prefab;
				if( typeof(Component).IsAssignableFrom(type) ) return prefab.GetComponent(type);
				return null;
			}
			if( typeof(GameObject) == type || typeof(Component).IsAssignableFrom(type) ) return null;
			if( _cache.TryGetValue(path, out var cached) && type.IsInstanceOfType(cached) ) return cached;

			var file = FileOf(path);
			var assetName = path.Split('/').Last();
			Object asset = null;
			if( type == typeof(Texture) ) type = typeof(Texture2D);
			if( File.Exists(file) ) {
				var json = File.ReadAllText(file);
				var declared = DeclaredType(json);
				if( declared != null && type.IsAssignableFrom(declared) ) type = declared;
				if( type == typeof(Object) ) type = typeof(ScriptableObject);
				if( type.IsAbstract ) return null;
				if( typeof(ScriptableObject).IsAssignableFrom(type) ) {
					asset = ScriptableObject.CreateInstance(type);
				} else if( type == typeof(Texture2D) ) {
					asset = new Texture2D(2, 2);
				} else {
					asset = (Object)Activator.CreateInstance(type, true);
				}
				asset.name = assetName;
				_cache[path] = asset;
				Serializer.Populate(asset, json);
			} else if( IsPlaceholderType(type) ) {
				asset = type == typeof(Texture2D) ? new Texture2D(2, 2) : (Object)Activator.CreateInstance(type, true);
				asset.name = assetName;
				if( asset is Sprite sprite ) sprite.texture = new Texture2D(2, 2) { name = assetName };
				_cache[path] = asset;
			}
			return asset;
		}

		/// <summary> An asset's JSON may name its class ("$type": full name) when it is a subclass of the one asked for. </summary>
		static Type DeclaredType( string json ) {
			var token = Newtonsoft.Json.Linq.JObject.Parse(json)["$type"];
			if( token == null ) return null;
			var name = (string)token;
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
		}

		/// <summary> Every asset of the type in the folder (the .json files there). </summary>
		public static T[] LoadAll<T>( string path ) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll( string path ) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll( string path, Type type ) {
			path = Normalize(path);
			var result = new List<Object>();
			foreach( var p in _prefabs.Keys.Where(k => k.StartsWith(path + "/") && k.LastIndexOf('/') == path.Length) ) {
				var o = Load(p, type);
				if( o != null ) result.Add(o);
			}
			var dir = Path.Combine(Root, path);
			if( Directory.Exists(dir) ) {
				foreach( var f in Directory.GetFiles(dir, "*.json").OrderBy(f => f, StringComparer.Ordinal) ) {
					var o = Load((path.Length > 0 ? path + "/" : "") + Path.GetFileNameWithoutExtension(f), type);
					if( o != null ) result.Add(o);
				}
			}
			return result.ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { _done = true, _progress = 1 }; }
		public static void UnloadAsset( Object asset ) { }
	}
}
