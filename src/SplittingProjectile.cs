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
			this.enemies = (from e in base.gameObject.GetAllInTransform()
			where e.HasComponent<ILockable>()
			select e.GetComponent<ILockable>()).ToList<ILockable>();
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
			if (this.enemies[i].GetPosition() == Vector3.zero)
			{
				this.enemies.RemoveAt(i);
			}
		}
		this.autoDetonate += this.splitDelay;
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
	}

	private void SelfDestruct()
	{
		Real.Destroy(base.gameObject);
	}

	private void SpawnProjectiles()
	{
		if (!this.projectileLine)
		{
			return;
		}
		for (int i = 0; i < this.splitPositions.Count; i++)
		{
			ILockable nearest;
			if (this.enemies.Count > 0)
			{
				nearest = this.enemies.GetNearest(this.splitPositions[i].position);
				// Each target is claimed by one split point only. Once the list is empty, the
				// remaining parts fly along the original forward.
				this.enemies.Remove(nearest);
			}
			else
			{
				nearest = null;
			}
			Vector3 forward = this.forward;
			NetMsg netMsg = NetMsg.Server;
			if (nearest != null && nearest.GetPosition() != Vector3.zero && !this.dumb)
			{
				Vector3 normalized = (nearest.GetPosition() - this.splitPositions[i].transform.position).normalized;
				// The vertical component is dropped, so aimed parts turn only in the horizontal
				// plane.
				normalized.y = 0f;
				forward = normalized;
				netMsg = NetMsg.Others;
			}
			forward.Normalize();
			Quaternion rotation = Quaternion.LookRotation(forward);
			this.projectileLine.Add(netMsg, BodyType.Kinematic, "", delegate(GameObject spawned)
			{
				spawned.transform.position = this.splitPositions[i].position;
				spawned.transform.rotation = rotation;
			});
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
}
