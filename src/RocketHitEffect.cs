using System;
using Cinemachine;
using UnityEngine;

public class RocketHitEffect : ProjectileHitEffect
{
	public override void OnDestroyParticle(Projectile.HitInfo hit)
	{
		Box box = Box.White(null, 270f);
		EventBus<PostProcessEvent>.Publish(new PostProcessEvent
		{
			test = box
		});
		Vector3 point = hit.point;
		float radius = this.projectile.radius;
		float damage = this.projectile.GetDamage(hit);
		if (this.glare)
		{
			UnityEngine.Object.Instantiate<GameObject>(this.glare, point, Quaternion.identity);
		}
		if (this.burnFX)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.burnFX, point, Quaternion.FromToRotation(Vector3.forward, hit.normal));
			// Burn size grows with blast radius: radius 10 gives scale 3.
			gameObject.transform.localScale = Vector3.one * radius * 0.3f;
			gameObject.AddComponent<KillAfterVFXDone>();
		}
		if (this.debris)
		{
			int i = 0;
			// One debris piece per two units of radius, rounded up: radius 5 spawns three (i = 0,
			// 2, 4), and radius 0 spawns none.
			while ((float)i < radius)
			{
				Real.Instantiate(this.debris, point, Quaternion.LookRotation(UnityEngine.Random.onUnitSphere));
				i += 2;
			}
		}
		if (this.explosionSound)
		{
			SoundManager.PlayEnvSound(this.explosionSound, point);
		}
	}

	public override bool CanHitMultiple()
	{
		return false;
	}

	protected override void CreateEffect(Projectile.HitInfo hit)
	{
		Real.Instantiate(this.effect, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));
	}

	public RocketHitEffect()
	{
	}

	public float shakeAmp;

	public float shakeFreq;

	public float shakeTime;
}
