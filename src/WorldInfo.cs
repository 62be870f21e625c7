using System;
using UnityEngine;

/// <summary>
/// The registry of the worlds' structure and level lists (static); an instance is one world's
/// record in the debug setup (WorldsData.Setup.worlds).
/// </summary>
public class WorldInfo : WorldsData.WorldData
{
    public WorldInfo(string name) : base(name)
    {
    }

    public WorldInfo(WorldInfo other) : base(other)
    {
    }

    /// <summary>
    /// Loads the worlds' structure (JSON of Structure, at STRUCTURE), then the level lists.
    /// </summary>
    public static void Initialize()
    {
        Addressables.LoadAssetAsync<TextAsset>(STRUCTURE).Completed += (handle) =>
        {
            WorldInfo.StuctureLoaded(handle.Result != null, handle.Result != null ? JsonUtility.FromJson<Structure>(handle.Result.text) : null);
        };
    }

    private const string STRUCTURE = "Levels/World_Structure.json";

    public static WorldStructure GetCurrentWorldStructure()
    {
        // A missing "World" key reads as 0, so the first world is used.
        return WorldInfo.GetWorldStructure(PlayerPrefs.GetInt("World"));
    }

    public static Level.Type GetLevelType()
    {
        // The world's structure lists the type of each of its levels in order.
        return WorldInfo.GetCurrentWorldStructure().structure[Var.save.GetWorldLevel()];
    }

    public static WorldStructure GetWorldStructure(int worldIndex)
    {
        // Throws if the structure has not loaded yet or the index is out of range.
        return WorldInfo.GetStructure().worlds[worldIndex];
    }

    public static void StuctureLoaded(bool success, Structure data)
    {
        // On failure the previous structure stays and no lists are loaded.
        if (!success)
        {
            return;
        }
        WorldInfo._structure = data;
        // A save from a build with more worlds comes back to the last one this content has.
        Var.save.world.ResetToMax(data.worlds.Count);

        // The five lists load asynchronously and independently. Each field keeps its previous
        // value, null at start, until its own load completes.
        Addressables.LoadAssetAsync<Levels>("Levels/Level_List_Boss.bin").Completed += (handle) =>
        {
            WorldInfo.bosses = handle.Result;
        };

        Addressables.LoadAssetAsync<Levels>("Levels/Level_List_General.bin").Completed += (handle) =>
        {
            WorldInfo.general = handle.Result;
        };

        Addressables.LoadAssetAsync<Levels>("Levels/Level_List_New.bin").Completed += (handle) =>
        {
            WorldInfo.newLevels = handle.Result;
        };

        Addressables.LoadAssetAsync<Levels>("Levels/Level_List_Automatic.bin").Completed += (handle) =>
        {
            WorldInfo.automatic = handle.Result;
        };

        Addressables.LoadAssetAsync<Levels>("Levels/Level_List_Explosive.bin").Completed += (handle) =>
        {
            WorldInfo.explosive = handle.Result;
        };
    }

    public static Structure GetStructure()
    {
        return WorldInfo._structure;
    }

    public static void PrintStructure()
    {
        for (int i = 0; i < WorldInfo._structure.worlds.Count; i++)
        {
            Debug.Log("World " + i + ": " + string.Join(", ", WorldInfo._structure.worlds[i].structure));
        }
    }

    private static Structure _structure;

    public static Levels bosses;

    public static Levels general;

    public static Levels newLevels;

    public static Levels automatic;

    public static Levels explosive;

    public enum Type
    {
        /// <summary>
        /// Listed first, so it is the enum's default value.
        /// </summary>
        Invalid,
        Bakery,
        Gas_Station,
        Port
    }
}
