using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
	public Camera Cam => Camera.main;

	public Cameras Mode => _mode;

	/// <summary>
	/// The third-person model: child 1 of the player, as Player.TurnOffShadows takes it.
	/// </summary>
	public Transform ThirdPerson => transform.GetChild(1);

	/// <summary>
	/// Zooms the active shot to the range's fov: zoom.x for short range, zoom.y for medium.
	/// </summary>
	public void SetRange(SniperShootingRange range)
	{
		The.Camera.SetFov(range == SniperShootingRange.Short ? zoom.x : zoom.y);
	}

	/// <summary>
	/// Turns the first-person rig by the look delta: x turns yaw, y turns pitch (up is negative).
	/// </summary>
	public void Rotate(Vector2 look)
	{
		Transform rig = The.Camera.GetMainCam().transform;
		Vector3 euler = rig.localEulerAngles;
		rig.localRotation = Quaternion.Euler(euler.x - look.y, euler.y + look.x, 0f);
	}

	public void ChangeMode(Cameras mode)
	{
		_mode = mode;
		Actor.onCameraChanged(mode == Cameras.FirstPerson);
	}

	private void OnDrawGizmos()
	{
	}

	public void CreateCameraTree()
	{
	}

	public void ReacreateTree()
	{
	}

	public void DisplayCamera()
	{
	}

	public void CreateConfig()
	{
	}

	public Transform GetCameraHolder()
	{
		return null;
	}

	public CameraConfig GetConfig()
	{
		return null;
	}

	/// <summary>
	/// [SerializeField] keeps these private fields editable in the Inspector and saved with the
	/// object.
	/// </summary>
	[SerializeField]
	private float panFov;

	[SerializeField]
	private float aspectRatio;

	[SerializeField]
	private Vector2 zoom;

	/// <summary>
	/// Private without [SerializeField], so Unity does not save it and it exists only at runtime.
	/// </summary>
	private CameraConfig _camConfig;

	private Cameras _mode;
}
