using UnityEngine;

/// <summary>
/// A point of a level that the AI walks to (a cover, an exit); Level gathers them for the director.
/// </summary>
public class PointOfInterest : MonoBehaviour
{
	protected virtual void OnDrawGizmos()
	{
		Gizmos.DrawLine(transform.position, transform.position + Vector3.up);
	}
}
