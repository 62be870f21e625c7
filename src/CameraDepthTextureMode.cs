/*
 * Copies the serialized depth texture mode onto the attached Camera in Awake and whenever the
 * value is edited in the inspector.
 */
using UnityEngine;

public class CameraDepthTextureMode : MonoBehaviour
{
	private void OnValidate()
	{
		SetCameraDepthTextureMode();
	}

	private void Awake()
	{
		SetCameraDepthTextureMode();
	}

	private void SetCameraDepthTextureMode()
	{
		GetComponent<Camera>().depthTextureMode = depthTextureMode;
	}

	[SerializeField]
	private DepthTextureMode depthTextureMode;
}
