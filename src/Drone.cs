/*
 * Hovers a drone above an actor and blows it up, spilling its gem box, once it is hit or caught in
 * an explosion. AttachTo must run first: it stores the actor and the height offset, and it sets
 * the alive flag that Update, OnHit and OnExplosion all check. While alive, Update moves the drone
 * each frame toward the point above the actor. OnHit and OnExplosion both lead to Explode, which
 * clears the flag so the blast happens once, then detaches and breaks the box before deactivating
 * the drone.
 */
using DG.Tweening;
using DG.Tweening.Plugins;
using UnityEngine;

// Token: 0x0200007E RID: 126
public class Drone : MonoBehaviour, IHittable, IExplodable, ILockable
{
	// Token: 0x060003B9 RID: 953 RVA: 0x00A7683C File Offset: 0x00A7683C
	public void AttachTo(Actor actor)
	{
		_actor = actor;
		_alive = true;
		// The offset is measured once. For example, a drone at y 5 over an actor at y 1 gives 4,
		// so the drone keeps hovering 4 units above wherever the actor moves.
		_initialHeight = transform.position.y - actor.transform.position.y;
	}

	// Token: 0x060003BA RID: 954 RVA: 0x00A76D98 File Offset: 0x00A76D98
	private bool CheckPosition(Vector3 position)
	{
		return default(bool);
	}

	// Token: 0x060003BB RID: 955 RVA: 0x00A76E6C File Offset: 0x00A76E6C
	private bool CheckTrajectory(Vector3 position)
	{
		return default(bool);
	}

	// Token: 0x060003BC RID: 956 RVA: 0x00A76948 File Offset: 0x00A76948
	public void Reposition(Vector3 position, bool animate)
	{
	}

	// Token: 0x060003BD RID: 957 RVA: 0x00A77024 File Offset: 0x00A77024
	private void OnStopped()
	{
	}

	// Token: 0x060003BE RID: 958 RVA: 0x00A77104 File Offset: 0x00A77104
	/// <summary>
	/// Follows its actor at its height.
	/// </summary>
	private void Update()
	{
		// Until AttachTo runs, _actor is null, so this check keeps the next line from
		// dereferencing it.
		if (!_alive)
		{
			return;
		}
		Vector3 target = _actor.transform.position + Vector3.up * _initialHeight;
		// MoveTowards steps at most speed times the frame time and never overshoots. For example,
		// speed 2 at 0.02 s per frame moves up to 0.04 units.
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
	}

	// Token: 0x060003BF RID: 959 RVA: 0x00A77510 File Offset: 0x00A77510
	public void PlayHit()
	{
	}

	// Token: 0x060003C0 RID: 960 RVA: 0x00A77598 File Offset: 0x00A77598
	private void OnGameStatusChanged(ObjectivesTracker.Status state, ObjectivesTracker.StatusData data)
	{
	}

	// Token: 0x060003C1 RID: 961 RVA: 0x00A7764C File Offset: 0x00A7764C
	public Vector3 ReturnTarget()
	{
		// A dead drone reports the world origin instead of its last position.
		return AliveCheck() ? transform.position : Vector3.zero;
	}

	// Token: 0x060003C2 RID: 962 RVA: 0x00A77720 File Offset: 0x00A77720
	public bool AliveCheck()
	{
		return _alive;
	}

	// Token: 0x060003C3 RID: 963 RVA: 0x00A77728 File Offset: 0x00A77728
	private void OnEnable()
	{
	}

	// Token: 0x060003C4 RID: 964 RVA: 0x00A779C0 File Offset: 0x00A779C0
	private void OnDisable()
	{
	}

	// Token: 0x060003C5 RID: 965 RVA: 0x00A77C74 File Offset: 0x00A77C74
	private void OnSoundChanged(bool on)
	{
	}

	// Token: 0x060003C6 RID: 966 RVA: 0x00A77D54 File Offset: 0x00A77D54
	private void OnFovChange(float fov, Cameras activeCam)
	{
	}

	// Token: 0x060003C7 RID: 967 RVA: 0x00A77E94 File Offset: 0x00A77E94
	public void OnHit(Projectile.HitData data)
	{
		// Hits on a drone that has already blown up are ignored.
		if (_alive)
		{
			Explode();
		}
	}

	// Token: 0x060003C8 RID: 968 RVA: 0x00A78364 File Offset: 0x00A78364
	public bool DestroysProjectile()
	{
		return default(bool);
	}

	// Token: 0x060003C9 RID: 969 RVA: 0x00A7836C File Offset: 0x00A7836C
	public Transform GetTarget()
	{
		return null;
	}

	// Token: 0x060003CA RID: 970 RVA: 0x00A78374 File Offset: 0x00A78374
	public bool IgnoreMultiHitCheck()
	{
		return default(bool);
	}

	// Token: 0x060003CB RID: 971 RVA: 0x00A7837C File Offset: 0x00A7837C
	public void OnExplosion(Explosive.ExplosionData data)
	{
		if (_alive)
		{
			Explode();
		}
	}

	// Token: 0x060003CC RID: 972 RVA: 0x00A77E98 File Offset: 0x00A77E98
	/// <summary>
	/// The drone blows up and lets its gem box fall open.
	/// </summary>
	private void Explode()
	{
		// The flag is cleared first so that any hit or explosion arriving during this call, or
		// later, does not run Explode again.
		_alive = false;
		Instantiate(explosion, transform.position, transform.rotation);
		droneExplosion.Play3D();
		// The box is detached keeping its world pose, so it stays where it was and stays active
		// when the drone's object is deactivated below.
		box.transform.SetParent(null, true);
		box.Break();
		gameObject.SetActive(false);
	}

	// Token: 0x060003CD RID: 973 RVA: 0x00A7851C File Offset: 0x00A7851C
	private void OnDrawGizmos()
	{
	}

	// Token: 0x04000272 RID: 626
	[SerializeField]
	private GameObject explosion;

	// Token: 0x04000273 RID: 627
	[SerializeField]
	private GemBox box;

	// Token: 0x04000274 RID: 628
	[SerializeField]
	private float waitTime;

	// Token: 0x04000275 RID: 629
	[SerializeField]
	private float speed;

	// Token: 0x04000276 RID: 630
	[SerializeField]
	private Ease ease;

	// Token: 0x04000277 RID: 631
	[SerializeField]
	private SoundEffect droneExplosion;

	// Token: 0x04000278 RID: 632
	[SerializeField]
	private SoundEffect droneLoop;

	// Token: 0x04000279 RID: 633
	protected AudioSource _droneloopAudioSource;

	// Token: 0x0400027A RID: 634
	private bool _alive;

	// Token: 0x0400027B RID: 635
	private float _initialHeight;

	// Token: 0x0400027C RID: 636
	private Actor _actor;

	// Token: 0x0400027D RID: 637
	private bool _lookingForPath;

	// Token: 0x0400027E RID: 638
	private int _maxTries;

	// Token: 0x0400027F RID: 639
	private Vector3 _direction;

	// Token: 0x04000280 RID: 640
	private Vector3 _position;

	// Token: 0x04000281 RID: 641
	private float _rotationSpeed;
}
