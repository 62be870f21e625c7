using UnityEngine;

/// <summary>
/// What a look-at ray met: the point and the IHittable there (null for scenery or a miss), and
/// where the shot's trail ends on a miss (point stays zero).
/// </summary>
public class Hit
{
	public Vector3 point;

	public IHittable target;

	public Vector3 trailEnd;
}
