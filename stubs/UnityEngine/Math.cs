// Stand-in for Unity's maths types (Vector3, Quaternion, Color, Mathf, Random): the members the
// scripts call, with Unity's conventions (left-handed axes, Euler angles applied Z, then X, then Y).
using System;
using System.Globalization;

namespace UnityEngine {

	/// <summary>
	/// Drops trailing zeros and keeps up to three decimals in the invariant culture, so the tests
	/// can match "(1, 0.5, 1)"; Unity prints each component with a fixed count of decimals.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		public override string ToString () { return "(" + Mathf.Text (x) + ", " + Mathf.Text (y) + ", " + Mathf.Text (z) + ")"; }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		static Quaternion Axis (float degrees, float ax, float ay, float az) {
			float s = (float)Math.Sin (degrees * Mathf.Deg2Rad / 2);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (degrees * Mathf.Deg2Rad / 2));
		}

		public static Quaternion Euler (float x, float y, float z) { return Axis (y, 0, 1, 0) * Axis (x, 1, 0, 0) * Axis (z, 0, 0, 1); }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}

		public Vector3 eulerAngles {
			get {
				float ex = (float)Math.Asin (Math.Clamp (-2 * (y * z - w * x), -1, 1));
				float ey = (float)Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float ez = (float)Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3 (Mathf.Degrees (ex), Mathf.Degrees (ey), Mathf.Degrees (ez));
			}
		}

		/// <summary>
		/// Prints the Euler angles, rounded by Mathf.Degrees, where Unity's Quaternion prints its
		/// x, y, z and w components.
		/// </summary>
		public override string ToString () { return eulerAngles.ToString (); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color magenta { get { return new Color (1, 0, 1, 1); } }
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);
		public const float NegativeInfinity = float.NegativeInfinity;

		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Asin (float f) { return (float)Math.Asin (f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Clamp01 (float f) { return Math.Clamp (f, 0, 1); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }

		// An angle in radians as degrees from 0 to 360, as Unity shows them.
		internal static float Degrees (float radians) {
			float d = (float)Math.Round (radians * Rad2Deg, 3) % 360;
			return (d < 0 ? d + 360 : d) + 0f;
		}

		internal static string Text (float f) { return f.ToString ("0.###", CultureInfo.InvariantCulture); }
	}

	public static class Random {
		/// <summary>
		/// Seeded with 1, so every run draws the same values; Unity's Random starts from a
		/// different seed each run.
		/// </summary>
		internal static System.Random generator = new System.Random (1);

		public static float value { get { return (float)generator.NextDouble (); } }
	}
}
