using System;
using UnityEngine;

/// <summary>
/// [Serializable] lets Unity's serializer write every public field below, so a renamed field is
/// written under a new key.
/// </summary>
[Serializable]
public class SaveData
{
	public SaveData Reset()
	{
		return null;
	}

	public void NextLevel()
	{
	}

	public int GetWorldLevel()
	{
		int result = default(int);
		return result;
	}

	/// <summary>
	/// amount defaults to 1, so a bare AddCash() or AddGems() call adds one unit.
	/// </summary>
	public void AddCash(int amount = 1)
	{
	}

	public void AddGems(int amount = 1)
	{
	}

	public bool IsLevelAlreadyCompleted(string name)
	{
		bool result = default(bool);
		return result;
	}

	public void AddNewCompleted(string name)
	{
	}

	public void AddNewCompletedForWorld(string name)
	{
	}

	public void ConvertOldUserData()
	{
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
}
