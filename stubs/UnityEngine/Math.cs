// A small stand-in for the Unity engine: vectors, rotations and rects, the maths handed on to
// System.Numerics.
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		/// <summary>
		/// Unity's Vector3 has no conversion to or from System.Numerics; these conversions let
		/// every operator here hand its maths on.
		/// </summary>
		public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
		public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return N.Vector3.Add(a, b); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return N.Vector3.Subtract(a, b); }
		public static Vector3 operator *(Vector3 a, float f) { return N.Vector3.Multiply(a, f); }
		// Equal within Unity's tolerance: a squared distance under 1e-10.
		public static bool operator ==(Vector3 a, Vector3 b) { return N.Vector3.DistanceSquared(a, b) < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return N.Vector3.Lerp(a, b, Math.Clamp(t, 0, 1)); }
		public static float Distance(Vector3 a, Vector3 b) { return N.Vector3.Distance(a, b); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity { get { return N.Quaternion.Identity; } }
		public static implicit operator N.Quaternion(Quaternion q) { return new N.Quaternion(q.x, q.y, q.z, q.w); }
		public static implicit operator Quaternion(N.Quaternion q) { return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W }; }
		// Unity's order: z, then x, then y, in degrees.
		public static Quaternion Euler(float x, float y, float z) {
			float r = MathF.PI / 180;
			return N.Quaternion.CreateFromYawPitchRoll(y * r, x * r, z * r);
		}
		public static Quaternion Euler(Vector3 v) { return Euler(v.x, v.y, v.z); }
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return N.Quaternion.Lerp(a, b, Math.Clamp(t, 0, 1)); }
		public static Quaternion Inverse(Quaternion q) { return N.Quaternion.Inverse(q); }
		public static Quaternion operator *(Quaternion a, Quaternion b) { return N.Quaternion.Multiply(a, b); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return N.Vector3.Transform(v, q); }
		// Equal within Unity's tolerance on the dot product.
		public static bool operator ==(Quaternion a, Quaternion b) { return N.Quaternion.Dot(a, b) > 0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return string.Format("[{0} {1} {2} {3}]", x, y, width, height); }
	}
}
