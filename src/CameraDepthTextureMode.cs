using UnityEngine;

public class CameraDepthTextureMode : MonoBehaviour
{
	private void OnValidate()
	{
	}

	private void Awake()
	{
	}

	private void SetCameraDepthTextureMode()
	{
	}

	/// <summary>
	/// Depth texture mode set in the inspector and kept with the component.
	/// </summary>
	[SerializeField]
	private DepthTextureMode depthTextureMode;
}
