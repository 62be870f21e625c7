using System;
using System.Collections.Generic;

[Serializable]
public partial class WorldSave
{
	public int GetIndex(WorldInfo.Type world)
	{
		int result = default(int);
		return result;
	}

	public int GetBossIndex(WorldInfo.Type world)
	{
		int result = default(int);
		return result;
	}

	public int GetAutomaticIndex(WorldInfo.Type world)
	{
		int result = default(int);
		return result;
	}

	public int GetExplosiveIndex(WorldInfo.Type world)
	{
		int result = default(int);
		return result;
	}

	public void ResetToMax(int max)
	{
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
}
