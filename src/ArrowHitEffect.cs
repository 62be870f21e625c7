using DG.Tweening;
using UnityEngine;

public class ArrowHitEffect : ProjectileHitEffect
{
	private void Awake()
	{
		_rb = GetComponent<Rigidbody>();
	}

	/// <summary>
	/// Where the arrow stops, it halts, stops colliding, and leaves its effect and sound.
	/// </summary>
	public override void OnDestroyParticle(Projectile.HitInfo hit)
	{
		_rb.velocity = Vector3.zero;
		arrowCollider.enabled = false;
		CreateEffect(hit);

		if (projectileHitEffect != null)
			projectileHitEffect.Play3D();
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
