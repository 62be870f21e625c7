using UnityEngine;
using UnityEngine.UI;

public class UICrosshair : MonoBehaviour
{
	public void SetGun(Gun gun)
	{
		// A gun with a crosshair of its own (the railgun's lock-on) shows it over this one.
		if (gun != currentGun && gun.GetData().firstPerson != null)
			Instantiate(gun.GetData().firstPerson, transform);
		currentGun = gun;
	}

	/// <summary>
	/// The base crosshair reports the origin and no zoom; subclasses override these for their own
	/// camera.
	/// </summary>
	public virtual Vector2 GetScreenPos()
	{
		return Vector2.zero;
	}

	/// <summary>
	/// The crosshair's centre in 0..1 of the screen (the UI is laid out in screen pixels).
	/// </summary>
	public Vector2 Center => new Vector2(crossHairCenter.position.x / Screen.width, crossHairCenter.position.y / Screen.height);

	public Cameras GetCamType()
	{
		return type;
	}

	public virtual float GetZoomDelta()
	{
		return 0f;
	}

	/// <summary>
	/// Shot and hit feedback forward to the serialized effect, which must be assigned.
	/// </summary>
	public void OnShoot()
	{
		effect.OnShoot();
	}

	public void OnEnemyTakeDamage()
	{
		effect.OnHit();
	}

	/// <summary>
	/// Awake and OnDestroy, which the lock-on crosshair does not hide with its own (it has OnDisable).
	/// </summary>
	private void Awake()
	{
		GameEvents.onHumanTakeDamage += OnHumanTakeDamage;
	}

	private void OnDestroy()
	{
		GameEvents.onHumanTakeDamage -= OnHumanTakeDamage;
	}

	private void OnHumanTakeDamage(Humanoid human)
	{
		OnEnemyTakeDamage();
	}

	public void PlayShootEffect()
	{
		
	}

	public void GameUpdate(float delta)
	{
		effect.GameUpdate(delta);
	}

	public void Hide()
	{
		
	}

	[SerializeField]
	private Transform crossHairCenter;

	[SerializeField]
	private Cameras type;

	[SerializeField]
	private Image scope;

	[SerializeField]
	private UIBulletTracker _tracker;

	[SerializeField]
	private GameObject objectsToHide;

	[SerializeField]
	private UICrosshairShootHandler shootHandler;

	[SerializeField]
	private CrosshairEffect effect;

	protected Gun currentGun;
}
