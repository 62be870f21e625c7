/*
 * Points a screen arrow back toward where each hit on the player came from and fades it out. Awake
 * caches the main camera and the arrow's Image and makes it transparent; while enabled, every
 * player-hit event sets the arrow's rotation and restarts a one-second fade from white.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIHitIndicator : MonoBehaviour
{
	[SerializeField]
	private RectTransform _rect;

	private Camera _cam;

	private Image _img;

	private Quaternion _rotation;

	private Vector3 _position;

	private void Awake()
	{
		_cam = Camera.main;
		_img = _rect.GetComponent<Image>();
		_img.color = Color.clear;
	}

	private void OnEnable()
	{
		GameEvents.onPlayerHit += OnPlayerHit;
	}

	private void OnDisable()
	{
		GameEvents.onPlayerHit -= OnPlayerHit;
	}

	/// <summary>
	/// Turns the arrow toward where the shot came from, as the camera sees it, and flashes it.
	/// </summary>
	private void OnPlayerHit(Player player, Projectile.HitData data)
	{
		_position = player.transform.position - data.direction;
		// The offset is just the reversed shot direction, expressed in camera space.
		Vector3 local = _cam.transform.InverseTransformDirection(_position - player.transform.position);
		// Straight ahead gives 0°; a hit from the right gives +90°, negated into a clockwise turn.
		_rotation = Quaternion.Euler(0f, 0f, -Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg);
		_rect.localRotation = _rotation;
		_img.DOKill();
		_img.color = Color.white;
		_img.DOFade(0f, 1f);
	}
}
