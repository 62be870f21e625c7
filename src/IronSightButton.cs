using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// While held, asks for fov on the first-person shot; let go, it asks for releasedFov.
/// </summary>
public class IronSightButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public static Action<float> onFovButtonHeld = delegate { };

	[SerializeField]
	private float fov;

	[SerializeField]
	private float releasedFov;

	public void OnPointerDown(PointerEventData eventData)
	{
		onFovButtonHeld(fov);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		onFovButtonHeld(releasedFov);
	}
}
