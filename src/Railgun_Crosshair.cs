using UnityEngine;
using UnityEngine.UI;

public class Railgun_Crosshair : UICrosshair
{
	[SerializeField]
	private Camera _cam;

	public RectTransform triangle;

	private GameObject _childHolder;

	private Vector3 _returnPos;

	public SoundWaves soundWaves;

	public Spinner innerCircle;

	public Spinner outerCircle;

	private ILockable enemy;

	private Transform head;

	private float radius;

	private void Start()
	{
		if (_cam == null)
		{
			_cam = Camera.main;
		}
		this._returnPos = _childHolder.transform.localPosition;
	}

	/// <summary>
	/// Disabling hides every lock visual and sets radius back to 70, so the crosshair starts hidden
	/// next time.
	/// </summary>
	private void OnDisable()
	{
		this.ResetCrosshair();
	}

	public override Vector2 GetScreenPos()
	{
		// Aims 40% of the target's maxHeight above its position. For example, maxHeight 2 gives
		// 0.8 units up.
		return _cam.WorldToScreenPoint(weapon.target.target.position + Vector3.up * (weapon.target.maxHeight * 0.4f));
	}

	private void ResetCrosshair()
	{
		this.radius = 70f;
		this.outerCircle.gameObject.SetActive(false);
		this.triangle.gameObject.SetActive(false);
		this.soundWaves.gameObject.SetActive(false);
		this.innerCircle.gameObject.SetActive(false);
	}

	public void Haptic()
	{
	}

	private void Update()
	{
	}
}
