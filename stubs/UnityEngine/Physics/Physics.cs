// Stand-in for UnityEngine (Unity's physics module), written from this game's calls:
// Physics (gravity, Raycast, RaycastAll, CapsuleCastAll, the layer constants), RaycastHit, QueryTriggerInteraction.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

	public struct RaycastHit
	{
		private Collider m_Collider;
		private Vector3 m_Point;
		private Vector3 m_Normal;
		private float m_Distance;

		internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
		{
			m_Collider = collider; m_Point = point; m_Normal = normal; m_Distance = distance;
		}

		public Collider collider => m_Collider;
		public Vector3 point { get => m_Point; set => m_Point = value; }
		public Vector3 normal { get => m_Normal; set => m_Normal = value; }
		public float distance { get => m_Distance; set => m_Distance = value; }
		public Transform transform => m_Collider != null ? m_Collider.transform : null;
		public Rigidbody rigidbody => m_Collider != null ? m_Collider.attachedRigidbody : null;
	}

	/// <summary>
	/// There is no queriesHitTriggers setting here, so UseGlobal cannot be switched to ignore
	/// triggers as it can in Unity.
	/// </summary>
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		private static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);
		private static Vector3 s_Gravity = DefaultGravity;

		public static Vector3 gravity { get => s_Gravity; set => s_Gravity = value; }

		static Physics()
		{
			StandIn.Engine.FixedStep += PhysicsWorld.Step;
			StandIn.Engine.Resetting += OnResetting;
		}

		private static void OnResetting()
		{
			s_Gravity = DefaultGravity;
			PhysicsWorld.Clear();
		}

		// Touched by Rigidbody's constructor so that the static constructor hooks the fixed step.
		internal static void EnsureHooked() { }

		// --- Raycast ---

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity,
			int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
			=> Raycast(origin, direction, out _, maxDistance, layerMask, queryTriggerInteraction);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
			int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			hitInfo = default;
			bool found = false;
			foreach (RaycastHit h in Cast(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction))
			{
				if (!found || h.distance < hitInfo.distance) { hitInfo = h; found = true; }
			}
			return found;
		}

		public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity,
			int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
			=> Raycast(ray.origin, ray.direction, out _, maxDistance, layerMask, queryTriggerInteraction);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
			int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
			=> Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);

		// Sorted by distance (Unity leaves them unsorted).
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity,
			int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
			=> Sorted(Cast(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction));

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity,
			int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
			=> RaycastAll(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction);

		// A capsule (point1-point2, radius) swept along direction. Colliders it overlaps at the start come back
		// with distance 0, point zero and normal -direction, like Unity. Sorted by distance.
		public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction,
			float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers,
			QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
			=> Sorted(CapsuleSweep(point1, point2, radius, direction, maxDistance, layerMask, queryTriggerInteraction, null, true));

		// --- the tests ---

		private static RaycastHit[] Sorted(List<RaycastHit> hits)
		{
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		// UseGlobal means Unity's default project setting: triggers are hit.
		internal static bool HitsTriggers(QueryTriggerInteraction q) => q != QueryTriggerInteraction.Ignore;

		internal static List<Collider> Candidates(int layerMask, QueryTriggerInteraction q)
		{
			bool triggers = HitsTriggers(q);
			var list = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (c == null || !c.enabled) continue;
				GameObject go = c.gameObject;
				if (go == null || !go.activeInHierarchy) continue;
				if ((layerMask & (1 << go.layer)) == 0) continue;
				if (c.isTrigger && !triggers) continue;
				list.Add(c);
			}
			return list;
		}

		// A ray (radius 0) from one point: every collider it enters within maxDistance; a start inside is no hit.
		private static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance,
			int layerMask, QueryTriggerInteraction q)
		{
			var hits = new List<RaycastHit>();
			if (direction.sqrMagnitude < 1e-12f || maxDistance < 0f) return hits;
			Vector3 dir = direction.normalized;
			foreach (Collider c in Candidates(layerMask, q))
			{
				if (!c.Cast(origin, dir, radius, out float t, out Vector3 p, out Vector3 n, out bool inside) || inside) continue;
				if (t <= maxDistance) hits.Add(new RaycastHit(c, p, n, t));
			}
			return hits;
		}

		// The capsule is taken as spheres spaced at most a radius apart along its segment; each collider keeps
		// its nearest touch. Box corners count as rounded by the inflation only approximately (square).
		internal static List<RaycastHit> CapsuleSweep(Vector3 point1, Vector3 point2, float radius, Vector3 direction,
			float maxDistance, int layerMask, QueryTriggerInteraction q, Func<Collider, bool> skip, bool reportStartOverlaps)
		{
			var hits = new List<RaycastHit>();
			if (direction.sqrMagnitude < 1e-12f || maxDistance < 0f) return hits;
			Vector3 dir = direction.normalized;
			radius = Math.Max(radius, 0f);
			float len = (point2 - point1).magnitude;
			int n = len < 1e-6f ? 1 : Mathf.Clamp(Mathf.CeilToInt(len / Math.Max(radius, 1e-3f)) + 1, 2, 16);
			foreach (Collider c in Candidates(layerMask, q))
			{
				if (skip != null && skip(c)) continue;
				bool found = false, overlap = false;
				RaycastHit best = default;
				for (int i = 0; i < n; i++)
				{
					Vector3 o = n == 1 ? point1 : Vector3.Lerp(point1, point2, i / (float)(n - 1));
					if (!c.Cast(o, dir, radius, out float t, out Vector3 p, out Vector3 nn, out bool inside)) continue;
					if (inside) { overlap = true; break; }
					if (t <= maxDistance && (!found || t < best.distance)) { best = new RaycastHit(c, p, nn, t); found = true; }
				}
				if (overlap)
				{
					if (reportStartOverlaps) hits.Add(new RaycastHit(c, Vector3.zero, -dir, 0f));
				}
				else if (found) hits.Add(best);
			}
			return hits;
		}
	}
}
