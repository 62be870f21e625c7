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
	}
	private void Start()
	{
	}

	/// <summary>
	/// Overrides FlyingObject hooks; base behaviour runs only where these call base.
	/// </summary>
	protected override void Crash()
	{
	}

	protected override void OnWentUp(Action afterUp)
	{
	}

	protected override void OnKilled()
	{
		base.OnKilled();
	}

	public override void OnHit(Projectile.HitData data)
	{
	}

	public override bool ShouldLeaveWhileDrive()
	{
		return default(bool);
	}

	private void ToggleSmoke(bool active)
	{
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
