public partial class World
{
    /// <summary>
    /// What an objective asks of the player. Values 5 to 7 are the gun features, which
    /// UIObjectiveElement shows with a gun icon instead of numbers.
    /// </summary>
    public enum FeatureType
    {
        KillEnemies,
        Survive,
        Headshots,
        ShootWith = 5,
        ShootWithMagazine
    }
}
