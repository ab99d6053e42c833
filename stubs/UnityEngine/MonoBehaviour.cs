// Stand-in for UnityEngine.MonoBehaviour, coroutines and yield instructions: coroutines run their first step at
// once, then resume after Update on the frame their wait ends; they stop with their object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Internal;

namespace UnityEngine {

	public class MonoBehaviour : Behaviour {
		internal readonly List<Coroutine> _coroutines = new List<Coroutine>();
		internal bool _started;
		public bool useGUILayout = true;

		public Coroutine StartCoroutine( IEnumerator routine ) {
			if( routine == null ) throw new ArgumentNullException("routine");
			if( _gameObject == null || !_gameObject.activeInHierarchy ) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			_coroutines.Add(c);
			Engine.AddCoroutine(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine( string methodName ) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine( string methodName, object value ) {
			var e = Messages.Invoke(this, methodName, value) as IEnumerator;
			if( e == null ) return null;
			var c = StartCoroutine(e);
			if( c != null ) c._methodName = methodName;
			return c;
		}
		public void StopCoroutine( IEnumerator routine ) {
			foreach( var c in _coroutines.ToArray() ) if( c._root == routine ) c.Stop();
		}
		public void StopCoroutine( Coroutine routine ) { routine?.Stop(); }
		public void StopCoroutine( string methodName ) {
			foreach( var c in _coroutines.ToArray() ) if( c._methodName == methodName ) c.Stop();
		}
		public void StopAllCoroutines() {
			foreach( var c in _coroutines.ToArray() ) c.Stop();
		}

		public void Invoke( string methodName, float time ) { Engine.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating( string methodName, float time, float repeatRate ) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke( string methodName ) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
		public bool IsInvoking( string methodName ) { return Engine.IsInvoking(this, methodName); }

		public static void print( object message ) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float _seconds;
		public WaitForSeconds( float seconds ) { _seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction {
		readonly float _until;
		public WaitForSecondsRealtime( float time ) { _until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < _until; } }
	}
	public sealed class WaitUntil : CustomYieldInstruction {
		readonly Func<bool> _predicate;
		public WaitUntil( Func<bool> predicate ) { _predicate = predicate; }
		public override bool keepWaiting { get { return !_predicate(); } }
	}
	public sealed class WaitWhile : CustomYieldInstruction {
		readonly Func<bool> _predicate;
		public WaitWhile( Func<bool> predicate ) { _predicate = predicate; }
		public override bool keepWaiting { get { return _predicate(); } }
	}

	/// <summary> A running coroutine: a stack of enumerators (nested ones on top) and what its top waits for. </summary>
	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour _owner;
		internal readonly IEnumerator _root;
		internal string _methodName;
		readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		object _wait;
		int _waitFrame;
		float _waitUntil;
		internal bool _done;

		internal Coroutine( MonoBehaviour owner, IEnumerator routine ) {
			_owner = owner;
			_root = routine;
			_stack.Push(routine);
		}

		internal void Stop() {
			_done = true;
			_owner._coroutines.Remove(this);
		}

		internal bool WaitsForEndOfFrame { get { return _wait is WaitForEndOfFrame; } }

		/// <summary> True when the wait is over at the given phase of the current frame. </summary>
		internal bool Ready( bool endOfFrame ) {
			if( _done ) return false;
			switch( _wait ) {
				case WaitForEndOfFrame _:
					return endOfFrame && Time.frameCount > _waitFrame;
				case WaitForSeconds _:
					return !endOfFrame && Time.frameCount > _waitFrame && Time.time >= _waitUntil;
				case Coroutine c:
					return !endOfFrame && c._done;
				case AsyncOperation op:
					return !endOfFrame && op.isDone;
				// WaitForFixedUpdate falls into this default branch, so it resumes after Update on
				// a later frame, just like a null yield. Unity resumes it after the next
				// FixedUpdate instead.
				default:
					return !endOfFrame && Time.frameCount > _waitFrame;
			}
		}

		/// <summary> Runs until the next yield that waits, or to the end. </summary>
		internal void Step() {
			while( !_done ) {
				if( _owner._destroyed || !_owner._gameObject.activeInHierarchy ) { Stop(); return; }
				var top = _stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch( Exception e ) {
					Engine.ReportException(e);
					Stop();
					return;
				}
				if( !moved ) {
					_stack.Pop();
					if( _stack.Count == 0 ) { Stop(); return; }
					continue;
				}
				var y = top.Current;
				if( y is IEnumerator nested ) {
					_stack.Push(nested);
					continue;
				}
				_wait = y;
				_waitFrame = Time.frameCount;
				if( y is WaitForEndOfFrame && Engine.Phase != Engine.FramePhase.EndOfFrame ) _waitFrame--;
				if( y is WaitForSeconds w ) _waitUntil = Time.time + w._seconds;
				return;
			}
		}
	}
}
