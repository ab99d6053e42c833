// Unity's messages by name: private methods and methods declared in base classes included, with no argument or
// one. Part of the engine stand-in.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Internal {

	public static class Messages {
		public static readonly object NoArgument = new object();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> _cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Find( Type type, string name ) {
			var key = (type, name);
			if( _cache.TryGetValue(key, out var found) ) return found;
			var list = new List<MethodInfo>();
			for( var t = type; t != null && t != typeof(object); t = t.BaseType ) {
				foreach( var m in t.GetMethods(Flags) ) {
					if( m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition ) list.Add(m);
				}
				if( list.Count > 0 ) break;
			}
			found = list.ToArray();
			_cache[key] = found;
			return found;
		}

		public static bool Has( Type type, string name ) { return Find(type, name).Length > 0; }

		/// <summary> Calls the method; an argument of NoArgument picks the form without parameters first. </summary>
		public static object Invoke( object target, string name, object argument ) {
			var methods = Find(target.GetType(), name);
			if( methods.Length == 0 ) return null;
			MethodInfo chosen = null;
			object[] args = null;
			foreach( var m in methods ) {
				var ps = m.GetParameters();
				if( argument == NoArgument ) {
					if( ps.Length == 0 ) { chosen = m; args = new object[0]; break; }
					if( chosen == null ) { chosen = m; args = new[] { ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null }; }
				} else {
					if( ps.Length == 1 && (argument == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(argument)) ) { chosen = m; args = new[] { argument }; break; }
					if( ps.Length == 0 && chosen == null ) { chosen = m; args = new object[0]; }
				}
			}
			if( chosen == null ) return null;
			try {
				return chosen.Invoke(target, args);
			} catch( TargetInvocationException e ) {
				Engine.ReportException(e.InnerException ?? e);
				return null;
			}
		}

		/// <summary> SendMessage: true when the target has such a method. </summary>
		internal static bool Send( Component target, string name, object value ) {
			if( !Has(target.GetType(), name) ) return false;
			Invoke(target, name, value ?? NoArgument);
			return true;
		}
	}
}
