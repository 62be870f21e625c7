using System;
using System.Collections.Generic;
using UnityEngine;

public class Helicopter : FlyingObject, ILockable
{
	[SerializeField]
	private Transform smokeEffect;

	[SerializeField]
	private float smokeMultiplier = 1f;

	[SerializeField]
	private int life;

	[SerializeField]
	private MeshCollider mainCollider;

	[SerializeField]
	private List<GameObject> toRb;

	[SerializeField]
	private SoundEffect crashSound;

	private Health _health;

	/// <summary>
	/// Unity calls Awake before Start, so Start can rely on anything Awake sets.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		_health = GetComponent<Health>();
	}
	private void Start()
	{
		_health.ResetHealthTo(life);
		ToggleSmoke(false);
	}

	/// <summary>
	/// Overrides FlyingObject hooks; base behaviour runs only where these call base.
	/// </summary>
	protected override void Crash()
	{
		base.Crash();
		// Its loose parts fall on their own; it smokes as it goes down.
		foreach (GameObject part in toRb)
			part.AddComponent<Rigidbody>();
		ToggleSmoke(true);
		crashSound.Play3D();
	}

	protected override void OnWentUp(Action afterUp)
	{
	}

	protected override void OnKilled()
	{
		base.OnKilled();
	}

	/// <summary>
	/// Each hit takes one of its `life` (a hit with no hitbox costs 1); the last one brings it down.
	/// </summary>
	public override void OnHit(Projectile.HitData data)
	{
		if (_alive && _health.OnDamage(data.damage, null) <= 0)
			OnKilled();
	}

	public override bool ShouldLeaveWhileDrive()
	{
		return default(bool);
	}

	private void ToggleSmoke(bool active)
	{
		smokeEffect.gameObject.SetActive(active);
	}

	public bool AliveCheck()
	{
		return _alive;
	}

	public Vector3 ReturnTarget()
	{
		return AliveCheck() ? transform.position : Vector3.zero;
	}
}
