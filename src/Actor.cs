using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Unity adds a BaseBehaviour when Actor is added and blocks removing it while Actor remains.
/// </summary>
[RequireComponent(typeof(BaseBehaviour))]
public class Actor : MonoBehaviour
{
	public Actor.State CurrentState
	{
		get
		{
			return default(Actor.State);
		}
	}

	public Actor.MentalState DriverMental
	{
		get
		{
			return default(Actor.MentalState);
		}
	}

	public Actor.DeathCause CauseOfDeath
	{
		get
		{
			return default(Actor.DeathCause);
		}
	}

	public Actor.MentalState Mental
	{
		get
		{
			return default(Actor.MentalState);
		}
	}

	public Character Character
	{
		get
		{
			return null;
		}
	}

	protected virtual void Awake()
	{
	}

	protected void ToggleRagdoll(bool on, bool explosion)
	{
	}

	public virtual void SetDead(Actor.DeathCause cause)
	{
	}

	protected virtual void PlayDead()
	{
	}

	private void UnreserveVehicle()
	{
	}

	protected bool InVehicle()
	{
		return false;
	}

	public void Interrupt(Interruption interruption)
	{
	}

	public void ReserveSeat(Vehicle vehicle, Vehicle.SeatData seat)
	{
	}

	public void EnterVehicle(Vehicle vehicle, Vehicle.SeatData seat, bool animate = true)
	{
	}

	private VehicleDriver GetDriverObject(Vehicle vehicle, Vehicle.SeatData seat)
	{
		return null;
	}

	public void ExitVehicle()
	{
	}

	private void OnExitCar()
	{
	}

	public void OnVehicleArrived()
	{
	}

	public void TryToDrive(Vehicle car)
	{
	}

	public void CheckForDriver(Vehicle car)
	{
	}

	public void SetBehaviours(ActorBehaviour state)
	{
	}

	public void SetDefaultSpeed(float speed)
	{
	}

	public virtual void StartAI()
	{
	}

	public void UpdateState(Actor.State state)
	{
	}

	public void IncreaseMentalState()
	{
	}

	private void HandleMentalIncrease()
	{
	}

	public virtual void Destroy()
	{
	}

	public void Stop()
	{
	}

	public bool IsAlive()
	{
		return false;
	}

	public void MoveTo(Vector3 point)
	{
	}

	public void MoveTo(Vector3[] options)
	{
	}

	public void SetAnimation(Character.AnimationType anim)
	{
	}

	public void SetTrigger(string trigger)
	{
	}

	public void SetFloatStand(float value)
	{
	}

	public void SetFloat(string anim, float value)
	{
	}

	/// <summary>
	/// The tween duration defaults to 0.25 when callers omit it.
	/// </summary>
	public void DOFloat(string name, float value, float duration = 0.25f)
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void SetMoveSpeed()
	{
	}

	public void SetMoveType(float type)
	{
	}

	private void OnStartMoving()
	{
	}

	private void OnStopMoving()
	{
	}

	public virtual bool CanMove()
	{
		return false;
	}

	protected virtual void OnStopped()
	{
	}

	private BaseBehaviour GetCurrentBehaviour()
	{
		return null;
	}

	public void GameUpdate(float deltaTime)
	{
	}

	private void UpdateBehaviour(float deltaTime)
	{
	}

	protected virtual void FinalUpdate(float deltaTime)
	{
	}

	public void RotateTowards(Transform point)
	{
	}

	private void UpdateInterruptions(float deltaTime)
	{
	}

	public virtual bool CanHear(Vector3 point)
	{
		return false;
	}

	public void SetToRun(bool run = true)
	{
	}

	public bool IsDriving()
	{
		return false;
	}

	public bool HasCarSet()
	{
		return false;
	}

	public Vehicle.SeatData GetSeatReserved()
	{
		return null;
	}

	/// <summary>
	/// Static, so one value is shared by all actors, not set per instance.
	/// </summary>
	public static float default_radius;

	protected Mover _mover;

	protected Character _character;

	protected Transform _focusTarget;

	protected Interruption _interruption;

	/// <summary>
	/// Every actor starts Standing until its state is updated.
	/// </summary>
	protected Actor.State _state = Actor.State.Standing;

	/// <summary>
	/// Never initialised, so it starts as Calm, the enum's default; _driverState does too.
	/// </summary>
	protected Actor.MentalState _mentalState;

	/// <summary>
	/// Starts as Body, so a death that never records a cause reports Body.
	/// </summary>
	protected Actor.DeathCause _cause = Actor.DeathCause.Body;

	public Action<int> updateState;

	protected Dictionary<Actor.MentalState, int> _behaviorIndexes;

	protected Dictionary<Actor.MentalState, List<BaseBehaviour>> _behaviours;

	protected float _defaultSpeed;

	protected bool _running;

	protected VehicleDriver _driver;

	protected Actor.MentalState _driverState;

	protected float _moveType;

	protected bool _ready;

	/// <summary>
	/// Members are implicitly 0 to 4 in this order, so inserting or reordering changes any int
	/// stored for them.
	/// </summary>
	public enum State
	{
		Standing,
		Calculating,
		Moving,
		Aiming,
		Dead
	}

	public enum DeathCause
	{
		Body,
		Headshot,
		Explosion,
		Fall,
		Force
	}

	/// <summary>
	/// Calm is 0, the default value, so it stays first unless default-initialised fields should
	/// start elsewhere.
	/// </summary>
	public enum MentalState
	{
		Calm,
		Confused,
		Alerted
	}
}
