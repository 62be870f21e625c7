/// <summary>
/// A level list asset (general, new, boss, automatic or explosive levels), by world.
/// </summary>
public class Levels : WorldMap
{
}
