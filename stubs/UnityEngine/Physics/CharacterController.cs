// Stand-in for UnityEngine (Unity's physics module), written from this game's calls:
// CharacterController (an upright capsule that Move sweeps against the other colliders, sliding along them).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public class CharacterController : Collider
	{
		/// <summary>
		/// The skin is fixed here, whereas Unity exposes it as the adjustable skinWidth property.
		/// </summary>
		private const float Skin = 0.01f;

		private Vector3 m_Center = Vector3.zero;
		private float m_Radius = 0.5f;
		private float m_Height = 2f;
		private Vector3 m_Velocity;
		private CollisionFlags m_Flags;

		public Vector3 center { get => m_Center; set => m_Center = value; }
		public float radius { get => m_Radius; set => m_Radius = value; }
		public float height { get => m_Height; set => m_Height = value; }
		public Vector3 velocity => m_Velocity;
		public CollisionFlags collisionFlags => m_Flags;
		public bool isGrounded => (m_Flags & CollisionFlags.Below) != 0;

		public override Bounds bounds
		{
			get { CapsuleWorld(m_Center, m_Radius, m_Height, 1, out Vector3 a, out Vector3 b, out float r); return CapsuleBounds(a, b, r); }
		}

		public override Vector3 ClosestPoint(Vector3 position)
		{
			CapsuleWorld(m_Center, m_Radius, m_Height, 1, out Vector3 a, out Vector3 b, out float r);
			return CapsuleClosest(a, b, r, position);
		}

		internal override bool Cast(Vector3 origin, Vector3 dir, float inflate, out float t, out Vector3 point, out Vector3 normal, out bool inside)
		{
			CapsuleWorld(m_Center, m_Radius, m_Height, 1, out Vector3 a, out Vector3 b, out float r);
			return CastCapsule(a, b, r, origin, dir, inflate, out t, out point, out normal, out inside);
		}

		// Moves by motion, stopping at solid colliders (not triggers, not its own children) and sliding along
		// them; colliders it already overlaps do not block it.
		public CollisionFlags Move(Vector3 motion)
		{
			// Unlike Unity, this Move has no stepOffset or slopeLimit handling and never sends
			// OnControllerColliderHit.
			Transform tr = transform;
			Vector3 start = tr.position;
			CollisionFlags flags = CollisionFlags.None;
			Vector3 remaining = motion;
			Func<Collider, bool> skip = c => c == this || c.transform.IsChildOf(tr);
			for (int iter = 0; iter < 3 && remaining.sqrMagnitude > 1e-12f; iter++)
			{
				CapsuleWorld(m_Center, m_Radius, m_Height, 1, out Vector3 a, out Vector3 b, out float r);
				float dist = remaining.magnitude;
				Vector3 dir = remaining / dist;
				List<RaycastHit> hits = Physics.CapsuleSweep(a, b, r, dir, dist + Skin, Physics.AllLayers,
					QueryTriggerInteraction.Ignore, skip, false);
				bool hit = false;
				RaycastHit best = default;
				foreach (RaycastHit h in hits)
					if (!hit || h.distance < best.distance) { best = h; hit = true; }
				if (!hit)
				{
					tr.position += remaining;
					break;
				}
				float go = Math.Max(best.distance - Skin, 0f);
				tr.position += dir * go;
				Vector3 n = best.normal;
				if (n.y > 0.5f) flags |= CollisionFlags.Below;
				else if (n.y < -0.5f) flags |= CollisionFlags.Above;
				else flags |= CollisionFlags.Sides;
				remaining = Vector3.ProjectOnPlane(remaining - dir * go, n);
			}
			m_Flags = flags;
			float dt = Time.deltaTime;
			m_Velocity = dt > 0f ? (tr.position - start) / dt : Vector3.zero;
			return flags;
		}
	}
}
