using UnityEngine;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using Sirenix.Serialization;
using System;
using Random = UnityEngine.Random;

[CreateAssetMenu]
public partial class GunData : ScriptableObject {

    public string weaponName;
    public Gun.Type type;
    public Gun.Category category;
    public float weaponHoldAnimation;
    [Tooltip("The first-person copy of this gun is made anew for every shot")]
    public bool animationRequiredUpdate;
    public Gun gun;
    public Vector2 inaccuracy;
    public int bulletsPerShot;
    [Tooltip("Value is != 0 only for snipers")]
    public float zoomFov;

    public List<string> initialSlots;

    public SkinsData skins;

    public float shakeAmp, shakeFreq, shakeTime;

    public UICrosshair firstPerson;
    public UICrosshair thirdPerson;

    public string uiName;

    public List<Upgrade> upgrades;

    // *Funcions

    private void GenerateUIName()
    {
        // Starts from the lowercased asset name, then removes each listed entry from it.
        uiName = name.ToLower();

        foreach (var bad in Constants.BAD_NAMES_FOR_UI) {

            if (uiName.Contains(bad)) {

                uiName = uiName.Replace(bad, "");
            }
        }
    }

    private bool IsExplosive()
    {
        // Only Bazooka and the M32 grenade launcher count as explosive.
        return type == Gun.Type.Bazooka || type == Gun.Type.M32;
    }

    private bool Validate ( Gun.Type t )
    {
        // Is bullet gun
        bool can = category == Gun.Category.Assault || category == Gun.Category.Sniper;

        // With Invalid, any bullet category passes and the gun type is not compared.
        if (t == Gun.Type.None) return can; // No check needed, is the default value

        // The same gun
        return can && t == type;
    }

    public string GetName()
    {
        // Falls back to weaponName itself when there is no localised entry.
        return SayKitLocalizedUIText.SafeGetText(weaponName, weaponName);
    }

    private System.Collections.IEnumerable HoldAnimations()
    {
        // Hold animation choices are 0 to 5.
        return new List<int>() { 0, 1, 2, 3, 4, 5};
    }

    // Get (Upgrading) Fuctions

    // All UI vars are assuming initial values: damage = 10, FireRate = 2, Ammo = 20
    public int GetUpgradeUIValue ( Upgrade.Type upgrade, int level )
    {
        // This is the value of the bar for the given UI format
        // This value will be added up to the initial's one

        var value = GetUpgradeValue(upgrade, level);

        switch (upgrade)
        {
            case Upgrade.Type.Damage:
                // Damage bar: the value relative to the initial damage, times defaultDamage * 10.
                // With defaultDamage 10, a value of 20 gives (20 / 10) * 10 * 10 = 200.
                return Mathf.RoundToInt ((value / GetInitial(Upgrade.Type.Damage)) * Constants.DEFAULT_DAMAGE * 10);

                case Upgrade.Type.FireRate:
                // A value equal to the initial fire rate gives UPGRADE_MAX + 1.
                return Mathf.RoundToInt ((value / GetInitial (Upgrade.Type.FireRate)) * (Constants.UPGRADE_MAX + 1));

            case Upgrade.Type.Ammo:
                {
                    // Ammo bar: this level's limit over the top level's limit, so the top level
                    // fills UPGRADE_MAX + 1.
                    int limt = GetLimit (level);
                    int max = GetLimit (Constants.UPGRADE_MAX);

                    // The float cast keeps the ratio from truncating to 0 for every level below
                    // max.
                    return Mathf.RoundToInt ((limt / (float)max) * (Constants.UPGRADE_MAX + 1));
                }

            case Upgrade.Type.Stability:
                // Stability is negated, so negative values give a positive bar.
                return Mathf.RoundToInt (-(value / (UpgradeLimits.MAX_FREF_GUNSTAB * 5)) * (Constants.UPGRADE_MAX + 1));

            case Upgrade.Type.ZoomInSpeed:
                return 0;

            case Upgrade.Type.RealoadSpeed:
                return (Mathf.RoundToInt(value * (Constants.UPGRADE_MAX)));
        }

        // Types with no case here, such as Invalid and Silencer, show 0.
        return 0;
    }

    public int GetUpgradeIncrease(Upgrade.Type upgrade, int level)
    {
        // Returns the increase of each upgrade

        var current = GetUpgradeUIValue(upgrade, level);
        // For types read through GetUpgradeValue, levels past UPGRADE_MAX read the top entry, so
        // the increase at max level is 0.
        var next = GetUpgradeUIValue(upgrade, level + 1);

        return next - current;
    }

    public float GetUpgradeValue(Upgrade.Type upgrade, int level)
    {
        // Retrieve the UPGRADE DATA object per type of gun
        // It has different ways of managing the data due to the lack of standard on data values

        var upg = upgrades.Find(u => u.type == upgrade);

        // Not found ?
        if (upg == null) return GetInitial(upgrade);

        // level must be 0 or more, since GetValue only clamps the upper end.
        int val = upg.GetValue(level);

        return Translate(upg.type, val);
    }

    /// <summary>
    /// The magazine size at an upgrade level.
    /// </summary>
    private int GetLimit(int level)
    {
        return Mathf.RoundToInt(GetUpgradeValue(Upgrade.Type.Ammo, level));
    }

    /// <summary>
    /// Puts an upgrade value (0 to 100) on the range that this gun's attachment for the upgrade
    /// gives: 50 on 10..30 is 20.
    /// </summary>
    private float GetUpgradeLimite(Upgrade.Type upgrade, int value)
    {
        AttachmentsData.Data limits = The.Resources.GetAttachment(type, upgrade);

        return Mathf.Lerp(limits.min, limits.max, value / 100f);
    }

    private float Translate(Upgrade.Type upgrade, int value)
    {
        // Default for types without a case: value 50 becomes 0.5.
        float result = value / 100f;

        switch (upgrade)
        {
            case Upgrade.Type.Damage:
                // A value equal to DAMAGE_MAX gives three times the initial damage; half of it
                // gives 1.5 times.
                result = ( (float) value / (Constants.DAMAGE_MAX)) * (GetInitial(Upgrade.Type.Damage) * 3);
                break;

            case Upgrade.Type.FireRate:
                // Float division: a limit of 600 gives 0.1, and a limit of 0 gives infinity rather
                // than an exception.
                result = 60f / GetUpgradeLimite(upgrade, value);
                break;

            case Upgrade.Type.Ammo:
                result = GetUpgradeLimite(upgrade, value);
                break;

            case Upgrade.Type.Stability:
                result = GetUpgradeLimite(upgrade, value);
                break;

            case Upgrade.Type.ZoomInSpeed:
                result = GetUpgradeLimite(upgrade, value);
                break;

            case Upgrade.Type.RealoadSpeed:
                result = GetUpgradeLimite(upgrade, value);
                break;
        }

        return result;
    }

    public int TranslateBack(Upgrade.Type upgrade, float value, UpgradeLimits limits)
    {
        //  Useful for ia
        //  Given the type and the real value it must be converted to the dumbest/easiest value so other characters can understand where is this value going to be

        var result = 0;
        switch (upgrade)
        {
            case Upgrade.Type.Ammo:
                // The share of the way from min to max, in percent: 15 on 10..20 gives 50. Max
                // equal to min divides by zero.
                result = (int)((value - limits.min) / (limits.max - limits.min) * 100);
                break;

            case Upgrade.Type.Damage:
                // As for ammo: the percent of the way from min to max, cast to int after * 100.
                result = (int)((value - limits.min) / (limits.max - limits.min) * 100);
                Debug.Log(upgrade);
                Debug.Log(value);

                Debug.Log(result);
                break;

            case Upgrade.Type.FireRate:
                // Turns the seconds value back with 60 / value, then negates it like the other
                // reversed types.
                result = ((int)(-(60f / value) / (limits.max - limits.min)) * 100);
                break;

            case Upgrade.Type.Stability:
                result = ((int)(-(value) / (limits.max - limits.min)) * 100);
                break;

            case Upgrade.Type.RealoadSpeed:
                result = ((int)(-(value) / (limits.max - limits.min)) * 100);
                break;

            case Upgrade.Type.ZoomInSpeed:
                result = ((int)(-(value) / (limits.max - limits.min)) * 100);
                break;

            case Upgrade.Type.Invalid:
                break;

            case Upgrade.Type.Silencer:
                break;

            default:
                break;
        }

        return result;
    }

    private float GetInitial(Upgrade.Type upgrade)
    {
        switch(upgrade)
        {
            case Upgrade.Type.Damage:
                return Constants.DEFAULT_DAMAGE;
            case Upgrade.Type.FireRate:
                // Cooldown 30 gives an initial fire rate of 2.
                return  gun.cooldown / 15f; // Normalization
            case Upgrade.Type.Ammo:
                return 20f;
            default:
                // Other types start at 0, so a gun without that upgrade reports 0 for it.
                return 0;
        }
    }

    public bool IsUpgradeAvailable(Upgrade.Type upgrade)
    {
        // Available means the upgrades list holds an entry of this type.
        return GetUpgrade(upgrade) != null;
    }

    // Note: Find function is not Item[] or List<> friendly
    public Upgrade GetUpgrade(Upgrade.Type upgrade)
    {
        return upgrades.Find(u => u.type == upgrade);
    }
}
