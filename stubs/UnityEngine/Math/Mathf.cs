// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: Mathf, the float maths helpers.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float NegativeInfinity = float.NegativeInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Tan(float f) => (float)Math.Tan(f);
		public static float Asin(float f) => (float)Math.Asin(f);
		public static float Acos(float f) => (float)Math.Acos(f);
		public static float Atan(float f) => (float)Math.Atan(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int value) => Math.Abs(value);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Exp(float power) => (float)Math.Exp(power);
		public static float Log(float f) => (float)Math.Log(f);
		public static float Log(float f, float p) => (float)Math.Log(f, p);
		public static float Log10(float f) => (float)Math.Log10(f);

		public static float Min(float a, float b) => a < b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;

		public static float Min(params float[] values)
		{
			if (values.Length == 0) return 0f;
			float m = values[0];
			for (int i = 1; i < values.Length; i++) if (values[i] < m) m = values[i];
			return m;
		}

		public static int Min(params int[] values)
		{
			if (values.Length == 0) return 0;
			int m = values[0];
			for (int i = 1; i < values.Length; i++) if (values[i] < m) m = values[i];
			return m;
		}

		public static float Max(params float[] values)
		{
			if (values.Length == 0) return 0f;
			float m = values[0];
			for (int i = 1; i < values.Length; i++) if (values[i] > m) m = values[i];
			return m;
		}

		public static int Max(params int[] values)
		{
			if (values.Length == 0) return 0;
			int m = values[0];
			for (int i = 1; i < values.Length; i++) if (values[i] > m) m = values[i];
			return m;
		}

		public static float Sign(float f) => f >= 0f ? 1f : -1f;

		public static float Clamp(float value, float min, float max)
		{
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}

		public static int Clamp(int value, int min, int max)
		{
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}

		public static float Clamp01(float value) => value < 0f ? 0f : (value > 1f ? 1f : value);

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float LerpUnclamped(float a, float b, float t) => a + (b - a) * t;

		public static float LerpAngle(float a, float b, float t)
		{
			float delta = Repeat(b - a, 360f);
			if (delta > 180f) delta -= 360f;
			return a + delta * Clamp01(t);
		}

		public static float InverseLerp(float a, float b, float value)
		{
			if (a == b) return 0f;
			return Clamp01((value - a) / (b - a));
		}

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Math.Abs(target - current) <= maxDelta) return target;
			return current + Sign(target - current) * maxDelta;
		}

		public static float DeltaAngle(float current, float target)
		{
			float delta = Repeat(target - current, 360f);
			if (delta > 180f) delta -= 360f;
			return delta;
		}

		public static float MoveTowardsAngle(float current, float target, float maxDelta)
		{
			float delta = DeltaAngle(current, target);
			if (-maxDelta < delta && delta < maxDelta) return target;
			return MoveTowards(current, current + delta, maxDelta);
		}

		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp01(t);
			t = t * t * (3f - 2f * t);
			return from + (to - from) * t;
		}

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
			=> SmoothDamp(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed)
			=> SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);

		// A critically damped spring, solved approximately for the step (the well-known game-maths form).
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Max(0.0001f, smoothTime);
			// A zero or negative step returns current at once and leaves currentVelocity as it
			// was; Unity has no such check and runs the spring step for any deltaTime.
			if (deltaTime <= 0f) return current;
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float goal = target;
			float maxChange = maxSpeed * smoothTime;
			float change = Clamp(current - target, -maxChange, maxChange);
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			float result = target + (change + temp) * decay;
			if ((goal - current > 0f) == (result > goal))
			{
				result = goal;
				currentVelocity = (result - goal) / deltaTime;
			}
			return result;
		}

		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			target = current + DeltaAngle(current, target);
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, deltaTime);
		}

		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
			=> SmoothDampAngle(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);

		public static bool Approximately(float a, float b)
			=> Math.Abs(b - a) < Max(1e-6f * Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);

		public static float Round(float f) => (float)Math.Round(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static float Ceil(float f) => (float)Math.Ceiling(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);

		public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0f, length);

		public static float PingPong(float t, float length)
		{
			t = Repeat(t, length * 2f);
			return length - Math.Abs(t - length);
		}

		public static bool IsPowerOfTwo(int value) => value > 0 && (value & (value - 1)) == 0;

		public static int NextPowerOfTwo(int value)
		{
			if (value <= 0) return 0;
			int p = 1;
			while (p < value && p > 0) p <<= 1;
			return p;
		}

		public static int ClosestPowerOfTwo(int value)
		{
			int next = NextPowerOfTwo(value);
			int prev = next >> 1;
			if (prev == 0) return next;
			return value - prev < next - value ? prev : next;
		}

		public static float GammaToLinearSpace(float value)
			=> value <= 0.04045f ? value / 12.92f : Pow((value + 0.055f) / 1.055f, 2.4f);

		public static float LinearToGammaSpace(float value)
			=> value <= 0.0031308f ? value * 12.92f : 1.055f * Pow(value, 1f / 2.4f) - 0.055f;

		// Gradient noise on an integer lattice: a fixed shuffled table picks one of eight unit gradients per corner,
		// blended with a quintic fade. Result mapped to 0..1 (0.5 at lattice points).
		static readonly int[] perm = BuildPermutation();

		static int[] BuildPermutation()
		{
			var p = new int[512];
			for (int i = 0; i < 256; i++) p[i] = i;
			uint s = 0x2545F491u;
			for (int i = 255; i > 0; i--)
			{
				s ^= s << 13; s ^= s >> 17; s ^= s << 5;
				int j = (int)(s % (uint)(i + 1));
				int tmp = p[i]; p[i] = p[j]; p[j] = tmp;
			}
			for (int i = 0; i < 256; i++) p[256 + i] = p[i];
			return p;
		}

		static float Grad(int hash, float x, float y)
		{
			const float d = 0.70710678f;
			switch (hash & 7)
			{
				case 0: return x;
				case 1: return -x;
				case 2: return y;
				case 3: return -y;
				case 4: return (x + y) * d;
				case 5: return (x - y) * d;
				case 6: return (-x + y) * d;
				default: return (-x - y) * d;
			}
		}

		static float Fade(float t) => t * t * t * (t * (t * 6f - 15f) + 10f);

		/// <summary>
		/// The values come from this stub's own shuffled table and eight gradients, so they do not
		/// match Unity's PerlinNoise at the same point. The final clamp keeps every result within
		/// 0..1, while Unity's result can fall slightly below 0 or above 1.
		/// </summary>
		public static float PerlinNoise(float x, float y)
		{
			double fx = Math.Floor(x), fy = Math.Floor(y);
			int xi = (int)((long)fx & 255), yi = (int)((long)fy & 255);
			float xf = (float)(x - fx), yf = (float)(y - fy);
			float u = Fade(xf), v = Fade(yf);
			int aa = perm[perm[xi] + yi], ab = perm[perm[xi] + yi + 1];
			int ba = perm[perm[xi + 1] + yi], bb = perm[perm[xi + 1] + yi + 1];
			float x1 = LerpUnclamped(Grad(aa, xf, yf), Grad(ba, xf - 1f, yf), u);
			float x2 = LerpUnclamped(Grad(ab, xf, yf - 1f), Grad(bb, xf - 1f, yf - 1f), u);
			float n = LerpUnclamped(x1, x2, v); // about -0.71..0.71
			return Clamp01(n * 0.70710678f + 0.5f);
		}
	}
}
