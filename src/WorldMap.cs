/*
 * Keeps twenty lists of level names as a Unity ScriptableObject asset, with access by world, a
 * total count and a bulk clear. Get, GetCount and Clear all go through All(), so the
 * index-to-field mapping lives in one place.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Level names per world: world_N lists the levels of world N (WorldInfo.Type value N).
/// </summary>
public class WorldMap : ScriptableObject
{
    public List<string> world_0 = new List<string>();
    public List<string> world_1 = new List<string>();
    public List<string> world_2 = new List<string>();
    public List<string> world_3 = new List<string>();
    public List<string> world_4 = new List<string>();
    public List<string> world_5 = new List<string>();
    public List<string> world_6 = new List<string>();
    public List<string> world_7 = new List<string>();
    public List<string> world_8 = new List<string>();
    public List<string> world_9 = new List<string>();
    public List<string> world_10 = new List<string>();
    public List<string> world_11 = new List<string>();
    public List<string> world_12 = new List<string>();
    public List<string> world_13 = new List<string>();
    public List<string> world_14 = new List<string>();
    public List<string> world_15 = new List<string>();
    public List<string> world_16 = new List<string>();
    public List<string> world_17 = new List<string>();
    public List<string> world_18 = new List<string>();
    public List<string> world_19 = new List<string>();

    public List<string> Get(WorldInfo.Type world)
    {
        // The enum value is cast to int and used as an array index, so any value outside 0 to 19
        // throws IndexOutOfRangeException. The list returned is the field itself, so edits to it
        // change the asset.
        return All()[(int)world];
    }

    public int GetCount()
    {
        // Adds up the lengths of all twenty lists; lists of 3, 0 and 5 entries with the rest empty
        // give 8.
        return All().Sum(list => list.Count);
    }

    public void Clear()
    {
        foreach (var list in All())
        {
            // Empties each list in place instead of assigning a new one, so lists already obtained
            // through Get also end up empty.
            list.Clear();
        }
    }

    private List<string>[] All()
    {
        // Position N must stay world_N, since Get indexes this array by the world's number.
        return new[] { world_0, world_1, world_2, world_3, world_4, world_5, world_6, world_7, world_8, world_9, world_10, world_11, world_12, world_13, world_14, world_15, world_16, world_17, world_18, world_19 };
    }
}
