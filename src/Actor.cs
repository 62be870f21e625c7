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
		_behaviorIndexes = new Dictionary<Actor.MentalState, int>();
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
		if (_driver != null)
		{
			_driver.UnreserveVehicle();
		}
	}

	protected bool InVehicle()
	{
		if (_driver != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The interruption takes over from the behaviour (the actor stops) until it is done.
	/// </summary>
	public void Interrupt(Interruption interruption)
	{
		_interruption = interruption;
		_interruption.Play(this);
	}

	public void ReserveSeat(Vehicle vehicle, Vehicle.SeatData seat)
	{
		ownedVehicle = vehicle;
	}

	public void EnterVehicle(Vehicle vehicle, Vehicle.SeatData seat, bool animate = true)
	{
		_driver = GetDriverObject(vehicle, seat);
		_driver.Enter(animate);
	}

	/// <summary>
	/// The actor's hold on that seat: the one it already has, or a new one that reserves the seat.
	/// </summary>
	private VehicleDriver GetDriverObject(Vehicle vehicle, Vehicle.SeatData seat)
	{
		if (_driver != null && _driver.vehicle == vehicle && _driver.seat == seat)
		{
			return _driver;
		}
		return new VehicleDriver(this, vehicle, seat);
	}

	/// <summary>
	/// Out of a moving vehicle the actor falls off; out of a standing one it leaves by the door.
	/// </summary>
	public void ExitVehicle()
	{
		if (_driver == null)
		{
			return;
		}
		if (_driver.vehicle.Driving)
		{
			_driver.FallOff(OnExitCar);
			return;
		}
		_driver.Exit(OnExitCar);
	}

	private void OnExitCar()
	{
		_driver = null;
		if (IsAlive())
		{
			GetCurrentBehaviour().StartNext(this);
		}
	}

	/// <summary>
	/// The vehicle reached the end of its way: its riders got away.
	/// </summary>
	public void OnVehicleArrived()
	{
		GameEvents.onActorEscaped(this);
	}

	/// <summary>
	/// Takes the car's first free seat (the driver's while it is free); the actor boards when its AI
	/// starts.
	/// </summary>
	public void TryToDrive(Vehicle car)
	{
		Vehicle.SeatData seat = car.FindSeat();
		if (seat != null)
		{
			_driver = GetDriverObject(car, seat);
		}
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
		_ready = true;
		GetCurrentBehaviour().StartNext(this);
	}

	public void UpdateState(Actor.State state)
	{
		_state = state;
		updateState?.Invoke((int)state);
	}

	/// <summary>
	/// Calm becomes Confused, Confused becomes Alerted; an alerted actor stays so. Either way the
	/// actor has reacted.
	/// </summary>
	public void IncreaseMentalState()
	{
		Actor.MentalState previous = _mentalState;
		_mentalState = (Actor.MentalState)Mathf.Min((int)_mentalState + 1, (int)Actor.MentalState.Alerted);
		reacted = true;
		if (_mentalState != previous)
		{
			HandleMentalIncrease();
		}
	}

	/// <summary>
	/// A started actor that is startled stops for a second, then runs its new state's behaviours.
	/// </summary>
	private void HandleMentalIncrease()
	{
		if (_ready && IsAlive())
		{
			Interrupt(new BlockerInterruption(this, 1f, Character.trigger_alert));
		}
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
		_character.SwitchAnimationTo(anim);
	}

	public void SetTrigger(string trigger)
	{
		_character.SetTrigger(trigger);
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
		_mover.onStartMoving += OnStartMoving;
		_mover.onStopMoving += OnStopMoving;
	}

	private void OnDisable()
	{
		_mover.onStartMoving -= OnStartMoving;
		_mover.onStopMoving -= OnStopMoving;
	}

	private void SetMoveSpeed()
	{
	}

	public void SetMoveType(float type)
	{
	}

	private void OnStartMoving()
	{
		UpdateState(Actor.State.Moving);
		SetAnimation(Character.AnimationType.Move);
	}

	/// <summary>
	/// Where the actor stops at an exit it has got away; otherwise its behaviour hears that the path
	/// is done, and a completed behaviour hands on to the next.
	/// </summary>
	private void OnStopMoving()
	{
		if (!IsAlive())
		{
			return;
		}
		UpdateState(Actor.State.Standing);
		SetAnimation(Character.AnimationType.Stand);
		if (_interruption != null)
		{
			return;
		}
		foreach (PointOfInterest point in The.Director.GetPoints().points)
		{
			if (point is ExitPoint && Vector3.Distance(point.transform.position, transform.position) < 0.5f)
			{
				GameEvents.onActorEscaped(this);
				return;
			}
		}
		BaseBehaviour behaviour = GetCurrentBehaviour();
		behaviour.OnPathFinished(this);
		if (behaviour.IsCompleted() && behaviour == GetCurrentBehaviour())
		{
			int index;
			_behaviorIndexes.TryGetValue(_mentalState, out index);
			_behaviorIndexes[_mentalState] = index + 1;
			GetCurrentBehaviour().StartNext(this);
		}
	}

	public virtual bool CanMove()
	{
		if (!IsAlive() || InVehicle() || _interruption != null)
		{
			return false;
		}
		return true;
	}

	protected virtual void OnStopped()
	{
	}

	/// <summary>
	/// The behaviour of the mental state at its index; past the list (or with none set), the
	/// actor's own standing step.
	/// </summary>
	private BaseBehaviour GetCurrentBehaviour()
	{
		List<BaseBehaviour> list = null;
		int index;
		_behaviorIndexes.TryGetValue(_mentalState, out index);
		if (_behaviours != null && _behaviours.TryGetValue(_mentalState, out list) && list != null && index < list.Count)
		{
			return list[index];
		}
		return GetComponent<BaseBehaviour>();
	}

	public void GameUpdate(float deltaTime)
	{
		if (!_ready || !IsAlive())
		{
			return;
		}
		UpdateInterruptions(deltaTime);
		if (_interruption != null)
		{
			return;
		}
		UpdateBehaviour(deltaTime);
		FinalUpdate(deltaTime);
	}

	private void UpdateBehaviour(float deltaTime)
	{
		GetCurrentBehaviour().GameUpdate(this, deltaTime);
	}

	protected virtual void FinalUpdate(float deltaTime)
	{
	}

	/// <summary>
	/// Turns the actor about its up axis to face the point.
	/// </summary>
	public void RotateTowards(Transform point)
	{
		Vector3 direction = point.position - transform.position;
		direction.y = 0f;
		if (direction != Vector3.zero)
		{
			transform.rotation = Quaternion.LookRotation(direction);
		}
	}

	/// <summary>
	/// A finished interruption hands the actor back to its current behaviour.
	/// </summary>
	private void UpdateInterruptions(float deltaTime)
	{
		if (_interruption == null)
		{
			return;
		}
		_interruption.Update(deltaTime, this);
		if (!_interruption.done)
		{
			return;
		}
		_interruption.Finish(this);
		_interruption = null;
		GetCurrentBehaviour().StartNext(this);
	}

	/// <summary>
	/// An actor hears what happens within default_radius of it; while no radius is set, it hears
	/// whatever the director passes on.
	/// </summary>
	public virtual bool CanHear(Vector3 point)
	{
		if (default_radius > 0f && Vector3.Distance(transform.position, point) > default_radius)
		{
			return false;
		}
		return true;
	}

	public void SetToRun(bool run = true)
	{
	}

	public bool IsDriving()
	{
		if (_driver == null)
		{
			return false;
		}
		return _driver.IsDriving();
	}

	public bool HasCarSet()
	{
		if (_driver == null)
		{
			return false;
		}
		return true;
	}

	public Vehicle.SeatData GetSeatReserved()
	{
		if (_driver == null)
		{
			return null;
		}
		return _driver.seat;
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
