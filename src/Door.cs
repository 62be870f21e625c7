using DG.Tweening;
using UnityEngine;

/// <summary>
/// A vehicle door: opening swings it openAngle degrees about its local up axis, closing swings it
/// back, each over duration seconds with its sound.
/// </summary>
public class Door : MonoBehaviour
{
	[SerializeField]
	private float openAngle = 70f;

	[SerializeField]
	private float duration = 0.3f;

	private Vector3 _closed;

	private void Awake()
	{
		_closed = transform.localEulerAngles;
	}

	public void ToggleState(bool open)
	{
		transform.DOLocalRotate(open ? _closed + new Vector3(0f, openAngle, 0f) : _closed, duration);
		(open ? The.UISounds.carDoorOpen : The.UISounds.carDoorClose).Play3D();
	}
}
