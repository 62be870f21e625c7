/*
 * Holds a health bar's state: a fill Image, Health, Transform, CanvasGroup and Camera, and
 * requires a Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas))]
public class UIHealthBarDisplay : MonoBehaviour
{
	[SerializeField]
	private Image _fill;

	private Health _health;

	private Transform _track;

	private CanvasGroup _canvasGroup;

	private Camera _cam;

	private bool _active;

	private float _fovMatch;
}
