/*
 * Contract supplying a reference transform and icon sprite for tracking.
 */
using UnityEngine;

public interface ITrackable
{
	Transform GetReference();

	Sprite GetTrackIcon();
}
