/// <summary>
/// Hit regions: Body at zero, Head at one.
/// </summary>
public enum Hitbox
{
	Body,
	Head
}
