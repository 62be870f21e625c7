/// <summary>
/// Camera views to choose from, DefaultShot being the zero value.
/// </summary>
public enum Cameras
{
	DefaultShot,
	FirstPerson,
	ThirdPerson,
	Bullet,
	CrosshairShot,
	IronSightShot
}
