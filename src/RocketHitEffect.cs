/*
 * Produces a rocket explosion at the hit point from an optional glare, burn mark and debris,
 * followed by the explosion sound, skipping each part that is unassigned. Only the burn mark is
 * scheduled for removal here.
 */
using System;
using Cinemachine;
using UnityEngine;

public class RocketHitEffect : ProjectileHitEffect
{
	public override void OnDestroyParticle(Projectile.HitInfo hit)
	{
		Vector3 point = hit.point;
		if (this.glare)
		{
			UnityEngine.Object.Instantiate<GameObject>(this.glare, point, Quaternion.identity);
		}
		if (this.burnFX)
		{
			GameObject burn = UnityEngine.Object.Instantiate<GameObject>(this.burnFX, point, Quaternion.FromToRotation(Vector3.forward, hit.normal));
			// With the default radius of 8, the burn mark is scaled to 2.4 on every axis.
			burn.transform.localScale = Vector3.one * radius * 0.3f;
			UnityEngine.Object.Destroy(burn, burn.GetComponent<ParticleSystem>().main.duration);
		}
		if (this.debris)
		{
			int i = 0;
			// One debris piece spawns per two units of radius, rounded up: radius 8 spawns four (i
			// = 0, 2, 4, 6), radius 1 spawns one, and zero spawns none.
			while (i < radius)
			{
				UnityEngine.Object.Instantiate(this.debris, point, Quaternion.LookRotation(UnityEngine.Random.onUnitSphere));
				i += 2;
			}
		}
		if (this.explosionSound)
		{
			this.explosionSound.Play3D();
		}
	}

	public override bool CanHitMultiple()
	{
		return false;
	}

	protected override void CreateEffect(Projectile.HitInfo hit)
	{
		UnityEngine.Object.Instantiate(this.effect, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));
	}

	public RocketHitEffect()
	{
	}

	[SerializeField]
	private GameObject glare;

	[SerializeField]
	private GameObject burnFX;

	[SerializeField]
	private GameObject debris;

	[SerializeField]
	private GameObject effect;

	[SerializeField]
	private SoundEffect explosionSound;

	/// <summary>
	/// The blast radius, which sizes the burn mark and the debris count.
	/// </summary>
	public float radius = 8f;

	public float shakeAmp;

	public float shakeFreq;

	public float shakeTime;
}
