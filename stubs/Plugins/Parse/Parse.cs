// Stand-in for the Parse SDK and its server: objects are kept in one JSON file (the PARSE_DATA setting, else
// parse.json in the player data folder) and queries really filter, sort and limit them. Calls complete at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Parse {

	public class ParseException : Exception {
		public enum ErrorCode { ObjectNotFound = 101, OtherCause = -1 }
		public ErrorCode Code { get; private set; }
		public ParseException( ErrorCode code, string message ) : base(message) { Code = code; }
	}

	/// <summary> The server's store: class name to objects (id to fields). </summary>
	static class Store {
		public static string FilePath {
			get { return Environment.GetEnvironmentVariable("PARSE_DATA") ?? Path.Combine(Application.persistentDataPath, "parse.json"); }
		}
		static readonly JsonSerializerSettings _settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.None, DateTimeZoneHandling = DateTimeZoneHandling.Utc };

		public static Dictionary<string, Dictionary<string, Dictionary<string, object>>> Load() {
			if( !File.Exists(FilePath) ) return new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();
			var root = JObject.Parse(File.ReadAllText(FilePath));
			var result = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();
			foreach( var cls in root.Properties() ) {
				var objects = new Dictionary<string, Dictionary<string, object>>();
				foreach( var obj in ((JObject)cls.Value).Properties() ) {
					objects[obj.Name] = ((JObject)obj.Value).Properties().ToDictionary(p => p.Name, p => Decode(p.Value));
				}
				result[cls.Name] = objects;
			}
			return result;
		}

		static object Decode( JToken v ) {
			if( v is JObject o && (string)o["__type"] == "Date" ) return DateTime.Parse((string)o["iso"], null, System.Globalization.DateTimeStyles.RoundtripKind);
			switch( v.Type ) {
				case JTokenType.Integer: return (long)v;
				case JTokenType.Float: return (double)v;
				case JTokenType.Boolean: return (bool)v;
				case JTokenType.Null: return null;
				case JTokenType.String: return (string)v;
				// JSON arrays and nested objects come back as their JSON text in this stub, unlike
				// the Parse SDK, which decodes them to lists and dictionaries.
				default: return v.ToString();
			}
		}
		static JToken Encode( object v ) {
			if( v is DateTime d ) return new JObject { ["__type"] = "Date", ["iso"] = d.ToUniversalTime().ToString("o") };
			return v == null ? JValue.CreateNull() : JToken.FromObject(v);
		}

		public static void Save( Dictionary<string, Dictionary<string, Dictionary<string, object>>> data ) {
			var root = new JObject();
			foreach( var cls in data ) {
				var objects = new JObject();
				foreach( var obj in cls.Value ) objects[obj.Key] = new JObject(obj.Value.Select(f => new JProperty(f.Key, Encode(f.Value))));
				root[cls.Key] = objects;
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, root.ToString());
		}
	}

	public class ParseObject {
		readonly Dictionary<string, object> _fields = new Dictionary<string, object>();
		public string ClassName { get; private set; }
		public string ObjectId { get; private set; }
		public DateTime? UpdatedAt { get; private set; }

		public ParseObject( string className ) { ClassName = className; }

		public object this[string key] {
			get { return _fields[key]; }
			set { _fields[key] = value; }
		}
		public bool ContainsKey( string key ) { return _fields.ContainsKey(key); }
		public IEnumerable<string> Keys { get { return _fields.Keys; } }

		public T Get<T>( string key ) {
			if( !_fields.TryGetValue(key, out var v) ) throw new KeyNotFoundException("Key " + key + " not found in " + ClassName);
			return Convert<T>(v);
		}
		internal static T Convert<T>( object v ) {
			if( v == null || v is T ) return (T)v;
			if( typeof(T) == typeof(DateTime) && v is string s ) return (T)(object)DateTime.Parse(s, null, System.Globalization.DateTimeStyles.RoundtripKind);
			return (T)System.Convert.ChangeType(v, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}
		internal object Raw( string key ) { return _fields.TryGetValue(key, out var v) ? v : null; }

		public Task SaveAsync() {
			var data = Store.Load();
			if( !data.TryGetValue(ClassName, out var objects) ) data[ClassName] = objects = new Dictionary<string, Dictionary<string, object>>();
			if( ObjectId == null ) ObjectId = Guid.NewGuid().ToString("N").Substring(0, 10);
			UpdatedAt = DateTime.UtcNow;
			objects[ObjectId] = new Dictionary<string, object>(_fields);
			Store.Save(data);
			return Task.CompletedTask;
		}

		public static ParseQuery<ParseObject> GetQuery( string className ) { return new ParseQuery<ParseObject>(className); }

		internal static ParseObject FromStore( string className, string id, Dictionary<string, object> fields ) {
			var o = new ParseObject(className) { ObjectId = id };
			foreach( var f in fields ) o._fields[f.Key] = f.Value;
			return o;
		}
	}

	/// <summary> An immutable query: each condition returns a new query. </summary>
	public class ParseQuery<T> where T : ParseObject {
		readonly string _className;
		readonly List<Func<ParseObject, bool>> _where = new List<Func<ParseObject, bool>>();
		readonly List<Tuple<string, bool>> _order = new List<Tuple<string, bool>>();
		int _limit = 100;
		int _skip;

		public ParseQuery( string className ) { _className = className; }
		ParseQuery<T> Copy() {
			var q = new ParseQuery<T>(_className) { _limit = _limit, _skip = _skip };
			q._where.AddRange(_where);
			q._order.AddRange(_order);
			return q;
		}

		static bool Same( object a, object b ) {
			if( a == null || b == null ) return a == b;
			if( IsNumber(a) && IsNumber(b) ) return System.Convert.ToDouble(a) == System.Convert.ToDouble(b);
			return a.Equals(b);
		}
		static bool IsNumber( object o ) { return o is int || o is long || o is double || o is float; }

		public ParseQuery<T> WhereEqualTo( string key, object value ) { var q = Copy(); q._where.Add(o => Same(o.Raw(key), value)); return q; }
		public ParseQuery<T> WhereNotEqualTo( string key, object value ) { var q = Copy(); q._where.Add(o => !Same(o.Raw(key), value)); return q; }
		public ParseQuery<T> WhereContainedIn<TIn>( string key, IEnumerable<TIn> values ) {
			var list = values.Cast<object>().ToList();
			var q = Copy(); q._where.Add(o => list.Any(v => Same(o.Raw(key), v))); return q;
		}
		public ParseQuery<T> OrderBy( string key ) { var q = Copy(); q._order.Add(Tuple.Create(key, false)); return q; }
		public ParseQuery<T> OrderByDescending( string key ) { var q = Copy(); q._order.Add(Tuple.Create(key, true)); return q; }
		public ParseQuery<T> ThenBy( string key ) { return OrderBy(key); }
		public ParseQuery<T> ThenByDescending( string key ) { return OrderByDescending(key); }
		public ParseQuery<T> Limit( int count ) { var q = Copy(); q._limit = count; return q; }
		public ParseQuery<T> Skip( int count ) { var q = Copy(); q._skip = count; return q; }

		IEnumerable<ParseObject> Run() {
			var data = Store.Load();
			IEnumerable<ParseObject> all = data.TryGetValue(_className, out var objects)
				? objects.Select(kv => ParseObject.FromStore(_className, kv.Key, kv.Value)) : Enumerable.Empty<ParseObject>();
			all = all.Where(o => _where.All(w => w(o))).ToList();
			IOrderedEnumerable<ParseObject> sorted = null;
			foreach( var ord in _order ) {
				Func<ParseObject, object> key = o => o.Raw(ord.Item1) is object v && IsNumber(v) ? System.Convert.ToDouble(v) : o.Raw(ord.Item1);
				sorted = sorted == null
					? (ord.Item2 ? all.OrderByDescending(key, Comparer<object>.Default) : all.OrderBy(key, Comparer<object>.Default))
					: (ord.Item2 ? sorted.ThenByDescending(key, Comparer<object>.Default) : sorted.ThenBy(key, Comparer<object>.Default));
			}
			return (sorted ?? all).Skip(_skip).Take(_limit).ToList();
		}

		public Task<IEnumerable<T>> FindAsync() { return Task.FromResult(Run().Cast<T>()); }
		public Task<T> FirstAsync() {
			var first = Run().FirstOrDefault();
			return first == null ? Task.FromException<T>(new ParseException(ParseException.ErrorCode.ObjectNotFound, "No results matched the query."))
				: Task.FromResult((T)first);
		}
		public Task<T> FirstOrDefaultAsync() { return Task.FromResult((T)Run().FirstOrDefault()); }
		public Task<int> CountAsync() { return Task.FromResult(Run().Count()); }
	}
}
