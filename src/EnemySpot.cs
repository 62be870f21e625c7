/*
 * Spawns the spot's character, dresses it from the designer, turns it into an Enemy with an
 * optional gun, and raises onEnemyCreated. Every enabled spot listens for that event. Only the
 * spot that raised it keeps the enemy, and only if it is the first EnemySpot under its parent.
 * That spot hands the enemy a key or a phone according to the save cooldowns, and a drone when the
 * level has one. When that enemy is killed other than by escaping, what it carried is added to the
 * save. The TryToSpawn methods need _enemy, which only the event handler sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Rendering;

// Token: 0x02000080 RID: 128
[RequireComponent(typeof(BoxCollider))]
public class EnemySpot : ActorSpot
{
	// Token: 0x060003D2 RID: 978 RVA: 0x00A7AAC4 File Offset: 0x00A7AAC4
	private IEnumerable GunOptions()
	{
		// Lists every Gun.Type, None included, for the inspector.
		return Enum.GetValues(typeof(Gun.Type));
	}

	// Token: 0x060003D3 RID: 979 RVA: 0x00A7AE98 File Offset: 0x00A7AE98
	public void SetGun(Gun.Type gunToSet)
	{
		gun = gunToSet;
	}

	// Token: 0x060003D4 RID: 980 RVA: 0x00A7AEA0 File Offset: 0x00A7AEA0
	public override void Initialize(AIDirector director, World.LevelInfo info)
	{
		GameObject obj = Instantiate(The.Resources.character, base.transform.position, base.transform.rotation);
		Character character = AddCharacter(obj);
		character.UpdateCharacter(GetComponent<ActorDesigner>().design);
		// The designer's feature options: [0] None, [1] Gun, then the distinct accessories in order.
		if (GetComponent<ActorDesigner>() is EnemyDesigner designer && designer.feature > 1)
		{
			// Feature 3, for example, adds distinct feature 1; values 0 and 1 add none here.
			character.AddDistinctFeature(designer.feature - 2);
		}
		AddEnemy(character, obj);
		UpdateActor(obj, director);
	}

	/// <summary>
	/// Makes the model an Enemy (unless a subclass already has), arms it with the spot's gun in its
	/// right hand, and announces it with this spot.
	/// </summary>
	// Token: 0x060003D5 RID: 981 RVA: 0x00A7B1E0 File Offset: 0x00A7B1E0
	protected virtual void AddEnemy(Character character, GameObject obj)
	{
		Enemy enemy = obj.GetComponent<Enemy>();
		if (!enemy)
		{
			enemy = obj.AddComponent<Enemy>();
		}
		if (HasGun())
		{
			GunData data = The.Resources.GetGunData(gun);
			Gun weapon = Instantiate(data.gun);
			character.AttatchObjectToBone(weapon.transform, Character.Bones.RightHandGun);
			weapon.Initialize(data, enemy, true);
			enemy.SetGun(weapon);
		}
		// Handlers run before this returns, so the key, phone and drone are attached before
		// UpdateActor in Initialize.
		GameEvents.onEnemyCreated(enemy, this);
	}

	private void OnEnable()
	{
		GameEvents.onEnemyCreated += OnEnemyCreated;
		GameEvents.onActorKilled += OnActorKilled;
	}

	private void OnDisable()
	{
		GameEvents.onEnemyCreated -= OnEnemyCreated;
		GameEvents.onActorKilled -= OnActorKilled;
	}

	/// <summary>
	/// The level's first enemy spot hands its enemy a key when one is due (else a phone when one is
	/// due), and a drone when the level has one.
	/// </summary>
	private void OnEnemyCreated(Enemy enemy, EnemySpot spot)
	{
		// Reading transform.parent requires the spot to have a parent. GetComponentInChildren
		// returns the first EnemySpot found from that parent, so only one spot per parent
		// qualifies.
		if (spot != this || transform.parent.GetComponentInChildren<EnemySpot>() != this)
		{
			return;
		}
		_enemy = enemy;
		// A key wins over a phone: with both cooldowns at 0, only the key spawns. The drone check
		// runs either way.
		if (!TryToSpawnKey())
		{
			TryToSpawnPhone();
		}
		TryToSpawnDrone();
	}

	/// <summary>
	/// A key or phone carrier killed (not escaped) drops it: the player has one more.
	/// </summary>
	private void OnActorKilled(Actor actor)
	{
		if (actor != _enemy || actor.CauseOfDeath == Actor.DeathCause.Escaped)
		{
			return;
		}
		Var.save.keys += _carriesKey ? 1 : 0;
		Var.save.phones += _carriesPhone ? 1 : 0;
		// These are reset so that a repeated kill event for this actor cannot credit the items
		// twice.
		_carriesKey = _carriesPhone = false;
	}

	/// <summary>
	/// While the key cooldown has run out, the enemy carries a key on its left hip.
	/// </summary>
	// Token: 0x060003D6 RID: 982 RVA: 0x00A7B59C File Offset: 0x00A7B59C
	public bool TryToSpawnKey()
	{
		// A key spawns only once the cooldown is 0 or less.
		if (Var.save.cooldowns.key_spawn_cooldown > 0)
		{
			return default(bool);
		}
		_enemy.Character.AttatchObjectToBone(Instantiate(The.Resources.keyAccessory).transform, Character.Bones.LeftHandHolder);
		_carriesKey = true;
		return true;
	}

	// Token: 0x060003D7 RID: 983 RVA: 0x00A7B7CC File Offset: 0x00A7B7CC
	public bool TryToSpawnPhone()
	{
		if (Var.save.cooldowns.phone_cooldown > 0)
		{
			return default(bool);
		}
		_enemy.Character.AttatchObjectToBone(Instantiate(The.Resources.phoneAccessory).transform, Character.Bones.RightHandHolder);
		_carriesPhone = true;
		return true;
	}

	/// <summary>
	/// The drone hovers over the enemy at the height the prefab stands at.
	/// </summary>
	// Token: 0x060003D8 RID: 984 RVA: 0x00A7B9FC File Offset: 0x00A7B9FC
	public bool TryToSpawnDrone()
	{
		if (!The.Gameplay.World.Info.hasDrone)
		{
			return default(bool);
		}
		// The prefab's own position serves as the offset. A prefab at (0,3,0) over an enemy at
		// (10,0,5) spawns at (10,3,5), and AttachTo then records a height of 3.
		GameObject drone = Instantiate(The.Resources.drone, _enemy.transform.position + The.Resources.drone.transform.position, Quaternion.identity);
		drone.GetComponent<Drone>().AttachTo(_enemy);
		return true;
	}

	// Token: 0x060003D9 RID: 985 RVA: 0x00A7BBE0 File Offset: 0x00A7BBE0
	public bool HasGun()
	{
		return gun != Gun.Type.None;
	}

	// Token: 0x060003DA RID: 986 RVA: 0x00A7BBF0 File Offset: 0x00A7BBF0
	private void OnDrawGizmos()
	{
	}

	// Token: 0x060003DB RID: 987 RVA: 0x00A7BE08 File Offset: 0x00A7BE08
	public EnemySpot()
	{
	}

	// Token: 0x04000285 RID: 645
	public Gun.Type gun;

	// Token: 0x04000286 RID: 646
	[SerializeField]
	protected bool stationary;

	private Enemy _enemy;

	private bool _carriesKey;

	private bool _carriesPhone;
}
