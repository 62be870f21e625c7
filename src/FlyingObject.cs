using DG.Tweening;
using System;
using System.Collections.Generic;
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
	}

	/// <summary>
	/// Each Listen here needs a matching Unsubscribe in OnDisable with the same handler, or a
	/// disabled object keeps receiving events.
	/// </summary>
	private void OnEnable()
	{
		GameEvents.onSoundChanged += OnSoundChanged;
		CinemaCameraController.onZoomLevelsUpdate += OnFovChange;
	}

	private void OnDisable()
	{
		GameEvents.onSoundChanged -= OnSoundChanged;
		CinemaCameraController.onZoomLevelsUpdate -= OnFovChange;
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
	}

	public override void ForceExit()
	{
	}

	private void GoAlongPath(FlyingObject.FlyPath path)
	{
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

	private void Update()
	{
	}

	private void LookAt(Vector3 point)
	{
	}

	protected virtual void OnKilled()
	{
	}

	private void OnCollisionEnter(Collision other)
	{
	}

	protected virtual void Crash()
	{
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
	}

	public void SetPath(List<Transform> path, bool autoExit = true)
	{
	}

	public void OnExplosion(Explosive.ExplosionData data)
	{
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
