/*
 * Resizes the glare with camera zoom, listening to the controller's zoom event while enabled.
 */
using Cinemachine;
using UnityEngine;

public class SniperGlare : MonoBehaviour
{
	private void OnEnable()
	{
		if (The.Camera)
		{
			CinemaCameraController.onZoomLevelsUpdate += this.OnFovChange;
		}
	}

	private void OnDisable()
	{
		if (The.Camera)
		{
			CinemaCameraController.onZoomLevelsUpdate -= this.OnFovChange;
		}
	}

	private void OnFovChange(float fov, Cameras activeCam)
	{
		// For the default shot at fov 10, ratio is 0.2, so the big glare shows, step is 1 and
		// scale is 0.4; at fov 50, scale is 1.2.
		float ratio = fov / ((activeCam == Cameras.DefaultShot) ? 50f : 120f);
		this.bigGlare.SetActive(ratio < 0.25f);
		int step = Mathf.RoundToInt(ratio * 5f);
		float scale = (step + 1f) * 0.2f;
		base.transform.localScale = new Vector3(scale, scale, scale);
	}

	[SerializeField]
	private GameObject bigGlare;
}
