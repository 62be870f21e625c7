/// <summary>
/// The active shot's fov button.
/// </summary>
public class ZoomButton : FovButton<ZoomButton>
{
}
