using UnityEngine;

public class City : MonoBehaviour
{
	private void OnDrawGizmosSelected()
	{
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

	[SerializeField]
	private Vector2Int mapSize;

	[SerializeField]
	private Vector3 mapOffset;

	public float nodeSize;
}
