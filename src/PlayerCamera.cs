using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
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
}
