// Stand-in for the Unity engine's math types, with the engine's conventions: Euler angles turn z,
// then x, then y, and come back in 0 to 360 degrees.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0f);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) : this (x, y, 0f)
		{
		}

		/// <summary>
		/// Any index other than 0 or 1 gives z here; Unity's Vector3 throws for an index outside 0
		/// to 2.
		/// </summary>
		public float this [int index] { get { return index == 0 ? x : index == 1 ? y : z; } }

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }

		public static Vector3 one { get { return new Vector3 (1f, 1f, 1f); } }

		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }

		public static Vector3 right { get { return new Vector3 (1f, 0f, 0f); } }

		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }

		public float magnitude { get { return MathF.Sqrt (x * x + y * y + z * z); } }

		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator * (float d, Vector3 a)
		{
			return a * d;
		}

		public static Vector3 operator / (Vector3 a, float d)
		{
			return new Vector3 (a.x / d, a.y / d, a.z / d);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01 (t);
		}

		public static Vector3 Scale (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public override string ToString ()
		{
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0f, 0f, 0f, 1f); } }

		/// <summary>
		/// Private here, while Unity's Quaternion.AngleAxis is public.
		/// </summary>
		static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			float half = angle * Mathf.Deg2Rad / 2f;
			Vector3 v = axis * MathF.Sin (half);
			return new Quaternion (v.x, v.y, v.z, MathF.Cos (half));
		}

		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		}

		public static Quaternion Euler (Vector3 euler)
		{
			return Euler (euler.x, euler.y, euler.z);
		}

		public Vector3 eulerAngles {
			get {
				float sinX = Mathf.Clamp (2f * (w * x - y * z), -1f, 1f);
				float ex = MathF.Asin (sinX), ey, ez = 0f;
				if (MathF.Abs (sinX) > 0.9999f) {
					ey = MathF.Atan2 (-2f * (x * z - w * y), 1f - 2f * (y * y + z * z));
				} else {
					ey = MathF.Atan2 (2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
					ez = MathF.Atan2 (2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
				}
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		static float Degrees (float radians)
		{
			float degrees = radians * Mathf.Rad2Deg % 360f;
			return degrees < 0f ? degrees + 360f : degrees;
		}

		public static Quaternion Inverse (Quaternion q)
		{
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		static float Dot (Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		public static float Angle (Quaternion a, Quaternion b)
		{
			float dot = Mathf.Min (Mathf.Abs (Dot (a, b)), 1f);
			return dot > 0.999999f ? 0f : MathF.Acos (dot) * 2f * Mathf.Rad2Deg;
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			float sign = Dot (a, b) < 0f ? -1f : 1f;
			Quaternion q = new Quaternion (a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float length = MathF.Sqrt (Dot (q, q));
			return new Quaternion (q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}
	}

	/// <summary>
	/// A translation, rotation and scale, which is all that SetTRS makes.
	/// </summary>
	public struct Matrix4x4
	{
		Vector3 _translation;
		Quaternion _rotation;
		Vector3 _scale;

		public static Matrix4x4 identity { get { return new Matrix4x4 { _rotation = Quaternion.identity, _scale = Vector3.one }; } }

		public void SetTRS (Vector3 pos, Quaternion q, Vector3 s)
		{
			_translation = pos;
			_rotation = q;
			_scale = s;
		}

		public Vector3 MultiplyPoint (Vector3 point)
		{
			return _translation + MultiplyVector (point);
		}

		/// <summary>
		/// Scale is applied before rotation, and only these three parts are kept; Unity's Matrix4x4
		/// holds all sixteen entries and can hold any matrix.
		/// </summary>
		public Vector3 MultiplyVector (Vector3 vector)
		{
			return _rotation * Vector3.Scale (_scale, vector);
		}
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;

		public static float Abs (float f)
		{
			return MathF.Abs (f);
		}

		public static float Min (float a, float b)
		{
			return a < b ? a : b;
		}

		public static float Max (float a, float b)
		{
			return a > b ? a : b;
		}

		public static float Clamp (float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp01 (float value)
		{
			return Clamp (value, 0f, 1f);
		}

		public static float Ceil (float f)
		{
			return MathF.Ceiling (f);
		}

		public static int RoundToInt (float f)
		{
			return (int)MathF.Round (f);
		}

		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp01 (t);
		}

		public static float Asin (float f)
		{
			return MathF.Asin (f);
		}

		public static float Atan2 (float y, float x)
		{
			return MathF.Atan2 (y, x);
		}

		public static bool Approximately (float a, float b)
		{
			return Abs (b - a) < Max (1e-6f * Max (Abs (a), Abs (b)), float.Epsilon * 8f);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1f, 1f, 1f); } }

		public static Color red { get { return new Color (1f, 0f, 0f); } }

		public static Color cyan { get { return new Color (0f, 1f, 1f); } }
	}
}
