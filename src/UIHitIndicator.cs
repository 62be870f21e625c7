using UnityEngine;
using UnityEngine.UI;

public class UIHitIndicator : MonoBehaviour
{
	/// <summary>
	/// Set in the Inspector; the other private fields here are not saved by Unity.
	/// </summary>
	[SerializeField]
	private RectTransform _rect;

	private Camera _cam;

	private Image _img;

	private Quaternion _rotation;

	private Vector3 _position;
}
