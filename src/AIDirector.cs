/*
 * Gathers actors as GameEvents announce them, ticks each one in GameUpdate, and removes killed
 * ones only after the tick. Hits and explosions near the player raise the mental state of actors
 * that can hear them. Initialize must run before StartAI and OnGameEnd, and a player must exist
 * before GameUpdate, OnHit or OnExplosion run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AIDirector : MonoBehaviour
{
	private void Awake()
	{
		_actors = new List<Actor>();
		_toRemove = new List<Actor>();
		The.Director = this;
	}

	public void Initialize(Level level)
	{
		_level = level;
		_poip = _level.GetPointOfInterests();
	}

	private void OnEnable()
	{
		GameEvents.onActorKilled += OnKilled;
		GameEvents.onActorCreated += OnCreated;
		GameEvents.onPlayerCreated += OnPlayerCreated;
		GameEvents.onActorEscaped += OnActorEscaped;
		GameEvents.onExplosion += OnExplosion;
		GameEvents.onGameStatusChanged += OnGameEnd;
		GameEvents.onHit += OnHit;
	}

	private void OnDisable()
	{
		GameEvents.onActorKilled -= OnKilled;
		GameEvents.onActorCreated -= OnCreated;
		GameEvents.onPlayerCreated -= OnPlayerCreated;
		GameEvents.onActorEscaped -= OnActorEscaped;
		GameEvents.onExplosion -= OnExplosion;
		GameEvents.onGameStatusChanged -= OnGameEnd;
		GameEvents.onHit -= OnHit;
	}

	private void OnActorEscaped(Actor actor)
	{
		// Escaped passengers stay alive; any other escaping actor dies with cause Escaped.
		if (!(actor is PassengerHumanoid))
		{
			actor.SetDead(Actor.DeathCause.Escaped);
		}
	}

	private void OnPlayerCreated(Player player)
	{
		_player = player;
	}

	private void OnKilled(Actor actor)
	{
		// Killed actors are queued rather than removed, so _actors is not changed while GameUpdate
		// enumerates it; GameUpdate drains the queue after the tick.
		_toRemove.Add(actor);
	}

	private void OnCreated(Actor actor)
	{
		_actors.Add(actor);
	}

	private void OnHit(Projectile projectile, Vector3 point, bool miss)
	{
		IWeaponOwner owner = projectile.GetOwner();
		if (Vector3.Distance(point, _player.transform.position) > 15f)
		{
			return;
		}
		TryToIncreaseAwarness(point, owner);
	}

	private void OnExplosion(Vector3 position)
	{
		if (Vector3.Distance(position, _player.transform.position) > 100f)
		{
			return;
		}
		TryToIncreaseAwarness(position, null);
	}

	private void TryToIncreaseAwarness(Vector3 point, IWeaponOwner owner)
	{
		// Each living non-passenger actor that can hear the point and stands within 100 units gets
		// one IncreaseMentalState call per event.
		for (int i = _actors.Count - 1; i >= 0; i--)
		{
			Actor actor = _actors[i];
			if (actor.IsAlive() && !(actor is PassengerHumanoid))
			{
				if (!actor.CanHear(point))
				{
					continue;
				}
				float distance = Vector3.Distance(actor.transform.position, point);
				// Actors within 100 units of the point are alerted.
				if (distance <= 100f)
				{
					actor.IncreaseMentalState();
				}
			}
		}
	}

	public void StartAI()
	{
		// Pathfinding graphs over the level grid's bounds are refreshed before any actor starts
		// its AI.
		if (AstarPath.active)
		{
			AstarPath.active.UpdateGraphs(_level.GetGridGraph().GetUpdateRect());
		}
		foreach (Actor actor in _actors)
		{
			actor.StartAI();
		}
	}

	public void GameUpdate(float deltaTime)
	{
		// Once the player is dead, actors are no longer ticked and the removal queue is not
		// drained.
		if (!_player.Health.IsAlive())
		{
			return;
		}
		foreach (Actor actor in _actors)
		{
			actor.GameUpdate(deltaTime);
		}
		foreach (Actor item in _toRemove)
		{
			item.Stop();
			_actors.Remove(item);
		}
		_toRemove.Clear();
	}

	public Player GetPlayer()
	{
		return _player;
	}

	public POIPoints GetPoints()
	{
		return _poip;
	}

	public void OnGameEnd(ObjectivesTracker.Status status, ObjectivesTracker.StatusData data)
	{
		// Replaces any points with the director's own position and stamps the level ID; only a win
		// saves the game.
		data.points = new List<Vector3>
		{
			base.transform.position
		};
		data.level = _level.GetLevelID();
		if (status == ObjectivesTracker.Status.Win)
		{
			Var.SaveGame();
		}
	}

	private List<Actor> _actors;

	private List<Actor> _toRemove;

	private Level _level;

	private POIPoints _poip;

	private Player _player;
}
