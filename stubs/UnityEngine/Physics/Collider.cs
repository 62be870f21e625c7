// Stand-in for UnityEngine (Unity's physics module), written from this game's calls:
// Collider and the shapes (box, sphere, capsule, mesh by its bounds), with exact ray tests and swept-sphere tests.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		private bool m_Enabled = true;
		private bool m_IsTrigger;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

		// The Rigidbody on this object or its nearest parent.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		// World-space axis-aligned bounds of the shape.
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

		public virtual Vector3 ClosestPoint(Vector3 position) => position;

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Vector3 dir = ray.direction;
			if (dir.sqrMagnitude < 1e-12f) return false;
			dir = dir.normalized;
			if (!Cast(ray.origin, dir, 0f, out float t, out Vector3 point, out Vector3 normal, out bool inside) || inside || t > maxDistance)
				return false;
			hitInfo = new RaycastHit(this, point, normal, t);
			return true;
		}

		// Casts a sphere of radius `inflate` (0 = a ray) from origin along the unit direction dir.
		// true with inside = true: the start already overlaps the shape. Otherwise t is the distance travelled
		// to the first touch, point the contact on the shape's surface and normal the surface normal there.
		internal virtual bool Cast(Vector3 origin, Vector3 dir, float inflate, out float t, out Vector3 point, out Vector3 normal, out bool inside)
		{
			t = 0f; point = Vector3.zero; normal = Vector3.zero; inside = false;
			return false;
		}

		internal const float Eps = 1e-5f;

		// --- shape helpers shared by the kinds ---

		// An oriented box in the object's local space: center and size, following position, rotation and scale.
		internal bool CastBox(Vector3 localCenter, Vector3 localSize, Vector3 origin, Vector3 dir, float inflate,
			out float t, out Vector3 point, out Vector3 normal, out bool inside)
		{
			t = 0f; point = Vector3.zero; normal = Vector3.zero; inside = false;
			BoxFrame(localCenter, localSize, out Vector3 c, out Vector3[] u, out float[] h);
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1; float sign = 0f;
			Vector3 oc = origin - c;
			for (int i = 0; i < 3; i++)
			{
				float hi = h[i] + inflate;
				float o = Vector3.Dot(oc, u[i]);
				float d = Vector3.Dot(dir, u[i]);
				if (Math.Abs(d) < 1e-9f)
				{
					if (o > hi || o < -hi) return false;
					continue;
				}
				float t1 = (-hi - o) / d, t2 = (hi - o) / d;
				float s = -1f;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
				if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmax < 0f) return false;
			if (axis < 0 || tmin < -Eps) { inside = true; return true; }
			t = Math.Max(tmin, 0f);
			normal = u[axis] * sign;
			point = origin + dir * t - normal * inflate;
			return true;
		}

		internal void BoxFrame(Vector3 localCenter, Vector3 localSize, out Vector3 c, out Vector3[] u, out float[] h)
		{
			Transform tr = transform;
			c = tr.TransformPoint(localCenter);
			u = new Vector3[3];
			h = new float[3];
			Quaternion rot = tr.rotation;
			for (int i = 0; i < 3; i++)
			{
				Vector3 e = Vector3.zero; e[i] = 1f;
				Vector3 v = tr.TransformVector(e);
				float len = v.magnitude;
				u[i] = len > 1e-8f ? v / len : rot * e;
				h[i] = Math.Abs(localSize[i]) * len * 0.5f;
			}
		}

		internal Bounds BoxBounds(Vector3 localCenter, Vector3 localSize)
		{
			BoxFrame(localCenter, localSize, out Vector3 c, out Vector3[] u, out float[] h);
			Vector3 ext = Vector3.zero;
			for (int k = 0; k < 3; k++)
				ext[k] = Math.Abs(u[0][k]) * h[0] + Math.Abs(u[1][k]) * h[1] + Math.Abs(u[2][k]) * h[2];
			return new Bounds(c, ext * 2f);
		}

		internal Vector3 BoxClosest(Vector3 localCenter, Vector3 localSize, Vector3 p)
		{
			BoxFrame(localCenter, localSize, out Vector3 c, out Vector3[] u, out float[] h);
			Vector3 r = c;
			for (int i = 0; i < 3; i++)
				r += u[i] * Mathf.Clamp(Vector3.Dot(p - c, u[i]), -h[i], h[i]);
			return r;
		}

		internal static bool CastSphere(Vector3 c, float radius, Vector3 origin, Vector3 dir, float inflate,
			out float t, out Vector3 point, out Vector3 normal, out bool inside)
		{
			t = 0f; point = Vector3.zero; normal = Vector3.zero; inside = false;
			float R = radius + inflate;
			Vector3 m = origin - c;
			float b = Vector3.Dot(m, dir);
			float cc = Vector3.Dot(m, m) - R * R;
			if (cc > 0f && b > 0f) return false;
			float disc = b * b - cc;
			if (disc < 0f) return false;
			float th = -b - (float)Math.Sqrt(disc);
			if (th < -Eps) { inside = true; return true; }
			t = Math.Max(th, 0f);
			Vector3 s = origin + dir * t;
			normal = R > 1e-9f ? (s - c) / R : -dir;
			point = s - normal * inflate;
			return true;
		}

		// A capsule given by the segment a-b and a radius (a sphere when a == b).
		internal static bool CastCapsule(Vector3 a, Vector3 b, float radius, Vector3 origin, Vector3 dir, float inflate,
			out float t, out Vector3 point, out Vector3 normal, out bool inside)
		{
			t = 0f; point = Vector3.zero; normal = Vector3.zero; inside = false;
			float R = radius + inflate;
			Vector3 ba = b - a;
			float len = ba.magnitude;
			if (len < 1e-7f) return CastSphere(a, radius, origin, dir, inflate, out t, out point, out normal, out inside);
			Vector3 ax = ba / len;
			Vector3 onSeg = a + ax * Mathf.Clamp(Vector3.Dot(origin - a, ax), 0f, len);
			if ((origin - onSeg).sqrMagnitude < (R - Eps) * (R - Eps) && R > Eps) { inside = true; return true; }

			bool found = false; float best = float.PositiveInfinity; Vector3 bestN = Vector3.zero;
			// The side: an infinite cylinder clipped to the segment.
			Vector3 oa = origin - a;
			Vector3 dp = dir - ax * Vector3.Dot(dir, ax);
			Vector3 op = oa - ax * Vector3.Dot(oa, ax);
			float qa = Vector3.Dot(dp, dp);
			if (qa > 1e-12f)
			{
				float qb = 2f * Vector3.Dot(dp, op);
				float qc = Vector3.Dot(op, op) - R * R;
				float disc = qb * qb - 4f * qa * qc;
				if (disc >= 0f)
				{
					float th = (-qb - (float)Math.Sqrt(disc)) / (2f * qa);
					if (th >= -Eps)
					{
						th = Math.Max(th, 0f);
						Vector3 p = origin + dir * th;
						float s = Vector3.Dot(p - a, ax);
						if (s >= 0f && s <= len)
						{
							found = true; best = th;
							bestN = (p - (a + ax * s)) / R;
						}
					}
				}
			}
			// The two end caps.
			foreach (Vector3 e in new[] { a, b })
			{
				if (CastSphere(e, radius, origin, dir, inflate, out float ts, out _, out Vector3 ns, out bool ins) && !ins && ts < best)
				{
					found = true; best = ts; bestN = ns;
				}
			}
			if (!found) return false;
			t = best; normal = bestN.normalized;
			point = origin + dir * t - normal * inflate;
			return true;
		}

		internal static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
		{
			Vector3 ba = b - a;
			float l2 = ba.sqrMagnitude;
			if (l2 < 1e-12f) return a;
			return a + ba * Mathf.Clamp01(Vector3.Dot(p - a, ba) / l2);
		}

		// World segment and radius of a capsule in local space along axis 0 (x), 1 (y) or 2 (z).
		internal void CapsuleWorld(Vector3 localCenter, float radius, float height, int direction, out Vector3 a, out Vector3 b, out float r)
		{
			Transform tr = transform;
			Vector3 s = tr.lossyScale;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			int k = Mathf.Clamp(direction, 0, 2);
			float radial = 0f;
			for (int i = 0; i < 3; i++) if (i != k) radial = Math.Max(radial, s[i]);
			r = Math.Abs(radius) * radial;
			float half = Math.Max(Math.Abs(height) * s[k] * 0.5f - r, 0f);
			Vector3 e = Vector3.zero; e[k] = 1f;
			Vector3 ax = (tr.rotation * e).normalized;
			Vector3 c = tr.TransformPoint(localCenter);
			a = c - ax * half;
			b = c + ax * half;
		}

		internal static Bounds CapsuleBounds(Vector3 a, Vector3 b, float r)
		{
			Vector3 rr = new Vector3(r, r, r);
			Vector3 min = Vector3.Min(a, b) - rr, max = Vector3.Max(a, b) + rr;
			return new Bounds((min + max) * 0.5f, max - min);
		}

		internal static Vector3 CapsuleClosest(Vector3 a, Vector3 b, float r, Vector3 p)
		{
			Vector3 q = ClosestOnSegment(a, b, p);
			Vector3 d = p - q;
			if (d.sqrMagnitude <= r * r) return p;
			return q + d.normalized * r;
		}

		internal static float MaxAbs(Vector3 v) => Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z)));
	}

	public class BoxCollider : Collider
	{
		private Vector3 m_Center = Vector3.zero;
		private Vector3 m_Size = Vector3.one;

		public Vector3 center { get => m_Center; set => m_Center = value; }
		public Vector3 size { get => m_Size; set => m_Size = value; }

		public override Bounds bounds => BoxBounds(m_Center, m_Size);
		public override Vector3 ClosestPoint(Vector3 position) => BoxClosest(m_Center, m_Size, position);

		internal override bool Cast(Vector3 origin, Vector3 dir, float inflate, out float t, out Vector3 point, out Vector3 normal, out bool inside)
			=> CastBox(m_Center, m_Size, origin, dir, inflate, out t, out point, out normal, out inside);
	}

	public class SphereCollider : Collider
	{
		private Vector3 m_Center = Vector3.zero;
		private float m_Radius = 0.5f;

		public Vector3 center { get => m_Center; set => m_Center = value; }
		public float radius { get => m_Radius; set => m_Radius = value; }

		private void World(out Vector3 c, out float r)
		{
			c = transform.TransformPoint(m_Center);
			r = Math.Abs(m_Radius) * MaxAbs(transform.lossyScale);
		}

		public override Bounds bounds
		{
			get { World(out Vector3 c, out float r); return new Bounds(c, new Vector3(2f * r, 2f * r, 2f * r)); }
		}

		public override Vector3 ClosestPoint(Vector3 position)
		{
			World(out Vector3 c, out float r);
			Vector3 d = position - c;
			return d.sqrMagnitude <= r * r ? position : c + d.normalized * r;
		}

		internal override bool Cast(Vector3 origin, Vector3 dir, float inflate, out float t, out Vector3 point, out Vector3 normal, out bool inside)
		{
			World(out Vector3 c, out float r);
			return CastSphere(c, r, origin, dir, inflate, out t, out point, out normal, out inside);
		}
	}

	public class CapsuleCollider : Collider
	{
		private Vector3 m_Center = Vector3.zero;
		private float m_Radius = 0.5f;
		private float m_Height = 2f;
		private int m_Direction = 1;

		public Vector3 center { get => m_Center; set => m_Center = value; }
		public float radius { get => m_Radius; set => m_Radius = value; }
		public float height { get => m_Height; set => m_Height = value; }
		public int direction { get => m_Direction; set => m_Direction = value; }

		public override Bounds bounds
		{
			get { CapsuleWorld(m_Center, m_Radius, m_Height, m_Direction, out Vector3 a, out Vector3 b, out float r); return CapsuleBounds(a, b, r); }
		}

		public override Vector3 ClosestPoint(Vector3 position)
		{
			CapsuleWorld(m_Center, m_Radius, m_Height, m_Direction, out Vector3 a, out Vector3 b, out float r);
			return CapsuleClosest(a, b, r, position);
		}

		internal override bool Cast(Vector3 origin, Vector3 dir, float inflate, out float t, out Vector3 point, out Vector3 normal, out bool inside)
		{
			CapsuleWorld(m_Center, m_Radius, m_Height, m_Direction, out Vector3 a, out Vector3 b, out float r);
			return CastCapsule(a, b, r, origin, dir, inflate, out t, out point, out normal, out inside);
		}
	}

	// Tested as the oriented box of its mesh's bounds.
	public class MeshCollider : Collider
	{
		private Mesh m_SharedMesh;
		/// <summary>
		/// The convex flag is only stored and never changes the tests here, while Unity tests a
		/// non-convex mesh collider against its triangles.
		/// </summary>
		private bool m_Convex;

		public Mesh sharedMesh { get => m_SharedMesh; set => m_SharedMesh = value; }
		public bool convex { get => m_Convex; set => m_Convex = value; }

		public override Bounds bounds
		{
			get
			{
				if (m_SharedMesh == null) return base.bounds;
				Bounds mb = m_SharedMesh.bounds;
				return BoxBounds(mb.center, mb.size);
			}
		}

		public override Vector3 ClosestPoint(Vector3 position)
		{
			if (m_SharedMesh == null) return transform.position;
			Bounds mb = m_SharedMesh.bounds;
			return BoxClosest(mb.center, mb.size, position);
		}

		internal override bool Cast(Vector3 origin, Vector3 dir, float inflate, out float t, out Vector3 point, out Vector3 normal, out bool inside)
		{
			if (m_SharedMesh == null)
				return base.Cast(origin, dir, inflate, out t, out point, out normal, out inside);
			Bounds mb = m_SharedMesh.bounds;
			return CastBox(mb.center, mb.size, origin, dir, inflate, out t, out point, out normal, out inside);
		}
	}
}
