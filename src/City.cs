using UnityEngine;

public class City : MonoBehaviour
{
	/// <summary>
	/// Outlines the grid's ground in the editor.
	/// </summary>
	private void OnDrawGizmosSelected()
	{
		Bounds rect = GetUpdateRect();
		Vector3 a = new Vector3(rect.min.x, mapOffset.y, rect.min.z);
		Vector3 b = new Vector3(rect.max.x, mapOffset.y, rect.min.z);
		Vector3 c = new Vector3(rect.max.x, mapOffset.y, rect.max.z);
		Vector3 d = new Vector3(rect.min.x, mapOffset.y, rect.max.z);
		Gizmos.DrawLine(a, b);
		Gizmos.DrawLine(b, c);
		Gizmos.DrawLine(c, d);
		Gizmos.DrawLine(d, a);
	}

	public Vector3 GetOffset()
	{
		return mapOffset;
	}

	/// <summary>
	/// Size and offset are returned as serialized, not scaled by nodeSize.
	/// </summary>
	public Vector2Int GetSize()
	{
		return mapSize;
	}

	/// <summary>
	/// The ground the grid covers, in world units, centred on the offset.
	/// </summary>
	public Bounds GetUpdateRect()
	{
		return new Bounds(mapOffset, new Vector3(mapSize.x * nodeSize, nodeSize, mapSize.y * nodeSize));
	}

	[SerializeField]
	private Vector2Int mapSize;

	[SerializeField]
	private Vector3 mapOffset;

	public float nodeSize;
}
