// Stand-in for the Unity engine (UnityEngine): the value types and Mathf that the game's scripts
// and the host call, with Unity's conventions (degrees, y up, Euler angles applied z, x, then y).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);

		public static Vector2 operator / (Vector2 a, float d) => new Vector2 (a.x / d, a.y / d);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right => new Vector3 (1, 0, 0);

		public static Vector3 up => new Vector3 (0, 1, 0);

		public static Vector3 forward => new Vector3 (0, 0, 1);

		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		internal static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		/// <summary>
		/// Trailing zeros are dropped here, so the camera's start prints as (0, 10, -30); Unity
		/// prints a fixed number of decimals for each axis.
		/// </summary>
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public static Quaternion Euler (float x, float y, float z) => Axis (y, Vector3.up) * Axis (x, Vector3.right) * Axis (z, Vector3.forward);

		public static Quaternion Euler (Vector3 euler) => Euler (euler.x, euler.y, euler.z);

		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		static Quaternion Axis (float degrees, Vector3 axis)
		{
			float half = degrees * Mathf.Deg2Rad / 2;
			axis = axis * MathF.Sin (half);
			return new Quaternion (axis.x, axis.y, axis.z, MathF.Cos (half));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 axis = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (axis, v) * 2;
			return v + t * q.w + Vector3.Cross (axis, t);
		}

		/// <summary>
		/// Read back from the rotated axes; looking straight up or down, the roll is taken as 0.
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
				float pitch = MathF.Asin (Math.Clamp (-f.y, -1, 1));
				if (Math.Abs (f.y) > 0.9999f)
					return new Vector3 (Degrees (pitch), Degrees (MathF.Atan2 (-r.z, r.x)), 0);
				return new Vector3 (Degrees (pitch), Degrees (MathF.Atan2 (f.x, f.z)), Degrees (MathF.Atan2 (r.y, u.y)));
			}
		}

		static float Degrees (float radians)
		{
			// Rounding to thousandths of a degree happens only in this stub; Unity returns the
			// angle unrounded.
			float degrees = MathF.Round (radians / Mathf.Deg2Rad, 3) % 360;
			return degrees < 0 ? degrees + 360 : degrees + 0f;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color (1, 1, 1, 1);

		public static Color yellow => new Color (1, 0.92f, 0.016f, 1);

		public static Color red => new Color (1, 0, 0, 1);

		public static Color green => new Color (0, 1, 0, 1);

		/// <summary>
		/// Channels print in the default number format here, as RGBA(1, 1, 1, 1); Unity prints
		/// three decimals, as RGBA(1.000, 1.000, 1.000, 1.000).
		/// </summary>
		public override string ToString () => $"RGBA({r}, {g}, {b}, {a})";
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;

		public static float Abs (float f) => Math.Abs (f);

		public static float Min (float a, float b) => Math.Min (a, b);

		public static float Floor (float f) => MathF.Floor (f);

		public static int RoundToInt (float f) => (int) MathF.Round (f);

		public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0, 1);

		/// <summary>
		/// Lerp along the shorter way round the circle.
		/// </summary>
		public static float LerpAngle (float a, float b, float t)
		{
			float delta = (b - a) - MathF.Floor ((b - a) / 360) * 360;
			if (delta > 180)
				delta -= 360;
			return a + delta * Math.Clamp (t, 0, 1);
		}
	}
}
