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

	public float NORMAL;

	public Vector2 minMaxZooms;

	/// <summary>
	/// The field of view while moving at movingSpeed or faster; NORMAL is the one at rest.
	/// </summary>
	public float MAX_MOVING;

	public float movingSpeed;

	public Cameras DefaultCamera;

	public int FirstPriority = 11;
}
