// Stand-in for UnityEngine (Unity's physics module), written from this game's calls:
// Rigidbody (integrated on the fixed step: gravity, forces, drag, constraints), ForceMode, RigidbodyConstraints,
// Collision, and the plain contact pass that sends OnCollisionEnter / OnTriggerEnter / OnTriggerExit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126,
	}

	public class Rigidbody : Component
	{
		private Vector3 m_Velocity;
		private Vector3 m_AngularVelocity;
		private float m_Mass = 1f;
		private float m_Drag;
		private float m_AngularDrag = 0.05f;
		private bool m_UseGravity = true;
		private bool m_IsKinematic;
		private bool m_DetectCollisions = true;
		private RigidbodyConstraints m_Constraints;
		/// <summary>
		/// The interpolation mode is only stored and never changes how the transform moves, while
		/// Unity uses it to smooth the rendered pose between steps.
		/// </summary>
		private RigidbodyInterpolation m_Interpolation;
		private const float MaxAngularVelocity = 7f; // Unity's default cap, rad/s

		// Forces wait for the next fixed step, like Unity's.
		internal Vector3 m_Accel, m_DeltaV, m_AngAccel, m_DeltaW;

		public Rigidbody() { Physics.EnsureHooked(); }

		public Vector3 velocity { get => m_Velocity; set => m_Velocity = value; }
		public Vector3 angularVelocity { get => m_AngularVelocity; set => m_AngularVelocity = value; }
		public float mass { get => m_Mass; set => m_Mass = Math.Max(value, 1e-7f); }
		public float drag { get => m_Drag; set => m_Drag = Math.Max(value, 0f); }
		public float angularDrag { get => m_AngularDrag; set => m_AngularDrag = Math.Max(value, 0f); }
		public bool useGravity { get => m_UseGravity; set => m_UseGravity = value; }
		public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
		public bool detectCollisions { get => m_DetectCollisions; set => m_DetectCollisions = value; }
		public RigidbodyConstraints constraints { get => m_Constraints; set => m_Constraints = value; }
		public RigidbodyInterpolation interpolation { get => m_Interpolation; set => m_Interpolation = value; }

		/// <summary>
		/// Setting this moves the transform at once, whereas Unity updates the transform after the
		/// next physics step.
		/// </summary>
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

		/// <summary>
		/// The transform jumps here at once, whereas Unity's MovePosition carries the body there
		/// during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) => transform.position = position;
		public void MoveRotation(Quaternion rot) => transform.rotation = rot;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: m_Accel += force / m_Mass; break;
				case ForceMode.Acceleration: m_Accel += force; break;
				case ForceMode.Impulse: m_DeltaV += force / m_Mass; break;
				case ForceMode.VelocityChange: m_DeltaV += force; break;
			}
		}

		// The inertia is taken as the mass about every axis.
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: m_AngAccel += torque / m_Mass; break;
				case ForceMode.Acceleration: m_AngAccel += torque; break;
				case ForceMode.Impulse: m_DeltaW += torque / m_Mass; break;
				case ForceMode.VelocityChange: m_DeltaW += torque; break;
			}
		}

		internal void ClearForces() { m_Accel = m_DeltaV = m_AngAccel = m_DeltaW = Vector3.zero; }

		// Velocities after one step of dt (the transform is moved by PhysicsWorld).
		internal void Integrate(float dt)
		{
			Vector3 v = m_Velocity + m_DeltaV + m_Accel * dt;
			if (m_UseGravity) v += Physics.gravity * dt;
			v *= Mathf.Clamp01(1f - m_Drag * dt);
			if ((m_Constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
			if ((m_Constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
			if ((m_Constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
			m_Velocity = v;

			Vector3 w = m_AngularVelocity + m_DeltaW + m_AngAccel * dt;
			w *= Mathf.Clamp01(1f - m_AngularDrag * dt);
			if ((m_Constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
			if ((m_Constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
			if ((m_Constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
			if (w.magnitude > MaxAngularVelocity) w = w.normalized * MaxAngularVelocity;
			m_AngularVelocity = w;
			ClearForces();
		}
	}

	// What OnCollisionEnter receives: the other side of the contact.
	public class Collision
	{
		internal Collision(Collider other, Vector3 relativeVelocity)
		{
			collider = other;
			this.relativeVelocity = relativeVelocity;
		}

		public Collider collider { get; }
		public Vector3 relativeVelocity { get; }
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
		public GameObject gameObject => collider != null ? collider.gameObject : null;
		public Transform transform => collider != null ? collider.transform : null;
	}

	// The fixed step: moves the non-kinematic bodies, then finds new and ended contacts by the overlap of
	// the colliders' world bounds and sends the messages. No collision response (bodies pass through).
	internal static class PhysicsWorld
	{
		private struct Pair
		{
			public Collider a, b;
			public bool trigger;
		}

		private static Dictionary<(int, int), Pair> s_Contacts = new Dictionary<(int, int), Pair>();

		internal static void Clear() => s_Contacts = new Dictionary<(int, int), Pair>();

		internal static void Step(float dt)
		{
			Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
			Move(bodies, dt);
			Contacts(bodies);
		}

		private static int Depth(Transform t)
		{
			int d = 0;
			for (Transform p = t.parent; p != null; p = p.parent) d++;
			return d;
		}

		private static void Move(Rigidbody[] bodies, float dt)
		{
			var moves = new List<(Rigidbody rb, int depth, Vector3 pos, Quaternion rot)>();
			foreach (Rigidbody rb in bodies)
			{
				if (rb == null) continue;
				if (rb.isKinematic) { rb.ClearForces(); continue; }
				rb.Integrate(dt);
				Transform t = rb.transform;
				Vector3 pos = t.position + rb.velocity * dt;
				Quaternion rot = t.rotation;
				Vector3 w = rb.angularVelocity;
				float speed = w.magnitude;
				if (speed > 1e-7f) rot = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, w / speed) * rot;
				moves.Add((rb, Depth(t), pos, rot));
			}
			// Parents first, so a child body ends where its own motion puts it.
			moves.Sort((x, y) => x.depth.CompareTo(y.depth));
			foreach (var m in moves)
			{
				if (m.rb == null) continue;
				m.rb.transform.position = m.pos;
				m.rb.transform.rotation = m.rot;
			}
		}

		private static void Contacts(Rigidbody[] bodies)
		{
			var colliders = new List<(Collider c, Rigidbody rb, Bounds b)>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) continue;
				Rigidbody rb = c.attachedRigidbody;
				if (rb != null && !rb.detectCollisions) continue;
				colliders.Add((c, rb, c.bounds));
			}

			var now = new Dictionary<(int, int), Pair>();
			for (int i = 0; i < colliders.Count; i++)
			{
				var x = colliders[i];
				if (x.rb == null) continue;
				for (int j = 0; j < colliders.Count; j++)
				{
					var y = colliders[j];
					if (i == j || y.rb == x.rb) continue;
					if (y.rb != null && j < i) continue; // that pair was seen from y's side
					bool trigger = x.c.isTrigger || y.c.isTrigger;
					// A collision needs a moving (non-kinematic) body on one side.
					if (!trigger && x.rb.isKinematic && (y.rb == null || y.rb.isKinematic)) continue;
					if (!Overlap(x.b, y.b)) continue;
					int ia = x.c.GetInstanceID(), ib = y.c.GetInstanceID();
					var key = ia < ib ? (ia, ib) : (ib, ia);
					now[key] = new Pair { a = x.c, b = y.c, trigger = trigger };
				}
			}

			var old = s_Contacts;
			s_Contacts = now;
			foreach (var kv in now)
			{
				if (old.ContainsKey(kv.Key)) continue;
				Pair p = kv.Value;
				if (p.trigger)
				{
					Send(p.a, "OnTriggerEnter", p.b);
					Send(p.b, "OnTriggerEnter", p.a);
				}
				else
				{
					Vector3 va = Velocity(p.a), vb = Velocity(p.b);
					Send(p.a, "OnCollisionEnter", new Collision(p.b, vb - va));
					Send(p.b, "OnCollisionEnter", new Collision(p.a, va - vb));
				}
			}
			// Only trigger pairs get an exit message here; OnCollisionExit and the Stay messages
			// that Unity also sends are never sent.
			foreach (var kv in old)
			{
				if (now.ContainsKey(kv.Key)) continue;
				Pair p = kv.Value;
				if (!p.trigger || p.a == null || p.b == null) continue;
				Send(p.a, "OnTriggerExit", p.b);
				Send(p.b, "OnTriggerExit", p.a);
			}
		}

		private static Vector3 Velocity(Collider c)
		{
			Rigidbody rb = c.attachedRigidbody;
			return rb != null ? rb.velocity : Vector3.zero;
		}

		private static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
		}

		// To the collider's object and, if elsewhere, its body's object, as Unity does.
		private static void Send(Collider c, string message, object arg)
		{
			if (c == null) return;
			GameObject go = c.gameObject;
			if (go == null || !go.activeInHierarchy) return;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = c.attachedRigidbody;
			if (rb != null && rb.gameObject != go && rb.gameObject.activeInHierarchy)
				rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
