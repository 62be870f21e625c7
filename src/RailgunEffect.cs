/*
 * Enables the assigned trail object on start. For each hit, including particle destruction, it
 * clones that trail at the hit point, turned so its forward matches the surface normal, and then
 * plays the hit sound.
 */
using System;
using UnityEngine;

public class RailgunEffect : ProjectileHitEffect
{
	private void Start()
	{
		if (this.trail)
		{
			this.trail.SetActive(true);
		}
	}

	public override void PlayHitEffect(Projectile.HitInfo hit)
	{
		GameObject copy = UnityEngine.Object.Instantiate<GameObject>(this.trail, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));
		copy.transform.localScale = this.trail.transform.localScale;
		copy.transform.parent = this.trail.transform.parent;
		ParticleSystem.MainModule main = copy.GetComponent<ParticleSystem>().main;
		// The copy removes itself after its particle system's duration. Local scaling makes its
		// particles follow the copied transform's scale.
		UnityEngine.Object.Destroy(copy, main.duration);
		main.scalingMode = ParticleSystemScalingMode.Local;
		this.projectileHitEffect.Play3D();
	}

	/// <summary>
	/// The railgun leaves its trail copy instead of the default hit effect.
	/// </summary>
	public override void OnDestroyParticle(Projectile.HitInfo hit)
	{
		PlayHitEffect(hit);
	}

	public RailgunEffect()
	{
	}

	[SerializeField]
	private GameObject trail;

	[SerializeField]
	private SoundEffect projectileHitEffect;
}
