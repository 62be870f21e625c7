using System.Collections.Generic;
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

	public Dictionary<Enemy, int> Enemies
	{
		get
		{
			return null;
		}
	}

	private void Awake()
	{
	}

	public Dictionary<int, int> GetInitialEnemies()
	{
		return null;
	}

	public Dictionary<int, int> GetEnemiesKilled()
	{
		return null;
	}

	public Enemy GetEnemyNoTracking(int distinct)
	{
		return null;
	}

	public int GetTotalKills()
	{
		int result = default(int);
		return result;
	}

	public int GetKillsByCause(Actor.DeathCause cause)
	{
		int result = default(int);
		return result;
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void AddTrackable(ITrackable trackable)
	{
	}

	private void RemoveTrackable(ITrackable trackable)
	{
	}

	private void OnPlayerKilled(Player player, Projectile.HitData data)
	{
	}

	private void OnActorEscaped(Actor actor)
	{
	}

	private void OnActorKilled(Actor actor)
	{
	}

	private void Update()
	{
	}

	private void OnEnemyCreated(Enemy enemy, EnemySpot enemySpot)
	{
	}

	private void UpdateObjectives()
	{
	}

	private void ChangeStatus(ObjectivesTracker.Status status)
	{
	}

	/// <summary>
	/// This overload also carries a StatusData for statuses that need an actor attached.
	/// </summary>
	private void ChangeStatus(ObjectivesTracker.Status status, ObjectivesTracker.StatusData data)
	{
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
	}
}
