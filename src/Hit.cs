/// <summary>
/// MissVector is 0, so a default Hit value is MissVector, not Hit.
/// </summary>
public enum Hit
{
	MissVector,
	Hit,
	Miss
}
