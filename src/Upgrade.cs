/*
 * A per-level table of values for one upgrade type.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System.Collections.Generic;

[System.Serializable]
public class Upgrade
{
    public enum Type
    {
        Invalid, Damage, ZoomInSpeed, Stability, RealoadSpeed, FireRate, Ammo, Silencer
    }
    public Type type;

    //              Lvl 0       1       2       3      4       5
    public List<int> values;

    // Functions

    public int GetValue ( int level)
    {
        // Levels above UPGRADE_MAX read its entry, so with a maximum of 5, level 7 returns
        // values[5]; a negative level throws.
        if (level > Constants.UPGRADE_MAX) return values[Constants.UPGRADE_MAX];

        return values[level];
    }
}
