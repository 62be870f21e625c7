/*
 * A prop kept kinematic until it is dropped, when it gets a non-kinematic rigidbody pushed by the
 * serialized force and torque. Hits do nothing to it, and killProjectile alone decides both
 * DestroysProjectile and IgnoreMultiHitCheck.
 */
using UnityEngine;

public class Accessory : MonoBehaviour, IDroppable, IHittable
{
	private void Awake()
	{
		// Without a Rigidbody at wake, colliders keep their own enabled state.
		if (TryGetComponent(out _rb))
		{
			InitColliders();
			_rb.isKinematic = true;
		}
	}

	public void InitColliders()
	{
		Collider[] colliders = GetComponentsInChildren<Collider>(true);
		if (colliders != null)
		{
			System.Array.ForEach(colliders, delegate(Collider v)
			{
				v.enabled = enableColliders;
			});
		}
	}

	public void ShadowsOff()
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
		{
			r.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}
	}

	public bool DestroysProjectile()
	{
		return killProjectile;
	}

	public void OnHit(Projectile.HitData data)
	{
	}

	public Transform GetTarget()
	{
		return null;
	}

	public bool IgnoreMultiHitCheck()
	{
		return killProjectile;
	}

	public virtual void OnDrop()
	{
		// HasRigidBody(false) also clears isKinematic on an existing body; a body is added only
		// when none is held.
		if (!HasRigidBody(false))
		{
			AddRigidBody();
		}
		_rb.AddForce(force, ForceMode.Force);
		_rb.AddTorque(torque, ForceMode.Force);
	}

	public void AddRigidBody()
	{
		if (!HasRigidBody(false))
		{
			_rb = gameObject.AddComponent<Rigidbody>();
		}
	}

	/// <summary>
	/// Reports whether _rb is set and, as a side effect, sets its isKinematic to value.
	/// </summary>
	private bool HasRigidBody(bool value)
	{
		if (!_rb)
		{
			return false;
		}
		_rb.isKinematic = value;
		return true;
	}

	/// <summary>
	/// The gun holster this accessory carries, if any, placed by holsterType.
	/// </summary>
	public Transform holster;

	public WeaponHolsterType holsterType;

	[SerializeField]
	private bool dropOnRagdoll;

	[SerializeField]
	private Vector3 force;

	[SerializeField]
	private Vector3 torque;

	[SerializeField]
	private bool enableColliders;

	[SerializeField]
	private bool killProjectile;

	private Rigidbody _rb;

	private Collider _collider;
}
