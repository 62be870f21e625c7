using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Helicopter derives from this; OnHit, Crash, OnKilled, OnWentUp and UpdateGraph are virtual so
/// subclasses can override them.
/// </summary>
public class FlyingObject : Vehicle,  IHittable, IExplodable
{
	[SerializeField]
	private float speed;

	[SerializeField]
	protected bool inAir = true;

	[SerializeField]
	protected Transform offset;

	[SerializeField]
	protected Explosive explosive;

	[SerializeField]
	protected List<HeliBlades> blades;

	[SerializeField]
	private SoundEffect loopSound;

	[SerializeField]
	private List<Transform> flyPoints;

	protected Rigidbody _rb;
	protected Vector3 _previousForward;
	protected Vector3 _prevPos;
	protected bool _exploded;
	protected bool _autoExit;

	protected AudioSource _loopAudioSource;
	protected bool goingUp;

	private bool _killable;

	private FlyingObject.FlyPath _path;

	private int _pathIndex;

	/// <summary>
	/// Auto-property with its own backing store, separate from the serialized speed field, so
	/// setting one leaves the other unchanged.
	/// </summary>
	public float Speed
	{
		get;
		set;
	}

	protected override void Awake()
	{
		base.Awake();
		this._rb = base.GetComponent<Rigidbody>();
		this.Speed = this.speed;
	}

	/// <summary>
	/// Each Listen here needs a matching Unsubscribe in OnDisable with the same handler, or a
	/// disabled object keeps receiving events.
	/// </summary>
	private void OnEnable()
	{
		GameEvents.onSoundChanged += OnSoundChanged;
		CinemaCameraController.onZoomLevelsUpdate += OnFovChange;
		GameEvents.onActorKilled += OnActorKilled;
	}

	private void OnDisable()
	{
		GameEvents.onSoundChanged -= OnSoundChanged;
		CinemaCameraController.onZoomLevelsUpdate -= OnFovChange;
		GameEvents.onActorKilled -= OnActorKilled;
	}

	/// <summary>
	/// A killed pilot brings it down; one that got away is no kill.
	/// </summary>
	private void OnActorKilled(Actor actor)
	{
		Vehicle.SeatData pilot;
		if (!this.seatMap.TryGetValue(Vehicle.Seats.Driver, out pilot) || pilot.takenBy != actor || actor.CauseOfDeath == Actor.DeathCause.Escaped)
		{
			return;
		}
		this.OnKilled();
	}

	private void OnSoundChanged(bool on)
    {
	}

	private void OnFovChange(float fov, Cameras activeCam)
	{
	}

	protected override Bounds PathFinderBounds()
	{
		return new Bounds(base.transform.position, this._initialBounds.size);
	}

	public override void ToggleEngine(bool on)
	{
		this._driving = on;
		if (on)
		{
			this.GoAlongPath();
		}
	}

	public override void ForceExit()
	{
		foreach (Vehicle.SeatData seat in this.seats)
		{
			if (seat.takenBy && seat.takenBy.IsAlive())
			{
				seat.takenBy.ExitVehicle();
			}
		}
	}

	private void GoAlongPath(FlyingObject.FlyPath path)
	{
		this._path = path;
		this._pathIndex = 0;
	}

	private void Ascend(Vector3 position, Action afterUp)
	{
	}

	protected virtual void OnWentUp(Action afterUp)
	{
	}

	private void Descend()
	{
	}

	public void SetLookDirection(float a)
	{
	}

	private void TurnBlades()
	{
	}

	/// <summary>
	/// Only a landed flying object blocks the ground that the pathfinder scans.
	/// </summary>
	protected override void UpdateGraph(Bounds bounds)
	{
		if (!this.inAir)
		{
			base.UpdateGraph(bounds);
		}
	}

	public bool InFlight()
	{
		return default(bool);
	}

	public void IncreaseAlert()
	{
	}

	/// <summary>
	/// Takes off once the pilot is at the controls, then flies from point to point of its path; at its
	/// end, with autoExit, whoever rides in it gets away.
	/// </summary>
	private void Update()
	{
		Vehicle.SeatData pilot;
		if (!this._driving && this._alive && this._path.positions == null && this.seatMap.TryGetValue(Vehicle.Seats.Driver, out pilot) && pilot.takenBy && pilot.takenBy.IsAlive() && pilot.takenBy.IsDriving())
		{
			this.ToggleEngine(true);
		}
		if (!this._driving || this._path.positions == null || this._pathIndex >= this._path.positions.Length)
		{
			return;
		}
		Vector3 target = this._path.positions[this._pathIndex];
		this.LookAt(target);
		base.transform.position = Vector3.MoveTowards(base.transform.position, target, this.Speed * Time.deltaTime);
		if (base.transform.position == target)
		{
			this._pathIndex++;
			if (this._autoExit && this._pathIndex == this._path.positions.Length)
			{
				this.OnArrived();
			}
		}
	}

	private void LookAt(Vector3 point)
	{
		Vector3 direction = point - base.transform.position;
		direction.y = 0f;
		if (direction != Vector3.zero)
		{
			base.transform.rotation = Quaternion.LookRotation(direction);
		}
	}

	/// <summary>
	/// Brought down (or its pilot killed), it stops flying and crashes.
	/// </summary>
	protected virtual void OnKilled()
	{
		this._driving = false;
		if (this._alive)
		{
			this.Crash();
		}
	}

	/// <summary>
	/// A crashing flying object comes to rest where it hits.
	/// </summary>
	private void OnCollisionEnter(Collision other)
	{
		if (!this._alive)
		{
			this._rb.isKinematic = true;
		}
	}

	/// <summary>
	/// It falls, and whoever rides in it dies.
	/// </summary>
	protected virtual void Crash()
	{
		this._alive = false;
		foreach (Vehicle.SeatData seat in this.seats)
		{
			if (seat.takenBy && seat.takenBy.IsAlive())
			{
				seat.takenBy.SetDead(Actor.DeathCause.Explosion);
			}
		}
		this._rb.isKinematic = false;
	}

	public virtual void OnHit(Projectile.HitData data)
	{
	}

	public bool DestroysProjectile()
	{
		return default(bool);
	}

	public Transform GetTarget()
    {
		return null;
    }

	public bool IgnoreMultiHitCheck()
	{
		return default(bool);
	}

	public void GoAlongPath()
	{
		this.GoAlongPath(new FlyingObject.FlyPath { positions = this.flyPoints.Select(point => point.position).ToArray() });
	}

	public void SetPath(List<Transform> path, bool autoExit = true)
	{
		this.flyPoints = path;
		this._autoExit = autoExit;
	}

	/// <summary>
	/// A blast brings it down.
	/// </summary>
	public void OnExplosion(Explosive.ExplosionData data)
	{
		this.OnKilled();
	}

	// Nested Types

	public struct FlyPath
		{
			/// <summary>
			/// Value type: copying a FlyPath copies distance, but the copy's positions still refers
			/// to the same array.
			/// </summary>
			public float distance;

			public Vector3[] positions;
		}
}
