/*
 * Obsolete asset holding an attachment's type, prefab, min-max pair and upgrade; Type values group
 * by thousands, as AWP_Mag through AWP_Mag_6 at 4000 to 4003.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System;

[Obsolete]
public class AttachmentData : ScriptableObject
{
    public Type type;
    public GameObject prefab;
    public float min;
    public float max;
    public Upgrade upgrade;

    public enum Type
    {
        None      = 0000,
        AWP_Scope = 1000,
        BetterScope = 1001,
        AWP_Silencer = 2000,
        BetterSilencer = 2001,
        AWP_Reload = 3000,
        AWP_Mag      = 4000,
        AWP_Mag_4    = 4001,
        AWP_Mag_5    = 4002,
        AWP_Mag_6    = 4003,
        AWP_Damage   = 5000,
        AWP_Stability= 6000,
        AWP_Delay    = 7000,
    }
}
