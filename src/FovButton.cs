using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// While held, asks for fov; let go, it asks for releasedFov. Each kind of button (T) has its own event.
/// </summary>
public abstract class FovButton<T> : MonoBehaviour, IPointerDownHandler, IPointerUpHandler where T : FovButton<T>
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
