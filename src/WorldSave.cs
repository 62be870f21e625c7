using System;
using System.Collections.Generic;

[Serializable]
public partial class WorldSave
{
	public int GetIndex(WorldInfo.Type world)
	{
		return level_index.GetOrDefault(world);
	}

	public int GetBossIndex(WorldInfo.Type world)
	{
		return boss_index.GetOrDefault(world);
	}

	public int GetAutomaticIndex(WorldInfo.Type world)
	{
		return automatic_index.GetOrDefault(world);
	}

	public int GetExplosiveIndex(WorldInfo.Type world)
	{
		return explosive_index.GetOrDefault(world);
	}

	/// <summary>
	/// Caps the worlds at max, bringing the current world back to the last one when it is beyond.
	/// </summary>
	public void ResetToMax(int max)
	{
		max_worlds = max;
		if (current_world >= max)
		{
			current_world = max - 1;
			current_world_index = 0;
		}
	}

	/// <summary>
	/// Public snake_case fields are what gets serialized, so renaming one changes the saved key.
	/// </summary>
	public string current_level_name;

	public int current_world;

	public int current_world_index;

	public int max_worlds;

	/// <summary>
	/// Four LevelCompletions records, one each for the GetIndex, GetBossIndex, GetAutomaticIndex
	/// and GetExplosiveIndex lookups by WorldInfo.Type.
	/// </summary>
	public WorldSave.LevelCompletions level_index;

	public WorldSave.LevelCompletions boss_index;

	public WorldSave.LevelCompletions automatic_index;

	public WorldSave.LevelCompletions explosive_index;

	public List<string> completed_levels;

	public List<string> completed_levels_in_this_world;

	/// <summary>
	/// How many levels of one kind have been completed in each world.
	/// </summary>
	[Serializable]
	public class LevelCompletions : SerializableDictionary<WorldInfo.Type, int>
	{
	}
}
