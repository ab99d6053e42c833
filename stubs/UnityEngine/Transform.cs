// Stand-in for UnityEngine.Transform and RectTransform: local position, rotation and scale under a parent,
// world values through the parent chain's matrices, children in sibling order.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Internal;

namespace UnityEngine {

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable {
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		Vector3 _localPosition;
		Quaternion _localRotation = Quaternion.identity;
		Vector3 _localScale = Vector3.one;

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return _parent == null ? _localPosition : _parent.localToWorldMatrix.MultiplyPoint3x4(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}
		public Quaternion rotation {
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale {
			get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		public Matrix4x4 localToWorldMatrix {
			get {
				var local = Matrix4x4.TRS(_localPosition, _localRotation, _localScale);
				return _parent == null ? local : _parent.localToWorldMatrix * local;
			}
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint( Vector3 p ) { return localToWorldMatrix.MultiplyPoint3x4(p); }
		public Vector3 TransformPoint( float x, float y, float z ) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint( Vector3 p ) { return worldToLocalMatrix.MultiplyPoint3x4(p); }
		public Vector3 InverseTransformPoint( float x, float y, float z ) { return InverseTransformPoint(new Vector3(x, y, z)); }
		public Vector3 TransformDirection( Vector3 d ) { return rotation * d; }
		public Vector3 InverseTransformDirection( Vector3 d ) { return Quaternion.Inverse(rotation) * d; }
		public Vector3 TransformVector( Vector3 v ) { return localToWorldMatrix.MultiplyVector(v); }
		public Vector3 InverseTransformVector( Vector3 v ) { return worldToLocalMatrix.MultiplyVector(v); }

		public void Translate( Vector3 t ) { Translate(t, Space.Self); }
		public void Translate( Vector3 t, Space relativeTo ) {
			position += relativeTo == Space.World ? t : TransformDirection(t);
		}
		public void Translate( float x, float y, float z ) { Translate(new Vector3(x, y, z)); }
		public void Translate( float x, float y, float z, Space relativeTo ) { Translate(new Vector3(x, y, z), relativeTo); }
		public void Rotate( Vector3 eulers ) { Rotate(eulers, Space.Self); }
		public void Rotate( Vector3 eulers, Space relativeTo ) {
			var q = Quaternion.Euler(eulers);
			if( relativeTo == Space.Self ) _localRotation = _localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate( float x, float y, float z ) { Rotate(new Vector3(x, y, z)); }
		public void Rotate( Vector3 axis, float angle ) { _localRotation = _localRotation * Quaternion.AngleAxis(angle, axis); }
		public void RotateAround( Vector3 point, Vector3 axis, float angle ) {
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt( Transform target ) { LookAt(target.position, Vector3.up); }
		public void LookAt( Vector3 worldPosition ) { LookAt(worldPosition, Vector3.up); }
		public void LookAt( Vector3 worldPosition, Vector3 worldUp ) {
			var dir = worldPosition - position;
			if( dir.sqrMagnitude > 1e-10f ) rotation = Quaternion.LookRotation(dir, worldUp);
		}

		//---- hierarchy

		public Transform parent {
			get { return _parent; }
			set { SetParent(value, true); }
		}
		public void SetParent( Transform p ) { SetParent(p, true); }
		public void SetParent( Transform p, bool worldPositionStays ) {
			if( p == _parent ) return;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			if( _parent != null ) _parent._children.Remove(this);
			_parent = p;
			if( p != null ) p._children.Add(this);
			if( worldPositionStays ) {
				position = pos; rotation = rot;
				var ps = p == null ? Vector3.one : p.lossyScale;
				_localScale = new Vector3(ps.x != 0 ? scale.x / ps.x : 0, ps.y != 0 ? scale.y / ps.y : 0, ps.z != 0 ? scale.z / ps.z : 0);
			}
			Engine.SyncHierarchy(_gameObject);
		}
		public Transform root { get { var t = this; while( t._parent != null ) t = t._parent; return t; } }
		public int childCount { get { return _children.Count; } }
		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list here, while Unity
		/// throws UnityException.
		/// </summary>
		public Transform GetChild( int index ) { return _children[index]; }
		/// <summary>
		/// A root transform reports 0 here, while Unity gives its index among the scene's root
		/// objects.
		/// </summary>
		public int GetSiblingIndex() { return _parent == null ? 0 : _parent._children.IndexOf(this); }
		public void SetSiblingIndex( int index ) {
			// Root transforms are left where they are in this stub, while Unity reorders them
			// among the scene's root objects.
			if( _parent == null ) return;
			_parent._children.Remove(this);
			_parent._children.Insert(System.Math.Min(index, _parent._children.Count), this);
		}
		public void SetAsLastSibling() { if( _parent != null ) SetSiblingIndex(_parent._children.Count); }
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public bool IsChildOf( Transform p ) {
			for( var t = this; t != null; t = t._parent ) if( t == p ) return true;
			return false;
		}
		public void DetachChildren() {
			foreach( var c in _children.ToArray() ) c.SetParent(null, true);
		}
		/// <summary> A child by name, or by path "a/b" below this transform (inactive ones included). </summary>
		public Transform Find( string name ) {
			var t = this;
			foreach( var part in name.Split('/') ) {
				if( part.Length == 0 ) continue;
				t = t._children.Find(c => !c._destroyed && c.name == part);
				if( t == null ) return null;
			}
			return t;
		}
		public Transform FindChild( string name ) { return Find(name); }

		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta = new Vector2(100, 100);
		/// <summary>
		/// anchoredPosition is simply localPosition here, while Unity measures it from the anchors'
		/// reference point, so there the two can differ.
		/// </summary>
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		/// <summary>
		/// anchorMin and anchorMax start at (0, 0) in this stub; a new RectTransform in Unity
		/// starts with both at (0.5, 0.5).
		/// </summary>
		public Vector2 anchorMin, anchorMax, pivot = new Vector2(0.5f, 0.5f);
		/// <summary>
		/// rect is built from sizeDelta and pivot alone here; in Unity, anchors that are spread
		/// apart add part of the parent's size to it.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
	}
}
