// Stand-in for the Unity engine's vector and rotation types (UnityEngine). Not Unity's code.
using System;

namespace UnityEngine {
	/// <summary>
	/// A 2D vector.
	/// </summary>
	public struct Vector2 {
		/// <summary>
		/// Components.
		/// </summary>
		public float x, y;

		/// <summary>
		/// A vector of these components.
		/// </summary>
		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// A 3D vector.
	/// </summary>
	public struct Vector3 {
		/// <summary>
		/// Components.
		/// </summary>
		public float x, y, z;
		/// <summary>
		/// (0, 1, 0).
		/// </summary>
		public static readonly Vector3 up = new Vector3 (0f, 1f, 0f);

		/// <summary>
		/// A vector of these components.
		/// </summary>
		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Sum.
		/// </summary>
		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}
		/// <summary>
		/// Difference.
		/// </summary>
		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
		/// <summary>
		/// Scaled by a number.
		/// </summary>
		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
		/// <summary>
		/// Dot product.
		/// </summary>
		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
		/// <summary>
		/// Cross product.
		/// </summary>
		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		/// <summary>
		/// Unsigned angle between two vectors in degrees, 0 when one is zero.
		/// </summary>
		public static float Angle (Vector3 from, Vector3 to) {
			float length = (float)Math.Sqrt (Dot (from, from) * Dot (to, to));
			if (length == 0f) {
				return 0f;
			}
			return (float)(Math.Acos (Math.Clamp (Dot (from, to) / length, -1f, 1f)) * 180.0 / Math.PI);
		}
		/// <summary>
		/// "(x, y, z)".
		/// </summary>
		public override string ToString () {
			return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	/// <summary>
	/// A rotation.
	/// </summary>
	public struct Quaternion {
		/// <summary>
		/// Components.
		/// </summary>
		public float x, y, z, w;
		/// <summary>
		/// No rotation.
		/// </summary>
		public static readonly Quaternion identity = new Quaternion (0f, 0f, 0f, 1f);

		/// <summary>
		/// A quaternion of these components.
		/// </summary>
		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>
		/// Turns z degrees about z, then x about x, then y about y.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis (y, 0f, 1f, 0f) * AngleAxis (x, 1f, 0f, 0f) * AngleAxis (z, 0f, 0f, 1f);
		}
		/// <summary>
		/// A turn of angle degrees about a unit axis.
		/// </summary>
		static Quaternion AngleAxis (float angle, float axisX, float axisY, float axisZ) {
			double half = angle * Math.PI / 360.0;
			float sin = (float)Math.Sin (half);
			return new Quaternion (axisX * sin, axisY * sin, axisZ * sin, (float)Math.Cos (half));
		}
		/// <summary>
		/// The opposite turn.
		/// </summary>
		public static Quaternion Inverse (Quaternion q) {
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}
		/// <summary>
		/// Turn b, then a.
		/// </summary>
		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		/// <summary>
		/// The vector turned.
		/// </summary>
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 axis = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (axis, v) * 2f;
			return v + t * q.w + Vector3.Cross (axis, t);
		}
	}
}
