// Stand-in for Unity's math types (UnityEngine.Vector2/3/4, Quaternion, Matrix4x4, Color, Rect, Mathf, Random):
// the members the project calls, with Unity's semantics (approximate vector equality, exclusive int ranges).
using System;

namespace UnityEngine {

	[Serializable]
	public struct Vector2 {
		public float x, y;
		public Vector2( float x, float y ) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 down { get { return new Vector2(0, -1); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public static Vector2 left { get { return new Vector2(-1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public Vector2 normalized { get { var m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance( Vector2 a, Vector2 b ) { return (a - b).magnitude; }
		public static float Dot( Vector2 a, Vector2 b ) { return a.x * b.x + a.y * b.y; }
		public static Vector2 Lerp( Vector2 a, Vector2 b, float t ) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector2 MoveTowards( Vector2 current, Vector2 target, float maxDelta ) {
			var d = target - current; var m = d.magnitude;
			return m <= maxDelta || m == 0 ? target : current + d / m * maxDelta;
		}
		public static Vector2 operator +( Vector2 a, Vector2 b ) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -( Vector2 a, Vector2 b ) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -( Vector2 a ) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *( Vector2 a, float d ) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *( float d, Vector2 a ) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /( Vector2 a, float d ) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==( Vector2 a, Vector2 b ) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=( Vector2 a, Vector2 b ) { return !(a == b); }
		public static implicit operator Vector3( Vector2 v ) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2( Vector3 v ) { return new Vector2(v.x, v.y); }
		public override bool Equals( object o ) { return o is Vector2 v && x.Equals(v.x) && y.Equals(v.y); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	[Serializable]
	public struct Vector3 {
		public float x, y, z;
		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public Vector3( float x, float y ) { this.x = x; this.y = y; z = 0; }
		/// <summary>
		/// Any index other than 0 or 1 reads or writes z, so v[3] or v[-1] gives z, unlike Unity,
		/// which throws IndexOutOfRangeException.
		/// </summary>
		public float this[int i] {
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if( i == 0 ) x = value; else if( i == 1 ) y = value; else z = value; }
		}
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { var m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize() { this = normalized; }
		public void Set( float nx, float ny, float nz ) { x = nx; y = ny; z = nz; }
		public static float Distance( Vector3 a, Vector3 b ) { return (a - b).magnitude; }
		public static float Dot( Vector3 a, Vector3 b ) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross( Vector3 a, Vector3 b ) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector3 LerpUnclamped( Vector3 a, Vector3 b, float t ) { return a + (b - a) * t; }
		/// <summary> Lands exactly on target on the last step, as Unity's does. </summary>
		public static Vector3 MoveTowards( Vector3 current, Vector3 target, float maxDelta ) {
			var d = target - current; var m = d.magnitude;
			return m <= maxDelta || m == 0 ? target : current + d / m * maxDelta;
		}
		public static Vector3 Reflect( Vector3 dir, Vector3 normal ) { return dir - 2f * Dot(normal, dir) * normal; }
		public static Vector3 Min( Vector3 a, Vector3 b ) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
		public static Vector3 Max( Vector3 a, Vector3 b ) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
		public static float Angle( Vector3 a, Vector3 b ) {
			// A zero vector normalizes to zero, so the dot is 0 and the angle is 90 degrees; Unity
			// returns 0 when either vector is near zero. For example, Angle(zero, right) gives 90
			// here and 0 in Unity.
			var d = Mathf.Clamp(Dot(a.normalized, b.normalized), -1f, 1f);
			return (float)Math.Acos(d) * Mathf.Rad2Deg;
		}
		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -( Vector3 a ) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *( float d, Vector3 a ) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		/// <summary> Unity's approximate equality (squared distance under 1e-10). </summary>
		public static bool operator ==( Vector3 a, Vector3 b ) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=( Vector3 a, Vector3 b ) { return !(a == b); }
		public override bool Equals( object o ) { return o is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	[Serializable]
	public struct Vector4 {
		public float x, y, z, w;
		public Vector4( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	[Serializable]
	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis( float angle, Vector3 axis ) {
			axis = axis.normalized;
			var h = angle * Mathf.Deg2Rad * 0.5f; var s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}
		/// <summary> Unity's order: z, then x, then y. </summary>
		public static Quaternion Euler( float ex, float ey, float ez ) {
			return AngleAxis(ey, Vector3.up) * AngleAxis(ex, Vector3.right) * AngleAxis(ez, Vector3.forward);
		}
		public static Quaternion Euler( Vector3 e ) { return Euler(e.x, e.y, e.z); }
		public static Quaternion LookRotation( Vector3 forward, Vector3 up ) {
			forward = forward.normalized;
			// A zero forward gives identity without any message; Unity also returns identity but
			// logs that the viewing vector is zero.
			if( forward.sqrMagnitude < 1e-10f ) return identity;
			var right = Vector3.Cross(up, forward).normalized;
			if( right.sqrMagnitude < 1e-10f ) right = Vector3.right;
			up = Vector3.Cross(forward, right);
			return FromBasis(right, up, forward);
		}
		public static Quaternion LookRotation( Vector3 forward ) { return LookRotation(forward, Vector3.up); }

		static Quaternion FromBasis( Vector3 r, Vector3 u, Vector3 f ) {
			float trace = r.x + u.y + f.z; Quaternion q;
			if( trace > 0 ) {
				var s = (float)Math.Sqrt(trace + 1) * 2;
				q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			} else if( r.x > u.y && r.x > f.z ) {
				var s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				q = new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			} else if( u.y > f.z ) {
				var s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				q = new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			} else {
				var s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
				q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, 0.25f * s, (r.y - u.x) / s);
			}
			return q;
		}

		public Vector3 eulerAngles {
			get {
				// Inverse of Euler(): y, x, z order.
				var f = this * Vector3.forward; var u = this * Vector3.up;
				float ex = (float)Math.Asin(Mathf.Clamp(-f.y, -1, 1)) * Mathf.Rad2Deg;
				float ey = (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg;
				var noYX = Inverse(Euler(ex, ey, 0)) * u;
				float ez = (float)Math.Atan2(-noYX.x, noYX.y) * Mathf.Rad2Deg;
				return new Vector3(Mathf.Repeat(ex, 360), Mathf.Repeat(ey, 360), Mathf.Repeat(ez, 360));
			}
			set { this = Euler(value); }
		}
		public static Quaternion Inverse( Quaternion q ) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		public static Quaternion Lerp( Quaternion a, Quaternion b, float t ) { return Slerp(a, b, t); }
		/// <summary>
		/// This blends the components linearly and renormalizes, which is what Unity's Lerp does,
		/// not its Slerp. Unity's Slerp turns at a constant angular rate, so results differ for
		/// large angles. For example, from identity to 180 degrees about y at t = 0.25, r is (0,
		/// 0.25, 0, 0.75) and normalizes to about 36.9 degrees here, where Unity gives 45.
		/// </summary>
		public static Quaternion Slerp( Quaternion a, Quaternion b, float t ) {
			t = Mathf.Clamp01(t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if( dot < 0 ) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
			var r = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			var m = (float)Math.Sqrt(r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w);
			return new Quaternion(r.x / m, r.y / m, r.z / m, r.w / m);
		}
		public static Quaternion operator *( Quaternion a, Quaternion b ) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *( Quaternion q, Vector3 v ) {
			var u = new Vector3(q.x, q.y, q.z);
			var t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
		public static bool operator ==( Quaternion a, Quaternion b ) { return Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.999999f; }
		public static bool operator !=( Quaternion a, Quaternion b ) { return !(a == b); }
		public override bool Equals( object o ) { return o is Quaternion q && this == q; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode() ^ w.GetHashCode(); }
	}

	/// <summary> Translation, rotation and scale as one affine matrix (row-major m[row, col]). </summary>
	public struct Matrix4x4 {
		readonly float[,] m;
		Matrix4x4( float[,] m ) { this.m = m; }
		/// <summary>
		/// A default Matrix4x4 has no array and reads as identity here, while Unity's default
		/// Matrix4x4 is all zeros.
		/// </summary>
		public float this[int r, int c] { get { return m == null ? (r == c ? 1 : 0) : m[r, c]; } }
		public static Matrix4x4 identity { get { return new Matrix4x4(new float[,] { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } }); } }
		public static Matrix4x4 TRS( Vector3 t, Quaternion r, Vector3 s ) {
			var cx = r * new Vector3(s.x, 0, 0); var cy = r * new Vector3(0, s.y, 0); var cz = r * new Vector3(0, 0, s.z);
			return new Matrix4x4(new float[,] { { cx.x, cy.x, cz.x, t.x }, { cx.y, cy.y, cz.y, t.y }, { cx.z, cy.z, cz.z, t.z }, { 0, 0, 0, 1 } });
		}
		public static Matrix4x4 operator *( Matrix4x4 a, Matrix4x4 b ) {
			var r = new float[4, 4];
			for( int i = 0; i < 4; i++ )
				for( int j = 0; j < 4; j++ ) {
					float s = 0;
					for( int k = 0; k < 4; k++ ) s += a[i, k] * b[k, j];
					r[i, j] = s;
				}
			return new Matrix4x4(r);
		}
		public Vector3 MultiplyPoint3x4( Vector3 p ) {
			return new Vector3(this[0, 0] * p.x + this[0, 1] * p.y + this[0, 2] * p.z + this[0, 3],
				this[1, 0] * p.x + this[1, 1] * p.y + this[1, 2] * p.z + this[1, 3],
				this[2, 0] * p.x + this[2, 1] * p.y + this[2, 2] * p.z + this[2, 3]);
		}
		/// <summary>
		/// Row 3 is ignored, so no perspective divide happens; Unity's MultiplyPoint divides by the
		/// projected w, so the results agree only for affine matrices.
		/// </summary>
		public Vector3 MultiplyPoint( Vector3 p ) { return MultiplyPoint3x4(p); }
		public Vector3 MultiplyVector( Vector3 p ) {
			return new Vector3(this[0, 0] * p.x + this[0, 1] * p.y + this[0, 2] * p.z,
				this[1, 0] * p.x + this[1, 1] * p.y + this[1, 2] * p.z,
				this[2, 0] * p.x + this[2, 1] * p.y + this[2, 2] * p.z);
		}
		/// <summary> Inverse of an affine matrix (3x3 part inverted by cofactors). </summary>
		public Matrix4x4 inverse {
			// The bottom row is never read and is always set to 0, 0, 0, 1, so a projective matrix
			// is inverted as if it were affine, unlike Unity's full 4x4 inverse.
			get {
				float a = this[0, 0], b = this[0, 1], c = this[0, 2], d = this[1, 0], e = this[1, 1], f = this[1, 2], g = this[2, 0], h = this[2, 1], k = this[2, 2];
				float det = a * (e * k - f * h) - b * (d * k - f * g) + c * (d * h - e * g);
				if( Math.Abs(det) < 1e-12f ) return identity;
				float id = 1 / det;
				var r = new float[4, 4];
				r[0, 0] = (e * k - f * h) * id; r[0, 1] = (c * h - b * k) * id; r[0, 2] = (b * f - c * e) * id;
				r[1, 0] = (f * g - d * k) * id; r[1, 1] = (a * k - c * g) * id; r[1, 2] = (c * d - a * f) * id;
				r[2, 0] = (d * h - e * g) * id; r[2, 1] = (b * g - a * h) * id; r[2, 2] = (a * e - b * d) * id;
				var t = new Vector3(this[0, 3], this[1, 3], this[2, 3]);
				for( int i = 0; i < 3; i++ ) r[i, 3] = -(r[i, 0] * t.x + r[i, 1] * t.y + r[i, 2] * t.z);
				r[3, 3] = 1;
				return new Matrix4x4(r);
			}
		}
	}

	[Serializable]
	public struct Color {
		public float r, g, b, a;
		public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color( float r, float g, float b ) : this(r, g, b, 1) { }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public static Color Lerp( Color a, Color b, float t ) {
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public static Color operator *( Color c, float d ) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
		public static Color operator *( float d, Color c ) { return c * d; }
		public static Color operator /( Color c, float d ) { return new Color(c.r / d, c.g / d, c.b / d, c.a / d); }
		public static Color operator *( Color c, Color d ) { return new Color(c.r * d.r, c.g * d.g, c.b * d.b, c.a * d.a); }
		public static Color operator -( Color c, Color d ) { return new Color(c.r - d.r, c.g - d.g, c.b - d.b, c.a - d.a); }
		public static Color operator +( Color c, Color d ) { return new Color(c.r + d.r, c.g + d.g, c.b + d.b, c.a + d.a); }
		/// <summary>
		/// Each channel is compared exactly, unlike Unity, where Color == compares the colors as
		/// Vector4 values and treats them as equal when their squared distance is under 1e-10.
		/// </summary>
		public static bool operator ==( Color a, Color b ) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
		public static bool operator !=( Color a, Color b ) { return !(a == b); }
		public static implicit operator Color( Color32 c ) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		public override bool Equals( object o ) { return o is Color c && this == c; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	[Serializable]
	public struct Color32 {
		public byte r, g, b, a;
		public Color32( byte r, byte g, byte b, byte a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color32( Color c ) {
			return new Color32((byte)Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255), (byte)Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255),
				(byte)Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255), (byte)Mathf.RoundToInt(Mathf.Clamp01(c.a) * 255));
		}
	}

	[Serializable]
	public struct Rect {
		public float x, y, width, height;
		public Rect( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
		public Vector2 size { get { return new Vector2(width, height); } }
		public bool Contains( Vector2 p ) { return p.x >= x && p.x < xMax && p.y >= y && p.y < yMax; }
	}

	public struct Bounds {
		public Vector3 center, extents;
		public Bounds( Vector3 center, Vector3 size ) { this.center = center; extents = size * 0.5f; }
		public Vector3 size { get { return extents * 2; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Intersects( Bounds o ) {
			return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
		}
		public bool Contains( Vector3 p ) {
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray( Vector3 origin, Vector3 direction ) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint( float d ) { return origin + direction * d; }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Epsilon = float.Epsilon;
		public static float Abs( float f ) { return Math.Abs(f); }
		public static int Abs( int f ) { return Math.Abs(f); }
		public static float Min( float a, float b ) { return a < b ? a : b; }
		public static int Min( int a, int b ) { return a < b ? a : b; }
		public static float Max( float a, float b ) { return a > b ? a : b; }
		public static int Max( int a, int b ) { return a > b ? a : b; }
		/// <summary>
		/// An empty array throws IndexOutOfRangeException here, where Unity's params Mathf.Min and
		/// Max return 0 when given no values.
		/// </summary>
		public static float Min( params float[] v ) { float r = v[0]; foreach( var x in v ) r = Math.Min(r, x); return r; }
		public static float Max( params float[] v ) { float r = v[0]; foreach( var x in v ) r = Math.Max(r, x); return r; }
		public static float Floor( float f ) { return (float)Math.Floor(f); }
		public static float Ceil( float f ) { return (float)Math.Ceiling(f); }
		public static float Round( float f ) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static int FloorToInt( float f ) { return (int)Math.Floor(f); }
		public static int CeilToInt( float f ) { return (int)Math.Ceiling(f); }
		public static int RoundToInt( float f ) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float Sqrt( float f ) { return (float)Math.Sqrt(f); }
		public static float Pow( float f, float p ) { return (float)Math.Pow(f, p); }
		public static float Sin( float f ) { return (float)Math.Sin(f); }
		public static float Cos( float f ) { return (float)Math.Cos(f); }
		public static float Atan2( float y, float x ) { return (float)Math.Atan2(y, x); }
		public static float Sign( float f ) { return f >= 0 ? 1f : -1f; }
		public static float Clamp( float v, float min, float max ) { return v < min ? min : v > max ? max : v; }
		public static int Clamp( int v, int min, int max ) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01( float v ) { return Clamp(v, 0, 1); }
		public static float Lerp( float a, float b, float t ) { return a + (b - a) * Clamp01(t); }
		public static float InverseLerp( float a, float b, float v ) { return a != b ? Clamp01((v - a) / (b - a)) : 0; }
		public static float Repeat( float t, float length ) { return Clamp(t - Floor(t / length) * length, 0, length); }
		public static float PingPong( float t, float length ) { t = Repeat(t, length * 2); return length - Abs(t - length); }
		public static float DeltaAngle( float current, float target ) {
			var d = Repeat(target - current, 360); if( d > 180 ) d -= 360; return d;
		}
		public static float LerpAngle( float a, float b, float t ) { return a + DeltaAngle(a, b) * Clamp01(t); }
		public static float MoveTowards( float current, float target, float maxDelta ) {
			return Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
		}
		public static bool Approximately( float a, float b ) {
			return Abs(b - a) < Max(1e-6f * Max(Abs(a), Abs(b)), Epsilon * 8);
		}
		/// <summary> Critically damped spring toward target (Game Programming Gems 4). </summary>
		public static float SmoothDamp( float current, float target, ref float velocity, float smoothTime ) {
			return SmoothDamp(current, target, ref velocity, smoothTime, Infinity, Time.deltaTime);
		}
		public static float SmoothDamp( float current, float target, ref float velocity, float smoothTime, float maxSpeed ) {
			return SmoothDamp(current, target, ref velocity, smoothTime, maxSpeed, Time.deltaTime);
		}
		public static float SmoothDamp( float current, float target, ref float velocity, float smoothTime, float maxSpeed, float deltaTime ) {
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime, x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target, originalTo = target, maxChange = maxSpeed * smoothTime;
			change = Clamp(change, -maxChange, maxChange);
			target = current - change;
			float temp = (velocity + omega * change) * deltaTime;
			velocity = (velocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if( originalTo - current > 0 == output > originalTo ) {
				output = originalTo;
				velocity = deltaTime > 0 ? (output - originalTo) / deltaTime : 0;
			}
			return output;
		}
	}

	/// <summary> Unity's Random: seedable (InitState or seed), Range(int, int) excludes max. </summary>
	public static class Random {
		/// <summary>
		/// Seeded with 0, so every run yields the same sequence until InitState or seed is set;
		/// Unity seeds from a varying value at startup.
		/// </summary>
		static System.Random _rng = new System.Random(0);
		public static void InitState( int seed ) { _rng = new System.Random(seed); }
		public static int seed { set { InitState(value); } }
		public static float value { get { return (float)_rng.NextDouble(); } }
		public static int Range( int min, int max ) { return max <= min ? min : _rng.Next(min, max); }
		/// <summary>
		/// NextDouble stays below 1, so max is never returned, while Unity's float Range can return
		/// max.
		/// </summary>
		public static float Range( float min, float max ) { return min + (float)_rng.NextDouble() * (max - min); }
		public static Vector2 insideUnitCircle {
			get {
				var a = value * 2 * Mathf.PI; var r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
			}
		}
		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do { v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); } while( v.sqrMagnitude > 1 );
				return v;
			}
		}
	}
}
