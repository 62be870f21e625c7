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

	/// <summary>
	/// The Vector3 that Vector3.ToString wrote, "(x, y, z)"; another string throws.
	/// </summary>
	public static Vector3 FromString(this string text)
	{
		float[] xyz = Utilities.SplitFloat(text.Trim('(', ')'));
		return new Vector3(xyz[0], xyz[1], xyz[2]);
	}
}
