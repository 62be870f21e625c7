/*
 * After the trail's own time has passed, detaches the trail so it destroys itself once its points
 * fade, then disables this component.
 */
using System.Collections;
using UnityEngine;

public class Trail_Delay : MonoBehaviour
{
	private void Start()
	{
		if (this.trail)
		{
			base.StartCoroutine(this.Delay(this.trail.time));
		}
	}

	private IEnumerator Delay(float value)
	{
		yield return new WaitForSeconds(value);
		if (this.trail)
		{
			this.trail.transform.parent = null;
			this.trail.autodestruct = true;
		}
		base.enabled = false;
		yield break;
	}

	public float time = 1f;

	public TrailRenderer trail;
}
