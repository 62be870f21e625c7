using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SplittingProjectile : Projectile
{
	private void Start()
	{
		this.forward = base.transform.forward;
		if (this.enemies == null)
		{
			this.enemies = base.gameObject.GetComponentsInChildren<ILockable>().ToList<ILockable>();
		}
		// Targets handed in through splitterEnemies replace any found among the children.
		if (this.splitterEnemies != null)
		{
			this.enemies = this.splitterEnemies;
		}
		// Targets sitting at the origin are dropped. The loop runs backwards so RemoveAt does not
		// skip entries.
		for (int i = this.enemies.Count - 1; i >= 0; i--)
		{
			if (this.enemies[i].ReturnTarget() == Vector3.zero)
			{
				this.enemies.RemoveAt(i);
			}
		}
		this.autoDetonate += this.splitDelay;
		// The warning sounds splitDelay before the split.
		base.Invoke(nameof(PlayPreDestructSound), this.autoDetonate - this.splitDelay);
		base.Invoke(nameof(SelfDestruct), this.autoDetonate);
	}

	private void OnDestroy()
	{
		// Children spawn only if autoDetonate still exceeds splitDelay when this object is
		// destroyed.
		if (this.autoDetonate > this.splitDelay)
		{
			this.SpawnProjectiles();
		}
	}

	private void PlayPreDestructSound()
	{
		The.UISounds.trianglePreSplit.Play3D();
	}

	private void SelfDestruct()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void SpawnProjectiles()
	{
		if (!this.childProjectile)
		{
			return;
		}
		The.UISounds.triangleSplit.Play3D();
		for (int i = 0; i < this.splitPositions.Count; i++)
		{
			ILockable nearest;
			if (this.enemies.Count > 0)
			{
				nearest = this.enemies.OrderBy(e => (e.ReturnTarget() - this.splitPositions[i].position).sqrMagnitude).First();
				// Each target is claimed by one split point only. Once the list is empty, the
				// remaining parts fly along the original forward.
				this.enemies.Remove(nearest);
			}
			else
			{
				nearest = null;
			}
			Vector3 forward = this.forward;
			ILockable target = null;
			if (nearest != null && nearest.ReturnTarget() != Vector3.zero && !this.dumb)
			{
				Vector3 normalized = (nearest.ReturnTarget() - this.splitPositions[i].transform.position).normalized;
				// The vertical component is dropped, so aimed parts turn only in the horizontal
				// plane.
				normalized.y = 0f;
				forward = normalized;
				target = nearest;
			}
			forward.Normalize();
			Quaternion rotation = Quaternion.LookRotation(forward);
			// Each part flies on from its split point as a homing projectile of the same gun.
			HomingProjectile spawned = UnityEngine.Object.Instantiate(this.childProjectile);
			spawned.transform.position = this.splitPositions[i].position;
			spawned.transform.rotation = rotation;
			spawned.SetOwner(base.GetOwner());
			spawned.SetDamage(Mathf.RoundToInt(this._sourceGun.GetUpgradeValue(Upgrade.Type.Damage)));
			// An empty hittables list lets the part strike hittables (it has no shooter to spare).
			spawned.AddToHittables(null);
			spawned.SetDestination(target);
			spawned.MoveTowards(this._sourceGun, forward);
		}
	}

	/// <summary>
	/// The enemies list must already exist.
	/// </summary>
	public void SetDestinations(List<ILockable> targets)
	{
		foreach (ILockable enemy in targets)
		{
			this.enemies.Add(enemy);
		}
	}

	public SplittingProjectile()
	{
	}

	public List<Transform> splitPositions;

	public HomingProjectile childProjectile;

	public float splitDelay;

	public float splitDistance;

	public List<ILockable> enemies;

	/// <summary>
	/// Targets handed in by the launcher; when set they replace those found among the children.
	/// </summary>
	public List<ILockable> splitterEnemies;

	/// <summary>
	/// Seconds of flight before the projectile splits on its own (Start adds splitDelay).
	/// </summary>
	public float autoDetonate;

	/// <summary>
	/// A dumb projectile's parts fly straight along its forward, aiming at no target.
	/// </summary>
	public bool dumb;

	private Vector3 forward;
}
