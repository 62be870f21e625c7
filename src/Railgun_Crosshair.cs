using System.Linq;
using UnityEngine;

public class Railgun_Crosshair : UICrosshair
{
	[SerializeField]
	private Camera _cam;

	public RectTransform triangle;

	[SerializeField]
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
		ResetCrosshair();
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
		// Aims at the locked target's lock point; with none locked, the base position.
		if (this.enemy == null)
		{
			return base.GetScreenPos();
		}
		return _cam.WorldToScreenPoint(this.enemy.ReturnTarget());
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

	/// <summary>
	/// Locks on the alive target under the crosshair (within radius pixels of the screen centre), the
	/// nearest one; the lock visuals show while one is held.
	/// </summary>
	private void Update()
	{
		Vector2 centre = new Vector2(Screen.width, Screen.height) * 0.5f;
		this.enemy = FindObjectsOfType<MonoBehaviour>().OfType<ILockable>().Where(l => l.AliveCheck())
			.Where(l => Vector2.Distance(_cam.WorldToScreenPoint(l.ReturnTarget()), centre) <= radius)
			.OrderBy(l => Vector2.Distance(_cam.WorldToScreenPoint(l.ReturnTarget()), centre)).FirstOrDefault();
		bool locked = this.enemy != null;
		this.outerCircle.gameObject.SetActive(locked);
		this.innerCircle.gameObject.SetActive(locked);
		this.triangle.gameObject.SetActive(locked);
		this.soundWaves.gameObject.SetActive(locked);
	}
}
