/// <summary>
/// The game's fixed numbers and tags.
/// </summary>
public static class Constants
{
    /// <summary>
    /// The top upgrade level; Upgrade.values holds levels 0 to UPGRADE_MAX.
    /// </summary>
    public const int UPGRADE_MAX = 5;

    /// <summary>
    /// The damage upgrade value that gives three times a gun's initial damage.
    /// </summary>
    public const int DAMAGE_MAX = 100;

    public const int DEFAULT_DAMAGE = 10;

    /// <summary>
    /// Parts of a GunData asset's name that its UI name leaves out, e.g. the "_" of "AWP_Data".
    /// </summary>
    public static readonly string[] BAD_NAMES_FOR_UI = { "_", "data" };

    /// <summary>
    /// Boss levels carry this in their names.
    /// </summary>
    public const string BOSS_LEVELDATA_TAG = "Boss";
}
