/*
 * Component with enable and disable callbacks whose bodies run no code.
 */
using UnityEngine;

public class TargetAnimator : MonoBehaviour
{
	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}
}
