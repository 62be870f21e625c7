/*
 * An armed humanoid that, once alerted, aims at the player's head and fires every two seconds
 * through its weapon handler. SetGun must run before it can shoot, since it points the handler at
 * the gun's shoot point. FinalUpdate picks the target, turns toward it, sets pitch and yaw and
 * counts down the timer; Shoot turns the look-at hit into a direction and hands the shot to
 * weaponHandler.ExecuteWhenReady. On death the gun is detached.
 */
using System;
using System.Linq;
using UnityEngine;

public class Enemy : Humanoid, IWeaponOwner, ILockable
{
	public void SetGun(Gun gun)
	{
		_gun = gun;
		// GetShootPoint reads this reference, logging an error and asking the gun only when it is
		// missing.
		weaponHandler.shootPointReference = gun.shootPoint;
		// The outline colour is applied to every Renderer material on the gun, with the
		// keyword enabled so the shader reads it.
		Vector4 vector = customOutlineColor;
		// Renderer.material gives each renderer its own material copy, so only this gun is tinted,
		// not the shared asset.
		Material[] materials = (from v in _gun.GetComponentsInChildren<Renderer>()
		select v.material).ToArray();
		foreach (Material material in materials)
		{
			material.EnableKeyword("_USE_CUSTOM_COLOR_ON");
			material.SetVector("_customOutlineColor", vector);
		}
	}

	public Gun Gun
	{
		get
		{
			return _gun;
		}
	}

	public override void StartAI()
	{
		base.StartAI();
		if (_driver != null)
		{
			_driver.Enter(true);
		}
	}

	public override void SetDead(Actor.DeathCause cause)
	{
		base.SetDead(cause);
		if (this._gun)
		{
			// The gun is detached from the enemy's hierarchy once it dies.
			this._gun.transform.SetParent(null);
		}
	}

	protected override void PlayDead()
	{
		SoundEffect soundClip;
		// Shot deaths (body or head) play the bullet clip; any other cause plays the impulse clip.
		if (_cause != Actor.DeathCause.Body && _cause != Actor.DeathCause.Headshot)
		{
			soundClip = The.UISounds.explosionTonalAddon;
		}
		else
		{
			soundClip = The.UISounds.enemyBloodSplat;
		}
		soundClip.Play3D();
	}

	/// <summary>
	/// Vector3.zero once dead, so lock-on lists drop the enemy.
	/// </summary>
	public Vector3 ReturnTarget()
	{
		return AliveCheck() ? transform.position : Vector3.zero;
	}

	public bool AliveCheck()
	{
		return CurrentState != Actor.State.Dead;
	}

	public int GetUniqueID()
	{
		return -1;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected virtual void SetDefaultHealth()
	{
	}

	/// <summary>
	/// An alerted enemy (unless it drives) turns on the player, aims at the player's head and fires
	/// every shoot_delay seconds.
	/// </summary>
	protected override void FinalUpdate(float deltaTime)
	{
		// Only an alerted, armed enemy that is not driving acts here.
		if (Mental != Actor.MentalState.Alerted || !Gun || IsDriving())
		{
			return;
		}
		// The focus is set once, to the player's head bone, and kept on later frames; the player
		// must carry a Character component.
		if (!_focusTarget)
		{
			AimAt(The.Director.GetPlayer().GetComponent<Character>().GetBone(Character.Bones.Head));
			SetAnimation(Character.AnimationType.Targeting);
		}
		// Body rotation is skipped while in a vehicle or moving, but aiming still updates.
		if (!InVehicle() && CurrentState != Actor.State.Moving)
		{
			RotateTowards(_focusTarget);
		}
		UpdateAim(_focusTarget);
		// The timer starts at zero, so the first alerted frame fires; after that, with 0.5 s
		// frames, 2 − 0.5 × 4 = 0 fires on the fourth frame.
		_shootTimer -= deltaTime;
		if (_shootTimer > 0f)
		{
			return;
		}
		_shootTimer = shoot_delay;
		Shoot();
	}

	public void AimAt(Transform target)
	{
		_focusTarget = target.transform;
	}

	private void CheckAngleRange(float x, float y)
	{
		_hasVisibleTarget = (Mathf.Abs(x) < 30f && Mathf.Abs(y) < 30f);
	}

	private bool CheckShootTarget(Vector3 pos, Vector3 dir)
	{
		return Physics.Raycast(pos, dir, 200f, -34) && Physics.Raycast(pos, dir, 300f, -34);
	}

	public void UpdateAim(Transform target)
	{
		if (!Gun || weaponHandler.disable)
		{
			return;
		}
		float x = AngleBetweenVector2ZY(target.position - head.position);
		float y = AngleBetweenVector2ZX(target.position - head.position);
		// The handler's pitch and yaw flags pick which angles are set: pitch from atan2(y, z) and
		// yaw from atan2(x, z) of the head-to-target vector, in radians; a target at (10, 0, 10)
		// from the head gives yaw atan2(10, 10) ≈ 0.785 and pitch 0.
		if (weaponHandler.disablePitch && weaponHandler.disableYaw)
		{
			return;
		}
		if (!weaponHandler.disablePitch && weaponHandler.disableYaw)
		{
			weaponHandler.SetPitch(AngleBetweenVector2YZ(target.position - head.position));
			return;
		}
		if (!weaponHandler.disablePitch && !weaponHandler.disableYaw)
		{
			weaponHandler.SetPitch(AngleBetweenVector2YZ(target.position - head.position));
			weaponHandler.SetYaw(AngleBetweenVector2XZ(target.position - head.position));
			return;
		}
		if (weaponHandler.disablePitch && !weaponHandler.disableYaw)
		{
			weaponHandler.SetYaw(AngleBetweenVector2XZ(target.position - head.position));
		}
	}

	public void Shoot()
	{
		Hit hit = GetLookAtHit();
		// With no look-at hit, nothing fires and no shot is counted.
		if (hit == null)
		{
			return;
		}
		// Only sniper (single-shot) guns count fired shots.
		if (Gun.GetData().category == Gun.Category.Sniper)
		{
			shotsFired++;
		}
		if (hit.target == null)
		{
			Vector3 point = hit.point;
			// With no target, a zero hit point is treated as unset and the trail end is aimed at
			// instead.
			if (hit.point == Vector3.zero)
			{
				point = hit.trailEnd;
			}
			Vector3 direction = point - GetShootPoint();
			direction = direction.normalized;
			// The gun fires through ExecuteWhenReady; the second delegate only draws a red debug
			// ray.
			weaponHandler.ExecuteWhenReady(delegate
			{
				this.Gun.Shoot(direction, this, true);
			}, delegate
			{
				Debug.DrawRay(GetShootPoint(), Vector3FlatNormalized(direction), Color.red);
			});
			return;
		}
		weaponHandler.ExecuteWhenReady(delegate
		{
			// The direction is computed when the delegate runs, so it uses the shoot point at
			// firing time.
			this.Gun.Shoot((hit.point - GetShootPoint()).normalized, this, true);
		}, delegate
		{
			Debug.DrawRay(GetShootPoint(), Vector3FlatNormalized(hit.point - GetShootPoint()), Color.red);
		});
	}

	public void Shoot(Hit hit, Vector3 missRange)
	{
		// The missRange offset shifts the aim before normalizing, and the result then passes
		// through Vector3FlatNormalized, unlike Shoot(), which fires the direction as is.
		Vector3 vector = hit.point - GetShootPoint() + missRange;
		vector = vector.normalized;
		Vector3 direction = Vector3FlatNormalized(vector);
		weaponHandler.ExecuteWhenReady(delegate
		{
			this.Gun.Shoot(direction, this, true);
		}, delegate
		{
			Debug.DrawRay(GetShootPoint(), Vector3FlatNormalized(hit.point - GetShootPoint()), Color.red);
			Debug.DrawRay(GetShootPoint(), Vector3FlatNormalized(direction), Color.red);
		});
	}

	private Vector3 GetShootPoint()
	{
		if (weaponHandler.shootPointReference)
		{
			return weaponHandler.shootPointReference.position;
		}
		Debug.LogError("Missing shoot point for " + base.name);
		if (_gun)
		{
			Debug.LogError("Missing shoot point for " + _gun.name);
		}
		return _gun.GetShootPoint();
	}

	private float AngleBetweenVector2ZY(Vector3 targetPosition)
	{
		return -MathF.Atan2(targetPosition.z, targetPosition.y);
	}

	private float AngleBetweenVector2ZX(Vector3 targetPosition)
	{
		return -MathF.Atan2(targetPosition.z, targetPosition.x);
	}

	private float AngleBetweenVector2YZ(Vector3 targetPosition)
	{
		return MathF.Atan2(targetPosition.y, targetPosition.z);
	}

	private float AngleBetweenVector2XY(Vector3 targetPosition)
	{
		return MathF.Atan2(targetPosition.x, targetPosition.y);
	}

	private float AngleBetweenVector2XZ(Vector3 targetPosition)
	{
		return MathF.Atan2(targetPosition.x, targetPosition.z);
	}

	public override void OnHeadshot(Projectile.HitData data)
	{
		base.OnHeadshot(data);
		Transform target = GetTarget();
		if (target)
		{
			// The impulse pushes along the hit's direction with the hit's own force, and only when
			// GetTarget returns a transform.
			target.GetComponentInParent<Rigidbody>().AddForce(data.direction * data.extraForce, ForceMode.Impulse);
		}
	}

	public override void Destroy()
	{
		base.Destroy();
	}

	protected override void ShowDamageNumbers(int damage, bool headshot)
	{
		The.DamageTexts.Show(head.position, damage.ToString(), headshot ? Color.red : Color.white);
	}

	/// <summary>
	/// Seconds between an alerted enemy's shots.
	/// </summary>
	private const float shoot_delay = 2f;

	private float _shootTimer;

	private static int ignoreClose;

	private Gun _gun;

	private int shotsFired;

	private bool _hasVisibleTarget;
}
