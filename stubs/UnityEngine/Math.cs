// Stand-in for the UnityEngine value types that the scripts use; vector and rotation math goes
// through System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString() => $"({x}, {y})";
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }

		internal N.Vector3 numerics => new N.Vector3(x, y, z);
		public static Vector3 zero => new Vector3();
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		/// <summary>A vector too short to have a direction normalizes to zero.</summary>
		public Vector3 normalized => numerics.Length() < 1e-5f ? zero : new Vector3(N.Vector3.Normalize(numerics));

		public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.numerics, b.numerics);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.numerics + b.numerics);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.numerics - b.numerics);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.numerics * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		/// <summary>
		/// Compares components exactly, unlike Unity, whose == treats vectors within about 1e-5 of
		/// each other as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => a.numerics == b.numerics;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => numerics.GetHashCode();
	}

	public struct Quaternion
	{
		N.Quaternion value;

		Quaternion(N.Quaternion value)
		{
			this.value = value;
		}

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		/// <summary>Turns forward (0, 0, 1) onto the given direction, up kept up; a zero vector gives identity.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			if (f == Vector3.zero)
				return identity;
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(f.x, f.z), MathF.Asin(-f.y), 0));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.value, b.value, Math.Clamp(t, 0, 1)));
		public static Vector3 operator *(Quaternion rotation, Vector3 v) => new Vector3(N.Vector3.Transform(v.numerics, rotation.value));
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color yellow => new Color(1, 1, 0, 1);
	}

	/// <summary>
	/// Only three keys, numbered 0 to 2. Unity's KeyCode has many more, with E and F at their
	/// lowercase character codes.
	/// </summary>
	public enum KeyCode
	{
		E,
		F,
		Escape
	}
}
