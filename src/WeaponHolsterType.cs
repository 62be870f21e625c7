/// <summary>
/// Where an accessory's gun holster sits on the body; None (0) hides the holster.
/// </summary>
public enum WeaponHolsterType
{
	None,
	Left,
	Right,
	Center
}
