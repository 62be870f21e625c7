using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class UnityExtension
{
	/// <summary>
	/// Every descendant (not the object itself) with the tag, inactive ones included.
	/// </summary>
	public static IEnumerable<Transform> GetDescendantsWithTag(this Transform parent, string tag)
	{
		return parent.GetComponentsInChildren<Transform>(true).Where(child => child != parent && child.CompareTag(tag));
	}

	public static IEnumerable<Transform> GetDescendantsWithTag(this GameObject parent, string tag)
	{
		return parent.transform.GetDescendantsWithTag(tag);
	}

	/// <summary>
	/// A point given in 0..1 of the screen, in pixels.
	/// </summary>
	public static Vector3 NormalizedToScreenPoint(this Camera camera, Vector2 point)
	{
		return camera.ViewportToScreenPoint(point);
	}
}
