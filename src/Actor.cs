using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Unity adds a BaseBehaviour and a Mover when Actor is added and blocks removing them while Actor
/// remains.
/// </summary>
[RequireComponent(typeof(BaseBehaviour), typeof(Mover))]
public class Actor : MonoBehaviour
{
	public Actor.State CurrentState
	{
		get
		{
			return _state;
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
			return _cause;
		}
	}

	public Actor.MentalState Mental
	{
		get
		{
			return _mentalState;
		}
	}

	public Character Character
	{
		get
		{
			return _character;
		}
	}

	protected virtual void Awake()
	{
		_character = GetComponentInChildren<Character>();
		_mover = GetComponent<Mover>();
		GameEvents.onActorCreated(this);
	}

	protected void ToggleRagdoll(bool on, bool explosion)
	{
		_character.ToggleRagdoll(on);
		// An explosion throws the body itself; any other death lets it fall.
		if (on && !explosion)
		{
			_character.PlayFallPhysics();
		}
	}

	public virtual void SetDead(Actor.DeathCause cause)
	{
		_cause = cause;
		_state = Actor.State.Dead;
		if (cause != Actor.DeathCause.Escaped)
		{
			ToggleRagdoll(true, cause == Actor.DeathCause.Explosion);
			PlayDead();
		}
		GameEvents.onActorKilled(this);
		if (onDeadAction == Actor.PostMortemAction.DeactivateGO)
		{
			gameObject.SetActive(false);
		}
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
		ownedVehicle = vehicle;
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
		_behaviours = new Dictionary<Actor.MentalState, List<BaseBehaviour>>
		{
			{ Actor.MentalState.Calm, state.calm },
			{ Actor.MentalState.Confused, state.confused },
			{ Actor.MentalState.Alerted, state.alerted }
		};
	}

	public void SetDefaultSpeed(float speed)
	{
		_defaultSpeed = speed;
		_mover.speed = speed;
	}

	public virtual void StartAI()
	{
	}

	public void UpdateState(Actor.State state)
	{
	}

	/// <summary>
	/// Calm becomes Confused, Confused becomes Alerted; an alerted actor stays so. Either way the
	/// actor has reacted.
	/// </summary>
	public void IncreaseMentalState()
	{
		_mentalState = (Actor.MentalState)Mathf.Min((int)_mentalState + 1, (int)Actor.MentalState.Alerted);
		reacted = true;
	}

	private void HandleMentalIncrease()
	{
	}

	public virtual void Destroy()
	{
	}

	public void Stop()
	{
		_mover.Stop();
	}

	public bool IsAlive()
	{
		return _state != Actor.State.Dead;
	}

	public void MoveTo(Vector3 point)
	{
		_mover.MoveTo(point);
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

	/// <summary>
	/// Raised with true when the view turns first person, false for third person.
	/// </summary>
	public static Action<bool> onCameraChanged = delegate { };

	/// <summary>
	/// Raised when the cameras get a new target to follow.
	/// </summary>
	public static Action onCameraTargetChanged = delegate { };

	protected Dictionary<Actor.MentalState, int> _behaviorIndexes;

	protected Dictionary<Actor.MentalState, List<BaseBehaviour>> _behaviours;

	protected float _defaultSpeed;

	protected bool _running;

	protected VehicleDriver _driver;

	protected Actor.MentalState _driverState;

	protected float _moveType;

	protected bool _ready;

	/// <summary>
	/// Set when the actor reacts (its mental state rises); a vehicle clears it once it has seen it.
	/// </summary>
	public bool reacted;

	/// <summary>
	/// The vehicle whose seat the actor has reserved; the seat clears it when it is freed.
	/// </summary>
	public Vehicle ownedVehicle;

	public Actor.PostMortemAction onDeadAction;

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
		Force,
		Escaped
	}

	/// <summary>
	/// What becomes of the body once the actor is dead: None leaves it in the scene.
	/// </summary>
	public enum PostMortemAction
	{
		None,
		DeactivateGO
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
