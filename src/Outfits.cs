/// <summary>
/// Outfit choices; Default is the only member, value zero.
/// </summary>
public enum Outfits
{
	Default
}
