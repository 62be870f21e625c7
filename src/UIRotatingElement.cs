using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Sirenix.OdinInspector;
using DG.Tweening;

/// <summary>
/// Script to rotate an UI element.
/// </summary>
public class UIRotatingElement : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {
	#region Variables
	/// <summary>
	/// Called when dragging is started on this element.
	/// </summary>
	public event Action OnDragStarted;
	/// <summary>
	/// Called when dragging is ended on this element.
	/// </summary>
	public event Action OnDragEnded;

	/// <summary>
	/// Rect transform to rotate.
	/// </summary>
	[SerializeField] private RectTransform target = null;

	/// <summary>
	/// True to allow vertical rotation.
	/// </summary>
	[SerializeField] private bool allowVertical = true;
	/// <summary>
	/// Vertical max rotation limit in degree.
	/// </summary>
	[SerializeField] private float limitVertical = 45;

	/// <summary>
	/// True to allow horizontal rotation.
	/// </summary>
	[SerializeField] private bool allowHorizontal = true;
	/// <summary>
	/// Horizontal max rotation limit in degree.
	/// </summary>
	[SerializeField] private float limitHorizontal = 45;

	/// <summary>
	/// Dragging rotation speed in degree per click and move.
	/// </summary>
	[SerializeField] private float rotationSpeed = 90;

	/// <summary>
	/// True to allow automatic horizontal rotation.
	/// </summary>
	[SerializeField] private bool autoRotateHorizontal = false;
	/// <summary>
	/// True to allow automatic vertical rotation.
	/// </summary>
	[SerializeField] private bool autoRotateVertical = false;

	/// <summary>
	/// Automatic horizontal rotation speed in degree per second.
	/// </summary>
	[SerializeField] private float autoRotateHorizontalSpeed = 90;
	/// <summary>
	/// Automatic vertical rotation speed in degree per second.
	/// </summary>
	[SerializeField] private float autoRotateVerticalSpeed = 90;

	/// <summary>
	/// True if the element is being dragged.
	/// </summary>
	private bool rotating;
	/// <summary>
	/// Holds last drag move's delta value.
	/// </summary>
	private Vector2 lastDelta;

	/// <summary>
	/// Initial Rotation of the renderer.
	/// </summary>
	private Vector3 initialRotation;
	/// <summary>
	/// Last active rotation of the renderer.
	/// </summary>
	private Vector3 lastRotation;
	#endregion
	#region MonoBehaviour Functions
	/// <summary>
	/// MonoBehaviour function Start.
	/// </summary>
	private void Start () {
		// Set initial rotation
		if (target) {
			// The drag limits are centred on this rotation. It is captured once, so later spins or
			// drags never move the limits.
			initialRotation = target.eulerAngles;
			// Seeds auto-rotation so it continues from the starting pose instead of from zero.
			lastRotation = initialRotation;
		}
	}

	/// <summary>
	/// MonoBehaviour function Update.
	/// </summary>
	private void Update () {
		// Cache delta time
		float dt = Time.deltaTime;

		// Auto rotate on x (y-axis)
		if (autoRotateHorizontal && allowHorizontal && !rotating && limitHorizontal > 0) {
			// Compute new rotation
			float max = lastRotation.y + Mathf.Sign(autoRotateHorizontalSpeed) * 360;
			// The clamp bounds span one full turn in the direction of the speed's sign. For
			// example, y 30 and speed -90 give the range -330 to 30. At speed 90 and dt 0.02, y
			// advances 1.8 degrees per frame. Auto-rotation pauses while rotating is true and when
			// the limit is zero or less.
			float y = Mathf.Clamp(lastRotation.y + autoRotateHorizontalSpeed * dt, Mathf.Min(lastRotation.y, max), Mathf.Max(lastRotation.y, max));

			// Apply new rotation
			target.eulerAngles = lastRotation = new Vector3(lastRotation.x, y, lastRotation.z);
		}
		// Auto rotate on y (x-axis)
		if (autoRotateVertical && allowVertical && !rotating && limitVertical > 0) {
			// Compute new rotation
			float max = lastRotation.x + Mathf.Sign(autoRotateVerticalSpeed) * 360;
			// This is the same one-turn clamp as the horizontal case, applied to x with the
			// vertical speed.
			float x = Mathf.Clamp(lastRotation.x + autoRotateVerticalSpeed * dt, Mathf.Min(lastRotation.x, max), Mathf.Max(lastRotation.x, max));

			// Apply new rotation
			target.eulerAngles = lastRotation = new Vector3(x, lastRotation.y, lastRotation.z);
		}
	}
	#endregion
	#region Rotation Tweening
	/// <summary>
	/// Spins this element.
	/// </summary>
	public Tween Spin(float angle, float duration) {
		// Create sequence for simultaneous tweening
		if (target) {
			// The sequence is tagged with this component so that Kill(), through
			// DOTween.Kill(this), finds and stops it.
			Sequence seq = DOTween.Sequence();
			seq.SetTarget(this);

			// Call events
			seq.PrependCallback(OnRotatingStart);

			// Auto rotate on 2 axis
			if (autoRotateHorizontal && autoRotateVertical) {
				// Add tween
				float start = target.localEulerAngles.x;
				seq.Insert(0, DOTween.To(() => start, (a) => start = a, start + angle, duration).SetEase(Ease.Linear).OnUpdate(() => lastRotation.y = start));
				seq.Insert(0, DOTween.To(() => target.localEulerAngles.y, (a) => target.localEulerAngles = new Vector3(lastRotation.y, a, 0), target.localEulerAngles.y + angle, duration).SetEase(Ease.Linear));
			}
			// Auto rotate on y (x-axis)
			else if (autoRotateVertical) {
				// Add tween
				float start = target.localEulerAngles.x;
				// The tween drives only lastRotation.x. Once the spin ends, Update resumes
				// auto-rotation from that angle. With a linear ease, an angle of 360 over 2
				// seconds advances 180 degrees per second.
				seq.Insert(0, DOTween.To(() => start, (a) => start = a, start + angle, duration).SetEase(Ease.Linear).OnUpdate(() => lastRotation.x = start));
			}
			// Auto rotate on x (y-axis)
			else if (autoRotateHorizontal) {
				// Add tween
				float start = target.localEulerAngles.y;
				seq.Insert(0, DOTween.To(() => start, (a) => start = a, start + angle, duration).SetEase(Ease.Linear).OnUpdate(() => lastRotation.y = start));
			}

			// This runs only when the sequence completes. Kill() stops the sequence without
			// completing it, so rotating stays true until a drag ends.
			seq.AppendCallback(OnRotatingEnd);
			// Return sequence
			return seq;
		}

		// Invalid target
		return null;
	}
	#endregion
	#region Drag Tweening
	/// <summary>
	/// Called when rotation is starting.
	/// </summary>
	private void OnRotatingStart() {
		// OnDrag ignores input unless this flag is set.
		rotating = true;
		// Clears the delta so a value from an earlier drag does not carry into this one.
		lastDelta = Vector2.zero;
		if (OnDragStarted != null) OnDragStarted();
	}

	/// <summary>
	/// Called when rotation is ending.
	/// </summary>
	private void OnRotatingEnd() {
		// Clearing the flag lets auto-rotation resume on the next Update.
		rotating = false;
		if (OnDragEnded != null) OnDragEnded();
	}
	#endregion
	#region Variable Setters
	/// <summary>
	/// Stops all tweens in this rotating element.
	/// </summary>
	public void Kill() {
		// Stop tweening
		DOTween.Kill(this, false);
	}
	#endregion
	#region Interface Implementations
	/// <summary>
	/// Called on start drag/click on this element.
	/// </summary>
	public void OnBeginDrag (PointerEventData eventData) {
		// Rotating start callback
		OnRotatingStart();
	}

	/// <summary>
	/// Called when moving mouse while dragging this element.
	/// </summary>
	public void OnDrag (PointerEventData eventData) {
		// Check if rotating
		if (rotating && target) {
			// Compute delta (x -> vertical, y -> horizontal)
			Vector2 delta = new Vector2(rotationSpeed * -eventData.delta.y / Screen.height, rotationSpeed * -eventData.delta.x / Screen.width);

			// Compute targets rotation
			float x = ((allowVertical && limitVertical > 0) ? Mathf.Clamp(target.localEulerAngles.x + delta.x, initialRotation.x - limitVertical, initialRotation.x + limitVertical) : target.localEulerAngles.x);
			// Pointer movement is divided by the screen size, so the same fraction of the screen
			// gives the same angle. With speed 90, a 540 px drag on a 1080 px wide screen turns y
			// by -45 degrees. The result is then held within initialRotation ± limit, for example
			// -45 to 45.
			float y = ((allowHorizontal && limitHorizontal > 0) ? Mathf.Clamp(target.localEulerAngles.y + delta.y, initialRotation.y - limitHorizontal, initialRotation.y + limitHorizontal) : target.localEulerAngles.y);

			// Apply rotation and set last values
			target.localEulerAngles = new Vector3(x, y, target.localEulerAngles.z);
			// Read back from the transform so auto-rotation resumes from the pose where the drag
			// left off.
			lastRotation = target.localEulerAngles;
			// Keeps the last frame's drag step; it is reset on the next rotation start.
			lastDelta = delta;
		}
	}

	/// <summary>
	/// Called when releasing mouse while dragging this element.
	/// </summary>
	public void OnEndDrag (PointerEventData eventData) {
		// Rotating end callback
		if (rotating) {
			// Call ended
			OnRotatingEnd();
		}
	}
	#endregion
}
