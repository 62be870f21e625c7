using DG.Tweening;
using UnityEngine;

public class ArrowHitEffect : ProjectileHitEffect
{
	private void Awake()
	{
	}

	public override void OnDestroyParticle(Projectile.HitInfo hit)
	{
	}

	/// <summary>
	/// Always true, so this effect never limits its projectile to a single hit.
	/// </summary>
	public override bool CanHitMultiple()
	{
		return true;
	}

	[SerializeField]
	private Collider arrowCollider;

	[SerializeField]
	private SoundEffect projectileHitEffect;

	private Rigidbody _rb;
}
