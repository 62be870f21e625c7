// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: UnityEngine.Random (a seeded xorshift128 generator).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Every draw advances one shared four-word xorshift state, so value, Range, the circle and
	/// sphere samples, rotation and ColorHSV all move the same sequence forward.
	/// </summary>
	public static class Random
	{
		static uint s0, s1, s2, s3;

		static Random() => InitState(Environment.TickCount ^ (int)DateTime.Now.Ticks);

		// The same seed gives the same sequence.
		public static void InitState(int seed)
		{
			// Spread the seed over the four words with a small mixing generator.
			ulong z = (ulong)(uint)seed + 0x9E3779B97F4A7C15UL;
			// Unity fills its four state words from the seed by a different rule, so a given seed
			// gives a different sequence here than it does in Unity.
			s0 = Mix(ref z); s1 = Mix(ref z); s2 = Mix(ref z); s3 = Mix(ref z);
			if ((s0 | s1 | s2 | s3) == 0) s0 = 1;
		}

		static uint Mix(ref ulong z)
		{
			z += 0x9E3779B97F4A7C15UL;
			ulong r = z;
			r = (r ^ (r >> 30)) * 0xBF58476D1CE4E5B9UL;
			r = (r ^ (r >> 27)) * 0x94D049BB133111EBUL;
			return (uint)((r ^ (r >> 31)) >> 16);
		}

		static uint Next()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1; s1 = s2; s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// 0..1, both ends included.
		public static float value => (Next() & 0x7FFFFFu) / 8388607f;

		// min inclusive, max exclusive; equal bounds give min; reversed bounds give (max, min].
		public static int Range(int minInclusive, int maxExclusive)
		{
			if (minInclusive < maxExclusive)
				return (int)(minInclusive + (long)(Next() % (uint)((long)maxExclusive - minInclusive)));
			if (minInclusive > maxExclusive)
				return (int)(minInclusive - (long)(Next() % (uint)((long)minInclusive - maxExclusive)));
			return minInclusive;
		}

		// Both ends included.
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = value * 2f * Mathf.PI;
				float r = (float)Math.Sqrt(value);
				return new Vector2((float)Math.Cos(angle) * r, (float)Math.Sin(angle) * r);
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f);
				float angle = value * 2f * Mathf.PI;
				float r = (float)Math.Sqrt(Math.Max(0f, 1f - z * z));
				return new Vector3((float)Math.Cos(angle) * r, (float)Math.Sin(angle) * r, z);
			}
		}

		public static Vector3 insideUnitSphere => onUnitSphere * (float)Math.Cbrt(value);

		// A rotation spread evenly over all orientations.
		public static Quaternion rotation
		{
			get
			{
				float u1 = value, u2 = value * 2f * Mathf.PI, u3 = value * 2f * Mathf.PI;
				float a = (float)Math.Sqrt(1f - u1), b = (float)Math.Sqrt(u1);
				return new Quaternion(a * (float)Math.Sin(u2), a * (float)Math.Cos(u2), b * (float)Math.Sin(u3), b * (float)Math.Cos(u3));
			}
		}

		public static Quaternion rotationUniform => rotation;

		public static Color ColorHSV() => ColorHSV(0f, 1f, 0f, 1f, 0f, 1f, 1f, 1f);
		public static Color ColorHSV(float hueMin, float hueMax) => ColorHSV(hueMin, hueMax, 0f, 1f, 0f, 1f, 1f, 1f);
		public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax)
			=> ColorHSV(hueMin, hueMax, saturationMin, saturationMax, 0f, 1f, 1f, 1f);
		public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax)
			=> ColorHSV(hueMin, hueMax, saturationMin, saturationMax, valueMin, valueMax, 1f, 1f);

		public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax, float alphaMin, float alphaMax)
		{
			float h = Mathf.Lerp(hueMin, hueMax, value);
			float s = Mathf.Lerp(saturationMin, saturationMax, value);
			float v = Mathf.Lerp(valueMin, valueMax, value);
			Color c = Color.HSVToRGB(h, s, v, true);
			c.a = Mathf.Lerp(alphaMin, alphaMax, value);
			return c;
		}
	}
}
