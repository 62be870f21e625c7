using UnityEngine;
using UnityEngine.Events;

public class UIChestRoomDealer : MonoBehaviour
{
	/// <summary>
	/// Serialized UnityEvents, so listeners can be wired in the Inspector or added in code.
	/// </summary>
	public UnityEvent FindKeys;

	public UnityEvent FindPointer;

	/// <summary>
	/// Called by the dealer's animation events; each hands the moment on to its listeners.
	/// </summary>
	public void OnFindKeys()
	{
		FindKeys.Invoke();
	}

	public void OnFindPointer()
	{
		FindPointer.Invoke();
	}
}
