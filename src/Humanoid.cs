using System;
using UnityEngine;

/// <summary>
/// An Actor with a body that bullets hit: its Health takes the damage (multiplied on the head),
/// and the hit that empties it kills the actor with a Body or Headshot cause.
/// </summary>
[RequireComponent(typeof(Health))]
public class Humanoid : Actor, IHittable, IExplodable, IPhysicsKillable
{
	/// <summary>
	/// A hit point within this distance of the head counts as a headshot.
	/// </summary>
	private const float head_radius = 0.25f;

	/// <summary>
	/// Length of a look-at ray; a miss ends its trail there.
	/// </summary>
	private const float look_range = 300f;

	/// <summary>
	/// How the humanoid aims its gun: pitch and yaw go to the Character's aim floats unless
	/// disabled (disable stops all aiming); shots start at the shoot point.
	/// </summary>
	[Serializable]
	public class WeaponHandler
	{
		public bool disable;

		public bool disablePitch;

		public bool disableYaw;

		public Transform shootPointReference;

		[NonSerialized]
		public Character character;

		public void SetPitch(float pitch)
		{
			character.SetFloat(Character.float_target_y, pitch);
		}

		public void SetYaw(float yaw)
		{
			character.SetFloat(Character.float_target_x, yaw);
		}

		/// <summary>
		/// Fires through onReady unless the handler is disabled; onDebug only draws.
		/// </summary>
		public void ExecuteWhenReady(Action onReady, Action onDebug)
		{
			if (!disable)
			{
				onReady();
			}
			onDebug();
		}
	}

	[SerializeField] protected WeaponHandler weaponHandler = new WeaponHandler();

	/// <summary>
	/// The Character's head bone, taken in Awake.
	/// </summary>
	protected Transform head;

	[SerializeField] protected Color customOutlineColor;

	protected Health _health;

	protected override void Awake()
	{
		base.Awake();
		head = _character.GetBone(Character.Bones.Head);
		SetHealth(GetComponent<Health>());
		weaponHandler.character = _character;
	}

	public virtual void SetHealth(Health health)
	{
		_health = health;
	}

	public void OnHit(Projectile.HitData data)
	{
		if (!IsAlive())
		{
			return;
		}
		bool headshot = Vector3.Distance(data.hitPoint, head.position) <= head_radius;
		_health.OnDamage(data.damage, headshot ? Hitbox.Head : Hitbox.Body);
		ShowDamageNumbers(data.damage, headshot);
		GameEvents.onHumanTakeDamage(this);
		if (_health.IsAlive())
		{
			return;
		}
		SetDead(headshot ? Actor.DeathCause.Headshot : Actor.DeathCause.Body);
		if (headshot)
		{
			OnHeadshot(data);
		}
	}

	/// <summary>
	/// A blast within the explosive's radius kills outright.
	/// </summary>
	public void OnExplosion(Explosive.ExplosionData data)
	{
		if (IsAlive())
		{
			SetDead(Actor.DeathCause.Explosion);
		}
	}

	/// <summary>
	/// A deadly piece (a hazard's debris) that strikes the body kills by force.
	/// </summary>
	public void OnPhysicsHit(DeadlyPhysics.Data data)
	{
		if (IsAlive())
		{
			SetDead(Actor.DeathCause.Force);
		}
	}

	public override void SetDead(Actor.DeathCause cause)
	{
		base.SetDead(cause);
		if (cause != Actor.DeathCause.Escaped)
		{
			PlayDeadSound(cause);
		}
	}

	public virtual void OnHeadshot(Projectile.HitData data)
	{
		The.UISounds.narratorHeadshot.Play();
	}

	protected virtual void ShowDamageNumbers(int damage, bool headshot)
	{
		The.DamageTexts.Show(head.position, damage.ToString(), Color.white);
	}

	protected virtual void PlayDeadSound(Actor.DeathCause cause = Actor.DeathCause.Body)
	{
		(cause == Actor.DeathCause.Headshot ? The.UISounds.enemyKilledHeadshot : The.UISounds.enemyKilled).Play();
	}

	/// <summary>
	/// What the head looks at along the line to the focus target: the first collider hit (its
	/// IHittable is the target, null for scenery), or a miss whose trail ends at the ray's range.
	/// Null without a focus target.
	/// </summary>
	protected Hit GetLookAtHit()
	{
		if (!_focusTarget)
		{
			return null;
		}
		Vector3 direction = (_focusTarget.position - head.position).normalized;
		Hit hit = new Hit { trailEnd = head.position + direction * look_range };
		if (Physics.Raycast(head.position, direction, out RaycastHit info, look_range, -34))
		{
			hit.point = info.point;
			hit.target = info.collider.GetComponentInParent<IHittable>();
		}
		return hit;
	}

	/// <summary>
	/// The flat (horizontal) unit direction of a vector.
	/// </summary>
	protected Vector3 Vector3FlatNormalized(Vector3 vector)
	{
		vector.y = 0f;
		return vector.normalized;
	}

	public bool DestroysProjectile()
	{
		return true;
	}

	/// <summary>
	/// The head, the bone a killing headshot pushes.
	/// </summary>
	public Transform GetTarget()
	{
		return head;
	}

	public bool IgnoreMultiHitCheck()
	{
		return false;
	}
}
