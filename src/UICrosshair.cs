using UnityEngine;
using UnityEngine.UI;

public class UICrosshair : MonoBehaviour
{
	public void SetGun(Gun gun)
	{
		
	}

	/// <summary>
	/// The base crosshair reports the origin and no zoom; subclasses override these for their own
	/// camera.
	/// </summary>
	public virtual Vector2 GetScreenPos()
	{
		return Vector2.zero;
	}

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
		effect.Shoot();
	}

	public void OnEnemyTakeDamage()
	{
		effect.Hit();
	}

	public void PlayShootEffect()
	{
		
	}

	public void GameUpdate(float delta)
	{
		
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
