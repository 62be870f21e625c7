using UnityEngine;

/// <summary>
/// A class, so every holder of one reference shares and mutates one config.
/// </summary>
public class CameraConfig
{
	public override string ToString()
	{
		return null;
	}

	public Transform lockTarget;

	public Vector2 min;

	public Vector2 max;

	public Vector3 offset;

	public float fov;

	public Vector2 minMaxZooms;
}
