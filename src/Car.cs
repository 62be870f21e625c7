using System.Collections.Generic;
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

	/// <summary>
	/// The spots whose enemies take the car's seats, in seat order (the first drives).
	/// </summary>
	[SerializeField] private List<EnemySpot> crew = new List<EnemySpot>();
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

	private float _length;
	#endregion

	/// <summary>
	/// Overrides the Vehicle Awake; Unity calls it once when the object loads, before Start.
	/// </summary>
	protected override void Awake() {
		base.Awake();
		_maxSpeed = maxSpeed;
		_acceleration = acceleration;
		_deceleration = deceleration;
		_health = GetComponent<Health>();
		_health.ResetHealthTo(life);
		if (!path)
			return;
		// The path's length, measured along 20 chords.
		for (int i = 0; i < 20; i++)
			_length += Vector3.Distance(path.GetPoint(i / 20f), path.GetPoint((i + 1) / 20f));
	}

	private void OnEnable() {
		GameEvents.onEnemyCreated += OnEnemyCreated;
		GameEvents.onActorKilled += OnActorKilled;
	}

	private void OnDisable() {
		GameEvents.onEnemyCreated -= OnEnemyCreated;
		GameEvents.onActorKilled -= OnActorKilled;
	}

	private void OnEnemyCreated(Enemy enemy, EnemySpot spot) {
		if (crew.Contains(spot))
			enemy.TryToDrive(this);
	}

	/// <summary>
	/// A killed driver stops the car: the others fall off and the car rolls to a halt.
	/// </summary>
	private void OnActorKilled(Actor actor) {
		Vehicle.SeatData driver;
		if (!seatMap.TryGetValue(Vehicle.Seats.Driver, out driver) || driver.takenBy != actor)
			return;
		foreach (Vehicle.SeatData seat in seats) {
			if (seat.takenBy && seat.takenBy.IsAlive())
				seat.takenBy.ExitVehicle();
		}
		ToggleEngine(false);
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

	/// <summary>
	/// Each hit takes one of the car's `life` (a hit with no hitbox costs 1); the last one wrecks it.
	/// </summary>
	public void OnHit(Projectile.HitData data) {
		if (_alive && canExplode && _health.OnDamage(data.damage, null) <= 0)
			Explode();
	}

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

	public void OnExplosion(Explosive.ExplosionData data) {
		if (canExplode)
			Explode();
	}

	/// <summary>
	/// The car is wrecked: the engine dies and whoever rides in it dies with it.
	/// </summary>
	private void Explode() {
		if (!_alive)
			return;
		_alive = false;
		ToggleEngine(false);
		foreach (Vehicle.SeatData seat in seats) {
			if (seat.takenBy && seat.takenBy.IsAlive())
				seat.takenBy.SetDead(Actor.DeathCause.Explosion);
		}
	}

	/// <summary>
	/// Unity runs LateUpdate after every Update in the same frame.
	/// </summary>
	private void LateUpdate() { }

	public void Snap() { }

	private void Init() { }

	public override void ToggleEngine(bool on = true) {
		_engineRunning = on;
		_driving = on;
	}

	/// <summary>
	/// The engine starts once the driver is at the wheel and someone on board has reacted; the car
	/// speeds up while it runs and slows to a halt once it is off.
	/// </summary>
	private void Update() {
		Vehicle.SeatData driver;
		if (!_driving && _alive && path && seatMap.TryGetValue(Vehicle.Seats.Driver, out driver) && driver.takenBy && driver.takenBy.IsAlive() && driver.takenBy.IsDriving() && AllReady())
			ToggleEngine(true);
		if (_engineRunning)
			_speed = Mathf.Min(_speed + _acceleration * Time.deltaTime, _maxSpeed);
		else
			_speed = Mathf.Max(_speed - _deceleration * Time.deltaTime, 0f);
		if (_speed > 0f)
			DriveAlongPath();
	}

	private void UpdateSpeed() { }

	private float TurningDifference() {
		return 0f;
	}

	protected virtual void SetPosition(Vector3 position) { }

	private void Turn() { }

	/// <summary>
	/// Moves the car on along its path at its speed. At the end it stops, and whoever rides in it
	/// gets away.
	/// </summary>
	protected virtual void DriveAlongPath() {
		_progress = Mathf.Min(_progress + _speed * Time.deltaTime / _length, 1f);
		transform.position = path.GetPoint(_progress);
		transform.rotation = Quaternion.LookRotation(path.GetDirection(_progress));
		if (_progress < 1f)
			return;
		ToggleEngine(false);
		_speed = 0f;
		base.OnArrived();
	}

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
