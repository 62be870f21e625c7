using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A path of cubic Bezier curves through its points: points 0-3 make the first curve, 3-6 the
/// next, and so on, so the count is 3n + 1. t runs 0..1 over the whole path.
/// </summary>
public class BezierSpline : MonoBehaviour
{
	public List<Vector3> points;

	public Vector3 GetPoint(float t)
	{
		int i = GetCurve(ref t);
		float u = 1f - t;
		Vector3 local = u * u * u * points[i] + 3f * u * u * t * points[i + 1] + 3f * u * t * t * points[i + 2] + t * t * t * points[i + 3];
		return transform.TransformPoint(local);
	}

	/// <summary>
	/// The unit direction of travel at t.
	/// </summary>
	public Vector3 GetDirection(float t)
	{
		int i = GetCurve(ref t);
		float u = 1f - t;
		Vector3 local = 3f * u * u * (points[i + 1] - points[i]) + 6f * u * t * (points[i + 2] - points[i + 1]) + 3f * t * t * (points[i + 3] - points[i + 2]);
		return transform.TransformDirection(local).normalized;
	}

	/// <summary>
	/// The first point of the curve that t falls on; t becomes the position on that curve.
	/// </summary>
	private int GetCurve(ref float t)
	{
		int curves = (points.Count - 1) / 3;
		t = Mathf.Clamp01(t) * curves;
		int curve = Mathf.Min((int)t, curves - 1);
		t -= curve;
		return curve * 3;
	}
}
