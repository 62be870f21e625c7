/// <summary>
/// The levels, by world, whose enemies include a sniper.
/// </summary>
public class RangeMap : WorldMap
{
}
