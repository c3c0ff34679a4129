// Stands in for the Unity engine (part 6): vectors, colour, bounds, Mathf and Random.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A 3D vector (positions, scales, angles).
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		/// <summary>A vector of the three values.</summary>
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		/// <summary>Component-wise difference.</summary>
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		/// <summary>A Vector2 becomes (x, y, 0).</summary>
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		internal static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		internal static Vector3 Sub(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		/// <summary>"(x, y, z)" with one decimal, as Unity prints it.</summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	/// <summary>
	/// A 2D vector (touch positions, offsets).
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		/// <summary>A vector of the two values.</summary>
		public Vector2(float x, float y) { this.x = x; this.y = y; }

		/// <summary>Component-wise difference.</summary>
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

		/// <summary>"(x, y)" with one decimal, as Unity prints it.</summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}

	/// <summary>
	/// An RGBA colour with components 0..1.
	/// </summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		/// <summary>A colour of the four values.</summary>
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		/// <summary>An opaque colour (a = 1).</summary>
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		/// <summary>"RGBA(r, g, b, a)" with three decimals, as Unity prints it.</summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	/// <summary>
	/// An axis-aligned box.
	/// </summary>
	public struct Bounds
	{
		private Vector3 centre;
		private Vector3 boxSize;

		/// <summary>A box of that centre and size.</summary>
		public Bounds(Vector3 center, Vector3 size) { centre = center; boxSize = size; }

		/// <summary>Full size of the box.</summary>
		public Vector3 size { get { return boxSize; } }

		/// <summary>Smallest corner.</summary>
		public Vector3 min { get { return new Vector3(centre.x - boxSize.x / 2, centre.y - boxSize.y / 2, centre.z - boxSize.z / 2); } }

		/// <summary>Largest corner.</summary>
		public Vector3 max { get { return new Vector3(centre.x + boxSize.x / 2, centre.y + boxSize.y / 2, centre.z + boxSize.z / 2); } }
	}

	/// <summary>
	/// A ray from a screen point (only its x and y matter to Physics.Raycast).
	/// </summary>
	public struct Ray
	{
		/// <summary>Where the ray starts.</summary>
		internal Vector3 origin;

		internal Ray(Vector3 origin) { this.origin = origin; }
	}

	/// <summary>
	/// What Physics.Raycast hit.
	/// </summary>
	public struct RaycastHit
	{
		/// <summary>The collider that was hit.</summary>
		public Collider collider { get; internal set; }
	}

	/// <summary>
	/// Float helpers.
	/// </summary>
	public static class Mathf
	{
		/// <summary>Positive infinity.</summary>
		public const float Infinity = float.PositiveInfinity;

		/// <summary>Linear blend from a to b, t clamped to 0..1.</summary>
		public static float Lerp(float a, float b, float t)
		{
			t = t < 0 ? 0 : (t > 1 ? 1 : t);
			return a + (b - a) * t;
		}

		/// <summary>Absolute value.</summary>
		public static float Abs(float f) { return Math.Abs(f); }

		/// <summary>The smaller of two integers.</summary>
		public static int Min(int a, int b) { return a < b ? a : b; }

		/// <summary>Smallest integer not below f.</summary>
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
	}

	/// <summary>
	/// Random numbers from a fixed seed, so runs repeat exactly (EngineLoop.Reset reseeds).
	/// </summary>
	public static class Random
	{
		private static System.Random rng = new System.Random(0);

		/// <summary>A float between min and max.</summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

		internal static void Seed() { rng = new System.Random(0); }
	}
}
