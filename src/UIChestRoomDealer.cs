using UnityEngine;
using UnityEngine.Events;

public class UIChestRoomDealer : MonoBehaviour
{
	/// <summary>
	/// Serialized UnityEvents, so listeners can be wired in the Inspector or added in code.
	/// </summary>
	public UnityEvent FindKeys;

	public UnityEvent FindPointer;

	public void OnFindKeys()
	{
	}

	public void OnFindPointer()
	{
	}
}
