// Stand-in for Unity's physics, 3D and 2D: box and sphere/circle colliders as axis-aligned bounds; rigidbodies
// with velocity, gravity, forces and impulses; trigger enter/exit and collision enter/exit (with a contact normal)
// when bounds start or stop overlapping, for pairs where one side has a rigidbody or moves; raycasts against the
// bounds; an orthographic camera for screen and world points.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Internal;

namespace UnityEngine {

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum ForceMode2D { Force = 0, Impulse = 1 }
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }
	public enum CollisionDetectionMode2D { None, Discrete, Continuous }

	/// <summary> What both collider kinds share: enabled, trigger flag, world bounds. </summary>
	public interface IColliderBounds {
		bool IsTrigger { get; }
		bool Is2D { get; }
		Bounds WorldBounds { get; }
		GameObject Owner { get; }
	}

	public class Collider : Component, IColliderBounds {
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
		public Bounds bounds { get { return WorldBounds; } }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }
		/// <summary>
		/// Rotation is ignored here: the box is the local bounds moved by the transform and
		/// stretched by the lossy scale on each axis, while Unity's bounds enclose the rotated
		/// collider.
		/// </summary>
		public Bounds WorldBounds {
			get {
				var lb = LocalBounds;
				var s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(lb.center), new Vector3(Math.Abs(lb.size.x * s.x), Math.Abs(lb.size.y * s.y), Math.Abs(lb.size.z * s.z)));
			}
		}
		bool IColliderBounds.IsTrigger { get { return isTrigger; } }
		bool IColliderBounds.Is2D { get { return false; } }
		GameObject IColliderBounds.Owner { get { return gameObject; } }
		public bool Raycast( Ray ray, out RaycastHit hit, float maxDistance ) {
			hit = default;
			if( !Physics.IntersectRay(WorldBounds, ray, out var d, out var n) || d > maxDistance ) return false;
			hit = new RaycastHit { point = ray.GetPoint(d), distance = d, normal = n, collider = this };
			return true;
		}
	}
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Bounds LocalBounds { get { return new Bounds(center, size); } }
	}
	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
		/// <summary>
		/// The sphere becomes a box whose sides follow each axis of the lossy scale, while Unity
		/// scales a sphere collider's radius by the largest scale component.
		/// </summary>
		internal override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2); } }
	}
	/// <summary>
	/// A mesh collider gets the unit box of the base class, not the bounds of any mesh.
	/// </summary>
	public class MeshCollider : Collider { }
	public class PhysicMaterial : Object { public float bounciness; public float dynamicFriction; }

	public class Collider2D : Behaviour, IColliderBounds {
		public bool isTrigger;
		public Vector2 offset;
		public Bounds bounds { get { return WorldBounds; } }
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
		internal virtual Vector2 LocalSize { get { return Vector2.one; } }
		public Bounds WorldBounds {
			get {
				var s = transform.lossyScale; var ls = LocalSize;
				return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(ls.x * s.x), Math.Abs(ls.y * s.y), float.PositiveInfinity));
			}
		}
		bool IColliderBounds.IsTrigger { get { return isTrigger; } }
		bool IColliderBounds.Is2D { get { return true; } }
		GameObject IColliderBounds.Owner { get { return gameObject; } }
		public bool OverlapPoint( Vector2 point ) {
			var b = WorldBounds;
			return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}
	}
	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		internal override Vector2 LocalSize { get { return size; } }
	}
	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal override Vector2 LocalSize { get { return Vector2.one * radius * 2; } }
	}
	public class PolygonCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		internal override Vector2 LocalSize { get { return size; } }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		public bool detectCollisions = true;
		public void AddForce( Vector3 force ) { AddForce(force, ForceMode.Force); }
		public void AddForce( Vector3 force, ForceMode mode ) {
			if( isKinematic ) return;
			switch( mode ) {
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		public void AddForce( float x, float y, float z ) { AddForce(new Vector3(x, y, z)); }
		/// <summary>
		/// The transform moves at once, while Unity's MovePosition takes effect during the next
		/// physics step.
		/// </summary>
		public void MovePosition( Vector3 position ) { transform.position = position; }
		public void MoveRotation( Quaternion rotation ) { transform.rotation = rotation; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void Sleep() { velocity = Vector3.zero; }
		public void WakeUp() { }
		/// <summary>
		/// Sleep only zeroes the velocity, WakeUp does nothing, and a body counts as sleeping
		/// whenever its velocity is zero, unlike Unity's separate sleep state.
		/// </summary>
		public bool IsSleeping() { return velocity == Vector3.zero; }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1;
		public float gravityScale = 1;
		public float drag;
		public float angularDrag = 0.05f;
		[SerializeField] bool _isKinematic;
		/// <summary> A body taken out of physics control stops: its velocity is zeroed. </summary>
		public bool isKinematic {
			get { return _isKinematic; }
			set { if( value && !_isKinematic ) { velocity = Vector2.zero; angularVelocity = 0; } _isKinematic = value; }
		}
		public bool simulated = true;
		public bool fixedAngle;
		public bool freezeRotation;
		/// <summary>
		/// Setting Static gives a kinematic body and the getter never returns Static, unlike Unity.
		/// </summary>
		public RigidbodyType2D bodyType {
			get { return isKinematic ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
			set { isKinematic = value != RigidbodyType2D.Dynamic; }
		}
		public void AddForce( Vector2 force ) { AddForce(force, ForceMode2D.Force); }
		public void AddForce( Vector2 force, ForceMode2D mode ) {
			if( isKinematic || !simulated ) return;
			velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
		}
		/// <summary>
		/// The angular velocity rises at once by torque over mass, with no time step and no
		/// rotational inertia, and even when the body is not simulated.
		/// </summary>
		public void AddTorque( float torque ) { if( !isKinematic ) angularVelocity += torque / mass; }
		public void MovePosition( Vector2 position ) { transform.position = new Vector3(position.x, position.y, transform.position.z); }
		public Vector2 position { get { return transform.position; } set { MovePosition(value); } }
		public float rotation { get { return transform.eulerAngles.z; } set { transform.rotation = Quaternion.Euler(0, 0, value); } }
		public void Sleep() { velocity = Vector2.zero; }
		public void WakeUp() { }
		public bool IsSleeping() { return velocity == Vector2.zero; }
	}

	public struct ContactPoint {
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}
	public struct ContactPoint2D {
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
	}

	public class Collision {
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public ContactPoint[] contacts { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
	}
	public class Collision2D {
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
		public ContactPoint2D[] contacts { get; internal set; }
		public Vector2 relativeVelocity { get; internal set; }
	}

	public struct RaycastHit {
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider?.transform; } }
		public Rigidbody rigidbody { get { return collider?.attachedRigidbody; } }
	}
	public struct RaycastHit2D {
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider?.transform; } }
		public static implicit operator bool( RaycastHit2D hit ) { return hit.collider != null; }
	}

	public struct LayerMask {
		public int value;
		static readonly string[] _names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		/// <summary>
		/// A name that is not in the table here registers a new layer numbered from 8 up, so
		/// GetMask also adds a bit for it, while Unity gives -1 and GetMask skips such names.
		/// </summary>
		public static int NameToLayer( string name ) { return Array.IndexOf(_names, name) is int i && i >= 0 ? i : Physics.CustomLayer(name); }
		public static string LayerToName( int layer ) { return layer < _names.Length ? _names[layer] : Physics.LayerName(layer); }
		public static int GetMask( params string[] names ) { int m = 0; foreach( var n in names ) m |= 1 << NameToLayer(n); return m; }
		public static implicit operator int( LayerMask mask ) { return mask.value; }
		public static implicit operator LayerMask( int value ) { return new LayerMask { value = value }; }
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~4;
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		static readonly HashSet<(IColliderBounds, IColliderBounds)> _contacts = new HashSet<(IColliderBounds, IColliderBounds)>();
		static readonly Dictionary<IColliderBounds, Vector3> _lastPositions = new Dictionary<IColliderBounds, Vector3>();
		static readonly List<string> _customLayers = new List<string>();

		internal static int CustomLayer( string name ) {
			if( string.IsNullOrEmpty(name) ) return -1;
			if( !_customLayers.Contains(name) ) _customLayers.Add(name);
			return 8 + _customLayers.IndexOf(name);
		}
		internal static string LayerName( int layer ) { return layer - 8 >= 0 && layer - 8 < _customLayers.Count ? _customLayers[layer - 8] : ""; }

		internal static void Reset() { _contacts.Clear(); _lastPositions.Clear(); }

		static IEnumerable<IColliderBounds> ActiveColliders() {
			foreach( var go in Engine.SceneObjects() ) {
				if( !go.activeInHierarchy ) continue;
				foreach( var c in go._components ) {
					if( c is Collider col && col.enabled && !col._destroyed ) yield return col;
					else if( c is Collider2D c2 && c2.enabled && !c2._destroyed ) yield return c2;
				}
			}
		}

		static bool HasBody( IColliderBounds c ) {
			return c.Is2D ? c.Owner.GetComponentInParent<Rigidbody2D>() != null : c.Owner.GetComponentInParent<Rigidbody>() != null;
		}

		/// <summary> One physics step: bodies move by their velocity, then overlaps that began or ended send their messages. </summary>
		internal static void Step( float dt ) {
			// Bodies never push each other apart here: overlaps only send messages. Gravity and
			// drag change the velocity, and the 3D angular velocity is never applied to the
			// rotation.
			if( dt > 0 ) {
				foreach( var go in Engine.SceneObjects() ) {
					if( !go.activeInHierarchy ) continue;
					var rb = go.GetComponent<Rigidbody>();
					if( rb != null && !rb.isKinematic ) {
						if( rb.useGravity ) rb.velocity += gravity * dt;
						if( rb.drag > 0 ) rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
						go.transform.position += rb.velocity * dt;
					}
					var rb2 = go.GetComponent<Rigidbody2D>();
					if( rb2 != null && !rb2.isKinematic && rb2.simulated ) {
						rb2.velocity += (Vector2)gravity * rb2.gravityScale * dt;
						if( rb2.drag > 0 ) rb2.velocity *= Math.Max(0, 1 - rb2.drag * dt);
						go.transform.position += (Vector3)(rb2.velocity * dt);
						if( rb2.angularVelocity != 0 && !rb2.freezeRotation && !rb2.fixedAngle ) go.transform.Rotate(0, 0, rb2.angularVelocity * dt);
					}
				}
			}

			var colliders = ActiveColliders().ToList();
			var moved = new HashSet<IColliderBounds>();
			foreach( var c in colliders ) {
				var p = c.Owner.transform.position;
				if( !_lastPositions.TryGetValue(c, out var last) || last != p ) moved.Add(c);
				_lastPositions[c] = p;
			}
			var now = new HashSet<(IColliderBounds, IColliderBounds)>();
			for( int i = 0; i < colliders.Count; i++ ) {
				for( int j = i + 1; j < colliders.Count; j++ ) {
					var a = colliders[i]; var b = colliders[j];
					if( a.Is2D != b.Is2D || a.Owner == b.Owner ) continue;
					var pair = Order(a, b);
					bool wasTouching = _contacts.Contains(pair);
					// A pair may also be tested when neither side has a rigidbody but one of them
					// moved since the last step, whereas Unity needs a rigidbody for these
					// messages.
					if( !wasTouching && !(HasBody(a) || HasBody(b) || moved.Contains(a) || moved.Contains(b)) ) continue;
					if( Overlaps(a.WorldBounds, b.WorldBounds, a.Is2D) ) now.Add(pair);
				}
			}
			foreach( var pair in now ) {
				if( !_contacts.Contains(pair) ) Contact(pair.Item1, pair.Item2, true);
			}
			foreach( var pair in _contacts.ToArray() ) {
				if( !now.Contains(pair) ) Contact(pair.Item1, pair.Item2, false);
			}
			_contacts.Clear();
			_contacts.UnionWith(now);
			foreach( var gone in _lastPositions.Keys.Where(k => !colliders.Contains(k)).ToList() ) _lastPositions.Remove(gone);
		}

		static (IColliderBounds, IColliderBounds) Order( IColliderBounds a, IColliderBounds b ) {
			return ((Object)a).GetInstanceID() < ((Object)b).GetInstanceID() ? (a, b) : (b, a);
		}

		static bool Overlaps( Bounds a, Bounds b, bool is2D ) {
			bool xy = a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
			return is2D ? xy : xy && a.min.z <= b.max.z && a.max.z >= b.min.z;
		}

		/// <summary> The normal on a's side: from b toward a, along the axis of least penetration. </summary>
		static Vector3 Normal( Bounds a, Bounds b, bool is2D ) {
			var d = a.center - b.center;
			float px = a.extents.x + b.extents.x - Math.Abs(d.x);
			float py = a.extents.y + b.extents.y - Math.Abs(d.y);
			float pz = is2D ? float.PositiveInfinity : a.extents.z + b.extents.z - Math.Abs(d.z);
			if( px <= py && px <= pz ) return new Vector3(d.x >= 0 ? 1 : -1, 0, 0);
			if( py <= pz ) return new Vector3(0, d.y >= 0 ? 1 : -1, 0);
			return new Vector3(0, 0, d.z >= 0 ? 1 : -1);
		}

		static void Contact( IColliderBounds a, IColliderBounds b, bool enter ) {
			if( ((Object)a)._destroyed || ((Object)b)._destroyed ) {
				if( enter ) return;
			}
			bool trigger = a.IsTrigger || b.IsTrigger;
			if( a.Is2D ) {
				var ca = (Collider2D)a; var cb = (Collider2D)b;
				if( trigger ) {
					var message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
					Send(ca, message, cb);
					Send(cb, message, ca);
				} else {
					var message = enter ? "OnCollisionEnter2D" : "OnCollisionExit2D";
					var n = Normal(a.WorldBounds, b.WorldBounds, true);
					Send(ca, message, Collision2DFor(ca, cb, n));
					Send(cb, message, Collision2DFor(cb, ca, -n));
				}
			} else {
				var ca = (Collider)a; var cb = (Collider)b;
				if( trigger ) {
					var message = enter ? "OnTriggerEnter" : "OnTriggerExit";
					Send(ca, message, cb);
					Send(cb, message, ca);
				} else {
					var message = enter ? "OnCollisionEnter" : "OnCollisionExit";
					var n = Normal(a.WorldBounds, b.WorldBounds, false);
					Send(ca, message, CollisionFor(ca, cb, n));
					Send(cb, message, CollisionFor(cb, ca, -n));
				}
			}
		}

		static Collision CollisionFor( Collider self, Collider other, Vector3 normal ) {
			var point = (self.WorldBounds.center + other.WorldBounds.center) * 0.5f;
			return new Collision {
				collider = other,
				contacts = new[] { new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other } },
				relativeVelocity = (other.attachedRigidbody?.velocity ?? Vector3.zero) - (self.attachedRigidbody?.velocity ?? Vector3.zero),
			};
		}
		static Collision2D Collision2DFor( Collider2D self, Collider2D other, Vector3 normal ) {
			// The contact point is the midpoint of the two centres, not where the bounds meet.
			var point = (self.WorldBounds.center + other.WorldBounds.center) * 0.5f;
			return new Collision2D {
				collider = other, otherCollider = self,
				contacts = new[] { new ContactPoint2D { point = point, normal = normal, collider = other, otherCollider = self } },
				relativeVelocity = (other.attachedRigidbody?.velocity ?? Vector2.zero) - (self.attachedRigidbody?.velocity ?? Vector2.zero),
			};
		}

		/// <summary> Physics messages go to every behaviour of the collider's object, disabled ones included, and of the
		/// object of the rigidbody it belongs to, as in Unity. </summary>
		static void Send( Component self, string message, object argument ) {
			if( self._destroyed || self.gameObject == null || !self.gameObject.activeInHierarchy ) return;
			var body = self is Collider2D c2 ? (Component)c2.attachedRigidbody : self is Collider c3 ? c3.attachedRigidbody : null;
			var objects = body != null && body.gameObject != self.gameObject ? new[] { self.gameObject, body.gameObject } : new[] { self.gameObject };
			foreach( var go in objects ) {
				foreach( var c in go._components.ToArray() ) {
					if( c is MonoBehaviour && !c._destroyed && Messages.Has(c.GetType(), message) ) Messages.Invoke(c, message, argument);
				}
			}
		}

		//---- raycasts

		internal static bool IntersectRay( Bounds b, Ray ray, out float distance, out Vector3 normal ) {
			// The search starts at distance 0, so a ray starting inside a box hits it at distance
			// 0, while Unity's raycasts skip colliders that contain the origin.
			float tmin = 0, tmax = float.PositiveInfinity; distance = 0; normal = Vector3.zero;
			int axisHit = -1; float sign = 0;
			for( int i = 0; i < 3; i++ ) {
				float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
				if( float.IsInfinity(b.extents[i]) ) continue;
				if( Math.Abs(d) < 1e-8f ) {
					if( o < lo || o > hi ) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				float s = -Math.Sign(d);
				if( t1 > t2 ) { var tmp = t1; t1 = t2; t2 = tmp; }
				if( t1 > tmin ) { tmin = t1; axisHit = i; sign = s; }
				tmax = Math.Min(tmax, t2);
				if( tmin > tmax ) return false;
			}
			distance = tmin;
			if( axisHit >= 0 ) { var n = Vector3.zero; n[axisHit] = sign; normal = n; }
			return true;
		}

		public static bool Raycast( Ray ray, out RaycastHit hitInfo ) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast( Ray ray, out RaycastHit hitInfo, float maxDistance ) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast( Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask ) {
			hitInfo = default;
			bool found = false;
			foreach( var c in ActiveColliders().OfType<Collider>() ) {
				if( (layerMask & (1 << c.gameObject.layer)) == 0 ) continue;
				if( c.Raycast(ray, out var hit, maxDistance) && (!found || hit.distance < hitInfo.distance) ) {
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}
		public static bool Raycast( Ray ray ) { return Raycast(ray, out _); }
		public static bool Raycast( Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity ) { return Raycast(new Ray(origin, direction), out _, maxDistance); }
		/// <summary>
		/// RaycastAll tests every layer, including Ignore Raycast, while Unity defaults to
		/// DefaultRaycastLayers.
		/// </summary>
		public static RaycastHit[] RaycastAll( Ray ray, float maxDistance = float.PositiveInfinity ) {
			var hits = new List<RaycastHit>();
			foreach( var c in ActiveColliders().OfType<Collider>() ) if( c.Raycast(ray, out var hit, maxDistance) ) hits.Add(hit);
			return hits.OrderBy(h => h.distance).ToArray();
		}

		/// <summary> The colliders (3D and 2D) under a screen point, nearest first, as the host's taps need them. </summary>
		public static IEnumerable<GameObject> ObjectsAt( Vector2 screenPoint ) {
			var cam = Camera.main;
			if( cam == null ) yield break;
			var world = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0));
			var ray = cam.ScreenPointToRay(screenPoint);
			foreach( var hit in RaycastAll(ray) ) yield return hit.collider.gameObject;
			foreach( var c in ActiveColliders().OfType<Collider2D>() ) if( c.OverlapPoint(world) ) yield return c.gameObject;
		}
	}

	public static class Physics2D {
		/// <summary>
		/// 2D gravity is the x and y of the 3D setting, so setting one changes the other, while
		/// Unity keeps them apart.
		/// </summary>
		public static Vector2 gravity { get { return Physics.gravity; } set { Physics.gravity = value; } }
		public static Collider2D OverlapPoint( Vector2 point ) {
			return Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.OverlapPoint(point));
		}
		public static Collider2D[] OverlapPointAll( Vector2 point ) {
			return Object.FindObjectsOfType<Collider2D>().Where(c => c.OverlapPoint(point)).ToArray();
		}
		public static RaycastHit2D Raycast( Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity ) {
			var ray = new Ray(new Vector3(origin.x, origin.y, 0), new Vector3(direction.x, direction.y, 0));
			RaycastHit2D best = default; bool found = false;
			foreach( var c in Object.FindObjectsOfType<Collider2D>() ) {
				var b = c.WorldBounds; b.extents = new Vector3(b.extents.x, b.extents.y, 1);
				b.center = new Vector3(b.center.x, b.center.y, 0);
				if( Physics.IntersectRay(b, ray, out var d, out var n) && d <= distance && (!found || d < best.distance) ) {
					best = new RaycastHit2D { point = ray.GetPoint(d), normal = n, distance = d, collider = c };
					found = true;
				}
			}
			return best;
		}
	}

	/// <summary> An orthographic camera looking along +z; the main one is the first enabled "MainCamera". </summary>
	public class Camera : Behaviour {
		public bool orthographic = true;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		public static Camera main {
			get {
				return Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }

		/// <summary>
		/// The projection is always orthographic along +z from the camera position: orthographic,
		/// fieldOfView and the rotation are ignored.
		/// </summary>
		public Vector3 ScreenToWorldPoint( Vector3 p ) {
			var c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint( Vector3 w ) {
			var c = transform.position;
			return new Vector3(((w.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((w.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
		}
		public Vector3 ViewportToWorldPoint( Vector3 v ) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
		public Vector3 WorldToViewportPoint( Vector3 w ) { var s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ScreenToViewportPoint( Vector3 p ) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Ray ScreenPointToRay( Vector3 p ) {
			var origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
			// The ray starts in the plane of the camera's position, not on the near clip plane as
			// in Unity.
			return new Ray(origin, Vector3.forward);
		}
	}
}

namespace UnityEngine {
	public class Joint : Component {
		public Rigidbody connectedBody;
		public Vector3 anchor;
		public Vector3 connectedAnchor;
	}
	public class HingeJoint : Joint { }
}
