// Stand-in for the Unity engine's value types: only the members that the scripts call.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Here == compares each field exactly, as a record's equality does. Unity's Vector2 and
	/// Vector3 == operators also count vectors a tiny distance apart as equal.
	/// </summary>
	public record struct Vector2 (float x, float y)
	{
		public float magnitude => MathF.Sqrt (x * x + y * y);
		public Vector2 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator * (Vector2 a, float f) => new Vector2 (a.x * f, a.y * f);
		public override string ToString () => $"({x:0.00}, {y:0.00})";
	}

	public record struct Vector3 (float x, float y, float z)
	{
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator - (Vector3 a) => a * -1;
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public override string ToString () => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public record struct Quaternion (float x, float y, float z, float w)
	{
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);
	}

	public record struct Rect (float x, float y, float width, float height);

	public record struct Color (float r, float g, float b, float a);

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0f, 1f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		// The maximum is excluded, as for Unity's int Range.
		public static int Range (int min, int max) => random.Next (min, max);
	}
}
