/*
 * Sorts the level list into per-world lookup tables, keyed by the three-letter world code in each
 * level's name. Remap rebuilds them from all_levels: each level goes to the boss or regular map by
 * a name tag, then into at most one of the sniper-range, explosive or automatic maps, with
 * sniper_enemy checked first. When both level maps are empty and a Debugger exists, OnBuild first
 * seeds that Debugger's setup with twenty test worlds and then remaps.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public partial class LevelsData : ScriptableObject {

    [System.Serializable]
    public struct DataList { public List<string> list; }

    // All levels
    public List<Data> all_levels;

    // Having non-editable index values is good in case of changing the array, we will always have this values
    public WorldMap worlds_levels;
    /// <summary>
    /// Remap fills this with the level names that carry the boss tag; worlds_levels gets all the
    /// rest.
    /// </summary>
    public WorldMap worlds_bosses;

    // Check AddToMap function
    public Levels special_levels;
    /// <summary>
    /// Levels whose mode is Explosive and that are not in sniper_enemy; special_levels holds the
    /// Automatic ones on the same terms.
    /// </summary>
    public Levels explosive_levels;

    /// <summary>
    /// Per-world names of the levels listed in sniper_enemy, whatever their mode.
    /// </summary>
    public RangeMap range_map;

    // This list is not unique as a specific level can have more than one sniper as enemy
    // This is not a problem as if a lvl is not in the explosive/special list it assumes it belongs to the sniper system
    public List<string> sniper_enemy;

    /// <summary>
    /// One level entry; its name must hold the world code as its second underscore-separated part,
    /// as GetWorld reads it.
    /// </summary>
    [System.Serializable]
    public struct Data {
        public string name;
        public ShootingMode mode;
        public SniperShootingRange sniperRanges;

        private bool IsSniper ()
        {
            return mode == ShootingMode.Sniper;
        }
    }

    /// <summary>
    /// Always returns true, and the remap runs on every call, seeded or not.
    /// </summary>
    public bool OnBuild ()
    {
        // Seeds a test setup only when neither map has any level yet.
        // The setup is the debugger's: with no debugger there is none to seed.
        if(worlds_bosses.GetCount() == 0 && worlds_levels.GetCount() == 0 && Debugger.Instance != null)
        {
            if(Debugger.Instance != null)
            {
                // Replaces the Debugger's save with the contents of its saveFile before the setup
                // is filled.
                Debugger.Instance.LoadSave();
            }

            WorldsData.Setup     setup = Debugger.Instance.setup;

            // Twenty flags each, one per world in the list below, all enabled.
            setup.enableBossesPerWorld = new List<bool>() { true, true, true, true, true, true, true, true, true, true,
                                                                true, true, true, true, true, true, true, true, true, true};
            setup.enableLevelsPerWorld = new List<bool>() { true, true, true, true, true, true, true, true, true, true,
                                                                true, true, true, true, true, true, true, true, true, true};

            // Twenty worlds in the same order as AddToMap's world_0 to world_19; only the first
            // two are marked unlocked.
            setup.worlds = new List<WorldInfo>()
            {
            new WorldInfo("iLot")     { completed = Random.Range(0,1), boss = 0, canPlay = true, clickable = false, unlocked = true },
            new WorldInfo("Forest")   { completed = Random.Range(0,1), boss = 0, canPlay = true, clickable = false, unlocked = true },
            new WorldInfo("Tunnel")   { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Jungle")   { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Temple")   { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Desert")   { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Hive")     { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Facility") { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Dojo")     { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Clouds")   { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Circus")   { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Ice")      { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Ruins")    { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Museum")   { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Mines")    { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("InMoon")   { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Space")    { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Citadel")  { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Hell")     { completed = 0, boss = 0, canPlay = true, clickable = false },
            new WorldInfo("Event2")   { completed = 0, boss = 0, canPlay = true, clickable = false },
            };

            // Rebuilds each entry through the WorldInfo constructor that takes another WorldInfo,
            // writing it back at the same index.
            for(int i = 0; i < setup.worlds.Count; i ++)
                setup.worlds[i] = new WorldInfo(setup.worlds[i]);
        }

        ReadAllData();

        return true;
    }

    public void ReadAllData ()
    {
        // Reset to original levels
        Remap();
    }

    public void StucturePrint ()
    {
        // Counts only the regular, boss and sniper-range maps; explosive and special levels are
        // not reported.
        Debug.Log("Levels: " + worlds_levels.GetCount() + ", bosses: " + worlds_bosses.GetCount() + ", sniper ranges: " + range_map.GetCount());
    }

    /// <summary>
    /// The world code of a level id: "Level_FOR_1_7_ApocalypseNow" gives "FOR".
    /// </summary>
    string GetWorld(string id)
    {
        // An id with no underscore splits into one part, so index 1 throws
        // IndexOutOfRangeException.
        return id.Split('_')[1];
    }

    /// <summary>
    /// Appends the id to the list of the world its code names, without checking for an id already
    /// there.
    /// </summary>
    void AddToMap(WorldMap map, string id)
    {
        switch (GetWorld(id))
        {
            case "ILO": map.world_0.Add(id); return;
            case "FOR": map.world_1.Add(id); return;
            case "TUN": map.world_2.Add(id); return;
            case "JUN": map.world_3.Add(id); return;
            case "TEM": map.world_4.Add(id); return;
            case "DES": map.world_5.Add(id); return;
            case "HIV": map.world_6.Add(id); return;
            case "FAC": map.world_7.Add(id); return;
            case "DOJ": map.world_8.Add(id); return;
            case "CLO": map.world_9.Add(id); return;
            case "CIR": map.world_10.Add(id); return;
            case "ICE": map.world_11.Add(id); return;
            case "RUI": map.world_12.Add(id); return;
            case "MUS": map.world_13.Add(id); return;
            case "MIN": map.world_14.Add(id); return;
            // SPA and INM appear in swapped order here, but each still lands in its own slot:
            // InMoon is 15 and Space 16, as in OnBuild's world list.
            case "SPA": map.world_16.Add(id); return;
            case "INM": map.world_15.Add(id); return;
            case "CIT": map.world_17.Add(id); return;
            case "HEL": map.world_18.Add(id); return;
            case "EV2": map.world_19.Add(id); return;
        }

        // An unknown code only logs; the level is left out of that map and Remap's loop carries
        // on.
        Debug.LogError("Foundation: Name mismatch " + id);
    }

    /// <summary>
    /// Every map is cleared first so repeated calls don't pile up entries, then each level is filed
    /// once per category.
    /// </summary>
    public void Remap()
    {
        // Clear each one before we start
        worlds_levels.Clear();
        // The three category maps are cleared world by world, all twenty slots each.
        worlds_bosses.Clear();

        // Clear them up
        explosive_levels.world_0.Clear();
        explosive_levels.world_1.Clear();
        explosive_levels.world_2.Clear();
        explosive_levels.world_3.Clear();
        explosive_levels.world_4.Clear();
        explosive_levels.world_5.Clear();
        explosive_levels.world_6.Clear();
        explosive_levels.world_7.Clear();
        explosive_levels.world_8.Clear();
        explosive_levels.world_9.Clear();
        explosive_levels.world_10.Clear();
        explosive_levels.world_11.Clear();
        explosive_levels.world_12.Clear();
        explosive_levels.world_13.Clear();
        explosive_levels.world_14.Clear();
        explosive_levels.world_16.Clear();
        explosive_levels.world_15.Clear();
        explosive_levels.world_17.Clear();
        explosive_levels.world_18.Clear();
        explosive_levels.world_19.Clear();
        special_levels.world_0.Clear();
        special_levels.world_1.Clear();
        special_levels.world_2.Clear();
        special_levels.world_3.Clear();
        special_levels.world_4.Clear();
        special_levels.world_5.Clear();
        special_levels.world_6.Clear();
        special_levels.world_7.Clear();
        special_levels.world_8.Clear();
        special_levels.world_9.Clear();
        special_levels.world_10.Clear();
        special_levels.world_11.Clear();
        special_levels.world_12.Clear();
        special_levels.world_13.Clear();
        special_levels.world_14.Clear();
        special_levels.world_16.Clear();
        special_levels.world_15.Clear();
        special_levels.world_17.Clear();
        special_levels.world_18.Clear();
        special_levels.world_19.Clear();
        range_map.world_0.Clear();
        range_map.world_1.Clear();
        range_map.world_2.Clear();
        range_map.world_3.Clear();
        range_map.world_4.Clear();
        range_map.world_5.Clear();
        range_map.world_6.Clear();
        range_map.world_7.Clear();
        range_map.world_8.Clear();
        range_map.world_9.Clear();
        range_map.world_10.Clear();
        range_map.world_11.Clear();
        range_map.world_12.Clear();
        range_map.world_13.Clear();
        range_map.world_14.Clear();
        range_map.world_16.Clear();
        range_map.world_15.Clear();
        range_map.world_17.Clear();
        range_map.world_18.Clear();
        range_map.world_19.Clear();

        // By default Bosses go to world_bosses and Regulars  to world_levels
        for(var i = 0; i < all_levels.Count; i ++)
        {
            var level = all_levels[i];
            // The boss check is a substring match, so a name with the tag anywhere in it counts as
            // a boss.
            if(level.name.Contains(Constants.BOSS_LEVELDATA_TAG))
                AddToMap(worlds_bosses, level.name);
            else
                AddToMap(worlds_levels, level.name);

            // Explosive vs Special vs Normal
            if (sniper_enemy.Contains(level.name))
            {
                // Sniper-listed levels go only to range_map; continue skips the mode check, so an
                // Explosive level in sniper_enemy stays out of explosive_levels.
                AddToMap(range_map, level.name);
                continue;
            }
            // Levels in any other mode, Sniper included, end up only in the boss or regular map.
            if (level.mode == ShootingMode.Explosive)
                AddToMap(explosive_levels, level.name);
            else if (level.mode == ShootingMode.Automatic)
                AddToMap(special_levels, level.name);
        }
    }
}
