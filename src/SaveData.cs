using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// [Serializable] lets Unity's serializer write every public field below, so a renamed field is
/// written under a new key.
/// </summary>
[Serializable]
public class SaveData
{
	/// <summary>
	/// A new game: nothing earned, the first level of the first world, the default gun of each
	/// category unlocked and selected, music and sounds on.
	/// </summary>
	public SaveData Reset()
	{
		level = 1;
		cash = 0;
		keys = 0;
		phones = 0;
		gems = 0;
		world = new WorldSave
		{
			current_level_name = string.Empty,
			level_index = new WorldSave.LevelCompletions(),
			boss_index = new WorldSave.LevelCompletions(),
			automatic_index = new WorldSave.LevelCompletions(),
			explosive_index = new WorldSave.LevelCompletions(),
			completed_levels = new List<string>(),
			completed_levels_in_this_world = new List<string>()
		};
		cooldowns = new Cooldowns
		{
			skin_unlock_indexes = new Cooldowns.SkinUnlockIndex(),
			epic_skin_unlock_indexes = new Cooldowns.SkinUnlockIndex()
		};
		arsenal = new Arsenal
		{
			selected_guns = new GunMap(),
			guns = new List<GunSave>(),
			attachments = new List<AttachmentSave>()
		};
		foreach (Gun.Category category in new[] { Gun.Category.Sniper, Gun.Category.Assault, Gun.Category.Explosive })
		{
			Gun.Type gun = Var.GetDefaultFromCategory(category);
			arsenal.selected_guns[category] = gun;
			arsenal.guns.Add(new GunSave { type = gun, unlocked = true, attachments = new List<string>(), skins = new List<int>(), unlocked_parts = new List<int>() });
		}
		player = new PlayerSave();
		settings = new SettingsSave { music_enabled = true, sounds_enabled = true, blood_enabled = true };
		progression = null;
		return this;
	}

	/// <summary>
	/// Moves on one level; after the last level of a world's structure the next world starts
	/// (after the last world, the first again).
	/// </summary>
	public void NextLevel()
	{
		level++;
		world.current_world_index++;
		if (world.current_world_index >= WorldInfo.GetWorldStructure(world.current_world).structure.Count)
		{
			world.current_world_index = 0;
			world.current_world = (world.current_world + 1) % WorldInfo.GetStructure().worlds.Count;
			world.completed_levels_in_this_world.Clear();
			PlayerPrefs.SetInt("World", world.current_world);
		}
	}

	/// <summary>
	/// The level's number within the current world, from 0.
	/// </summary>
	public int GetWorldLevel()
	{
		return world.current_world_index;
	}

	/// <summary>
	/// amount defaults to 1, so a bare AddCash() or AddGems() call adds one unit.
	/// </summary>
	public void AddCash(int amount = 1)
	{
		cash += amount;
	}

	public void AddGems(int amount = 1)
	{
		gems += amount;
	}

	public bool IsLevelAlreadyCompleted(string name)
	{
		return world.completed_levels.Contains(name);
	}

	public void AddNewCompleted(string name)
	{
		world.completed_levels.Add(name);
	}

	public void AddNewCompletedForWorld(string name)
	{
		world.completed_levels_in_this_world.Add(name);
	}

	/// <summary>
	/// The gem chest room's state; a save from before it existed gets a new one.
	/// </summary>
	public GemChestRoomSave GetGemChestRoom()
	{
		if (gem_chest_room == null)
		{
			gem_chest_room = new GemChestRoomSave();
		}
		return gem_chest_room;
	}

	/// <summary>
	/// Carries the guns an old save unlocked (PlayerProgression) over into the arsenal, then drops
	/// the old record.
	/// </summary>
	public void ConvertOldUserData()
	{
		if (progression == null)
		{
			return;
		}
		foreach (var weapon in progression.weapons)
		{
			GunSave gun = arsenal.guns.Find(x => x.type == weapon.type);
			if (gun == null)
			{
				arsenal.guns.Add(new GunSave { type = weapon.type, unlocked = weapon.unlocked, attachments = new List<string>(), skins = new List<int>(), unlocked_parts = new List<int>() });
			}
			else
			{
				gun.unlocked |= weapon.unlocked;
			}
		}
		progression = null;
	}

	public int level;

	public int cash;

	public int keys;

	public int phones;

	public int gems;

	public WorldSave world;

	public Cooldowns cooldowns;

	public Arsenal arsenal;

	public PlayerSave player;

	public SettingsSave settings;

	public PlayerProgression progression;

	public GemChestRoomSave gem_chest_room;
}
