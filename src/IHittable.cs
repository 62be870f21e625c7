/*
 * Projectile target contract: hit handling, projectile stopping, target transform, multi-hit
 * opt-out.
 */
using UnityEngine;

public interface IHittable
{
	void OnHit(Projectile.HitData data);

	bool DestroysProjectile();

	Transform GetTarget();

	bool IgnoreMultiHitCheck();
}
