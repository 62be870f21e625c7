// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: Vector3 (left-handed, y up, z forward).
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Equality with == treats points closer than kEpsilon as equal while Equals compares each
	/// float exactly; the normalize, angle, slerp and rotate helpers fall back to zero, a plain
	/// lerp or AnyPerpendicular when a length or cross product is near zero.
	/// </summary>
	[Serializable]
	public struct Vector3 : IEquatable<Vector3>, IFormattable
	{
		public const float kEpsilon = 1e-5f;
		public const float kEpsilonNormalSqrt = 1e-15f;

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 down => new Vector3(0f, -1f, 0f);
		public static Vector3 left => new Vector3(-1f, 0f, 0f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 back => new Vector3(0f, 0f, -1f);
		public static Vector3 positiveInfinity => new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
		public static Vector3 negativeInfinity => new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);

		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return x;
					case 1: return y;
					case 2: return z;
					default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: x = value; break;
					case 1: y = value; break;
					case 2: z = value; break;
					default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
		}

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public float sqrMagnitude => x * x + y * y + z * z;
		public Vector3 normalized => Normalize(this);

		public void Set(float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }
		public void Scale(Vector3 scale) { x *= scale.x; y *= scale.y; z *= scale.z; }
		public void Normalize() { this = Normalize(this); }

		public static Vector3 Normalize(Vector3 value)
		{
			float mag = value.magnitude;
			return mag > kEpsilon ? value / mag : zero;
		}

		public static float Magnitude(Vector3 v) => v.magnitude;
		public static float SqrMagnitude(Vector3 v) => v.sqrMagnitude;
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public static Vector3 Cross(Vector3 a, Vector3 b)
			=> new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
		public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => LerpUnclamped(a, b, Mathf.Clamp01(t));
		public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
			=> new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float sq = d.sqrMagnitude;
			if (sq == 0f || (maxDistanceDelta >= 0f && sq <= maxDistanceDelta * maxDistanceDelta)) return target;
			return current + d / (float)Math.Sqrt(sq) * maxDistanceDelta;
		}

		public static Vector3 ClampMagnitude(Vector3 vector, float maxLength)
		{
			float sq = vector.sqrMagnitude;
			if (sq > maxLength * maxLength) return vector / (float)Math.Sqrt(sq) * maxLength;
			return vector;
		}

		public static float Angle(Vector3 from, Vector3 to)
		{
			float denom = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			if (denom < kEpsilonNormalSqrt) return 0f;
			float dot = Mathf.Clamp(Dot(from, to) / denom, -1f, 1f);
			return (float)Math.Acos(dot) * Mathf.Rad2Deg;
		}

		public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis)
		{
			float angle = Angle(from, to);
			return Dot(axis, Cross(from, to)) < 0f ? -angle : angle;
		}

		public static Vector3 Project(Vector3 vector, Vector3 onNormal)
		{
			float sq = onNormal.sqrMagnitude;
			if (sq < Mathf.Epsilon) return zero;
			return onNormal * (Dot(vector, onNormal) / sq);
		}

		public static Vector3 ProjectOnPlane(Vector3 vector, Vector3 planeNormal)
		{
			float sq = planeNormal.sqrMagnitude;
			if (sq < Mathf.Epsilon) return vector;
			return vector - planeNormal * (Dot(vector, planeNormal) / sq);
		}

		public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal)
			=> inDirection - inNormal * (2f * Dot(inNormal, inDirection));

		public static void OrthoNormalize(ref Vector3 normal, ref Vector3 tangent)
		{
			normal = Normalize(normal);
			tangent = Normalize(ProjectOnPlane(tangent, normal));
			if (tangent == zero) tangent = AnyPerpendicular(normal);
		}

		// A unit vector at right angles to a unit vector.
		internal static Vector3 AnyPerpendicular(Vector3 n)
		{
			Vector3 other = Math.Abs(n.x) < 0.9f ? right : up;
			return Normalize(Cross(n, other));
		}

		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) => SlerpUnclamped(a, b, Mathf.Clamp01(t));

		// Turns the direction of a towards b and blends the lengths.
		public static Vector3 SlerpUnclamped(Vector3 a, Vector3 b, float t)
		{
			float la = a.magnitude, lb = b.magnitude;
			if (la < kEpsilon || lb < kEpsilon) return LerpUnclamped(a, b, t);
			Vector3 na = a / la, nb = b / lb;
			float dot = Mathf.Clamp(Dot(na, nb), -1f, 1f);
			float angle = (float)Math.Acos(dot);
			float len = la + (lb - la) * t;
			if (angle < 1e-5f) return LerpUnclamped(na, nb, t).normalized * len;
			Vector3 axis = Cross(na, nb);
			axis = axis.sqrMagnitude < 1e-12f ? AnyPerpendicular(na) : axis.normalized;
			return Quaternion.AngleAxis(angle * t * Mathf.Rad2Deg, axis) * na * len;
		}

		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			float lc = current.magnitude, lt = target.magnitude;
			if (lc < kEpsilon || lt < kEpsilon) return MoveTowards(current, target, maxMagnitudeDelta);
			Vector3 nc = current / lc, nt = target / lt;
			float angle = (float)Math.Acos(Mathf.Clamp(Dot(nc, nt), -1f, 1f));
			float len = Mathf.MoveTowards(lc, lt, maxMagnitudeDelta);
			if (angle < 1e-5f) return nt * len;
			// A negative maxRadiansDelta makes step negative and turns current away from target
			// with no stop: at 170° apart and -20° it lands 170° away on the far side, while Unity
			// stops a vector turning away once it points exactly opposite.
			float step = Math.Min(angle, maxRadiansDelta);
			Vector3 axis = Cross(nc, nt);
			axis = axis.sqrMagnitude < 1e-12f ? AnyPerpendicular(nc) : axis.normalized;
			return Quaternion.AngleAxis(step * Mathf.Rad2Deg, axis) * nc * len;
		}

		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
			=> SmoothDamp(current, target, ref currentVelocity, smoothTime, Mathf.Infinity, Time.deltaTime);

		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed)
			=> SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);

		// The spring of Mathf.SmoothDamp on the whole vector (the speed limit applies to its length).
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Math.Max(0.0001f, smoothTime);
			// Only a negative deltaTime changes the outcome here: Unity has no such check and
			// still runs the spring step with it, while at zero both return current with the
			// velocity unchanged.
			if (deltaTime <= 0f) return current;
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			Vector3 goal = target;
			Vector3 change = ClampMagnitude(current - target, maxSpeed * smoothTime);
			target = current - change;
			Vector3 temp = (currentVelocity + change * omega) * deltaTime;
			currentVelocity = (currentVelocity - temp * omega) * decay;
			Vector3 result = target + (change + temp) * decay;
			if (Dot(goal - current, result - goal) > 0f)
			{
				result = goal;
				currentVelocity = zero;
			}
			return result;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		// Unity's equality: nearly the same point.
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
			return dx * dx + dy * dy + dz * dz < kEpsilon * kEpsilon;
		}

		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public bool Equals(Vector3 other) => x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z);
		public override bool Equals(object other) => other is Vector3 v && Equals(v);
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);

		public override string ToString() => ToString(null, null);
		public string ToString(string format) => ToString(format, null);
		public string ToString(string format, IFormatProvider formatProvider)
		{
			if (string.IsNullOrEmpty(format)) format = "F2";
			if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture.NumberFormat;
			return "(" + x.ToString(format, formatProvider) + ", " + y.ToString(format, formatProvider) + ", " + z.ToString(format, formatProvider) + ")";
		}
	}
}
