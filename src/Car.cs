using UnityEngine;

public class Car : Vehicle, IExplodable, IHittable, ILockable {
	#region Editor

	[SerializeField] private float maxSpeed;

	[SerializeField]
	private float acceleration;

	[SerializeField]
	private float deceleration;

	[SerializeField] private Transform smokeEffect;

	[SerializeField]
	private int life;

	[SerializeField] private Collider explodedCollider;

	[SerializeField]
	private bool canExplode;

	[SerializeField] private float smokeMultiplier;

	[SerializeField]
	private Color dead;

	public GameObject forceReference;

	public GameObject colliders;

	public Transform[] wheels;

	public BezierSpline path;

	public Collider mainCollider;
	#endregion

	#region In-game
	protected float _maxSpeed;

	protected float _acceleration;

	protected float _deceleration;

	protected float _speed;

	protected bool _engineRunning;

	protected Collider[] _colliders;

	protected float _progress;

	protected Vector3 _previousDirection;

	protected float _previousSpeed;

	private Health _health;

	private float _gridUpdate;
	#endregion

	/// <summary>
	/// Overrides the Vehicle Awake; Unity calls it once when the object loads, before Start.
	/// </summary>
	protected override void Awake() {
		base.Awake();
	}

	protected override Bounds PathFinderBounds() {
		return new Bounds(transform.position, _initialBounds.size);
	}

	public void TestDrive() { }

	/// <summary>
	/// Unity also calls this in the editor when the component is first added or reset from its
	/// menu.
	/// </summary>
	public void Reset() { }

	public void TestStop() { }

	private void ToggleSmoke(bool active) { }

	public void OnHit(Projectile.HitData data) { }

	/// <summary>
	/// These IHittable answers are fixed at false: projectiles are never destroyed and the
	/// multi-hit check is never ignored.
	/// </summary>
	public bool DestroysProjectile() {
		return false;
	}

	public Transform GetTarget() {
		return null;
	}

	public bool IgnoreMultiHitCheck() {
		return false;
	}

	public void OnExplosion(Explosive.ExplosionData data) { }

	private void Explode() { }

	/// <summary>
	/// Unity runs LateUpdate after every Update in the same frame.
	/// </summary>
	private void LateUpdate() { }

	public void Snap() { }

	private void Init() { }

	public override void ToggleEngine(bool on = true) { }

	private void Update() { }

	private void UpdateSpeed() { }

	private float TurningDifference() {
		return 0f;
	}

	protected virtual void SetPosition(Vector3 position) { }

	private void Turn() { }

	protected virtual void DriveAlongPath() { }

	protected override void OnArrived() { }

	public override void ForceExit() { }

	private void Accelerate() { }

	private void Decelerate(float toMin = 0f) { }

	private void UpdateSpeedForces() { }

	/// <summary>
	/// A wrecked car is no target: ReturnTarget then gives Vector3.zero.
	/// </summary>
	public bool AliveCheck() {
		return _alive;
	}

	public Vector3 ReturnTarget() {
		return AliveCheck() ? transform.position : Vector3.zero;
	}
}
