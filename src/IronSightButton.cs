/// <summary>
/// The first-person shot's fov button.
/// </summary>
public class IronSightButton : FovButton<IronSightButton>
{
}
