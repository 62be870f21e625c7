using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ObjectivesTracker : MonoBehaviour
{
	private ObjectivesTracker.Status _status;

	private Dictionary<Enemy, int> _enemies;

	private Dictionary<int, int> _kills;

	private Dictionary<Actor.DeathCause, int> _deathCauses;

	private Dictionary<int, int> _initialEnemyCount;

	private List<ITrackable> _trackables;

	private float _winDelay;

	/// <summary>
	/// Seconds between the last objective kill and the win.
	/// </summary>
	[SerializeField] private float winDelay = 1f;

	private bool _completed;

	private int _lastDistinct;

	public Dictionary<Enemy, int> Enemies
	{
		get
		{
			return _enemies;
		}
	}

	/// <summary>
	/// How many kill objectives the level has, one per distinct enemy kind.
	/// </summary>
	public int Count
	{
		get
		{
			return _initialEnemyCount.Count;
		}
	}

	private void Awake()
	{
		_enemies = new Dictionary<Enemy, int>();
		_kills = new Dictionary<int, int>();
		_deathCauses = new Dictionary<Actor.DeathCause, int>();
		_initialEnemyCount = new Dictionary<int, int>();
		_trackables = new List<ITrackable>();
		The.Tracker = this;
	}

	public Dictionary<int, int> GetInitialEnemies()
	{
		return _initialEnemyCount;
	}

	public Dictionary<int, int> GetEnemiesKilled()
	{
		return _kills;
	}

	/// <summary>
	/// A living enemy of that distinct kind that no tracker follows yet.
	/// </summary>
	public Enemy GetEnemyNoTracking(int distinct)
	{
		return _enemies.Keys.FirstOrDefault(e => _enemies[e] == distinct && e.IsAlive() && !_trackables.Contains(e as ITrackable));
	}

	/// <summary>
	/// Objectives are numbered in the order of their distinct ids.
	/// </summary>
	public int GetObjectiveId(int index)
	{
		return _initialEnemyCount.Keys.OrderBy(k => k).ElementAt(index);
	}

	/// <summary>
	/// The distinct id of the objective whose kills changed last.
	/// </summary>
	public int GetObjectiveId()
	{
		return _lastDistinct;
	}

	public int GetMaxAvailableAmount(int index)
	{
		return _initialEnemyCount[GetObjectiveId(index)];
	}

	public int GetTotalKills()
	{
		return _kills.Total();
	}

	public int GetKillsByCause(Actor.DeathCause cause)
	{
		int result;
		_deathCauses.TryGetValue(cause, out result);
		return result;
	}

	private void OnEnable()
	{
		GameEvents.onPlayerKilled += OnPlayerKilled;
		GameEvents.onActorEscaped += OnActorEscaped;
		GameEvents.onActorKilled += OnActorKilled;
		GameEvents.onEnemyCreated += OnEnemyCreated;
		GameEvents.onTrackableCreated += AddTrackable;
		GameEvents.onTrackableDestroyed += RemoveTrackable;
	}

	private void OnDisable()
	{
		GameEvents.onPlayerKilled -= OnPlayerKilled;
		GameEvents.onActorEscaped -= OnActorEscaped;
		GameEvents.onActorKilled -= OnActorKilled;
		GameEvents.onEnemyCreated -= OnEnemyCreated;
		GameEvents.onTrackableCreated -= AddTrackable;
		GameEvents.onTrackableDestroyed -= RemoveTrackable;
	}

	private void AddTrackable(ITrackable trackable)
	{
		_trackables.Add(trackable);
	}

	private void RemoveTrackable(ITrackable trackable)
	{
		_trackables.Remove(trackable);
	}

	private void OnPlayerKilled(Player player, Projectile.HitData data)
	{
		ChangeStatus(ObjectivesTracker.Status.LostKilled);
	}

	/// <summary>
	/// A target that gets away loses the level.
	/// </summary>
	private void OnActorEscaped(Actor actor)
	{
		if (actor is Enemy && _enemies.ContainsKey((Enemy)actor))
		{
			ChangeStatus(ObjectivesTracker.Status.LostEsacped, new ObjectivesTracker.StatusData { loseObject = actor });
		}
	}

	/// <summary>
	/// Enemy kills count towards their objective; killing a civilian (an actor that is neither an
	/// enemy nor a vehicle passenger) loses the level.
	/// </summary>
	private void OnActorKilled(Actor actor)
	{
		// An actor that got away is marked dead as escaped; that is no kill.
		if (actor.CauseOfDeath == Actor.DeathCause.Escaped)
		{
			return;
		}
		Enemy enemy = actor as Enemy;
		if (enemy == null)
		{
			if (actor is PassengerHumanoid)
			{
				return;
			}
			ChangeStatus(ObjectivesTracker.Status.LostWrongKill, new ObjectivesTracker.StatusData { loseObject = actor });
			return;
		}
		int distinct;
		if (!_enemies.TryGetValue(enemy, out distinct))
		{
			return;
		}
		_kills.SetOrIncrement(distinct);
		_deathCauses.SetOrIncrement(actor.CauseOfDeath);
		_lastDistinct = distinct;
		GameEvents.onObjectivesUpdated(this);
		UpdateObjectives();
	}

	/// <summary>
	/// Once every objective is met, the win follows after the delay.
	/// </summary>
	private void Update()
	{
		if (!_completed || _status != ObjectivesTracker.Status.None)
		{
			return;
		}
		_winDelay -= Time.deltaTime;
		if (_winDelay <= 0f)
		{
			ChangeStatus(ObjectivesTracker.Status.Win);
		}
	}

	/// <summary>
	/// Each enemy is an objective of its distinct kind, the gun its spot gives it.
	/// </summary>
	private void OnEnemyCreated(Enemy enemy, EnemySpot enemySpot)
	{
		int distinct = (int)enemySpot.gun;
		_enemies[enemy] = distinct;
		_initialEnemyCount.SetOrIncrement(distinct);
		GameEvents.onObjectivesUpdated(this);
	}

	private void UpdateObjectives()
	{
		if (_completed)
		{
			return;
		}
		_completed = _initialEnemyCount.All(pair => _kills.TryGetValue(pair.Key, out int kills) && kills >= pair.Value);
		_winDelay = winDelay;
	}

	private void ChangeStatus(ObjectivesTracker.Status status)
	{
		ChangeStatus(status, default(ObjectivesTracker.StatusData));
	}

	/// <summary>
	/// This overload also carries a StatusData for statuses that need an actor attached. Only the
	/// first outcome of a level counts.
	/// </summary>
	private void ChangeStatus(ObjectivesTracker.Status status, ObjectivesTracker.StatusData data)
	{
		if (_status != ObjectivesTracker.Status.None)
		{
			return;
		}
		_status = status;
		GameEvents.onGameStatusChanged(status, data);
	}

	/// <summary>
	/// None is the zero value, so a new tracker's _status reads None until a ChangeStatus call sets
	/// it.
	/// </summary>
	public enum Status
	{
		None,
		Win,
		LostKilled,
		LostEsacped,
		LostWrongKill
	}

	/// <summary>
	/// A struct, so each StatusData passed along is a copy; loseObject still points to the same
	/// Actor.
	/// </summary>
	public struct StatusData
	{
		public Actor loseObject;

		public List<Vector3> points;

		public string level;
	}
}
