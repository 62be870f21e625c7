/*
 * Restarts the hands' "ThirdGunShoot" animation from its first frame on layer 0 each time Shoot is
 * called.
 */
using UnityEngine;

public class UICrosshairShootHandler : MonoBehaviour
{
	private void OnEnable()
	{
		
	}

	private void OnDisable()
	{
		
	}

	public void Shoot()
	{
		_hands.Animator.Play("ThirdGunShoot", 0, 0f);
	}

	public void SetGun(Gun gun)
	{
		
	}

	[SerializeField]
	private GameObject hands;

	private Camera _cam;

	private GameObject _handsCam;

	private FirstPersonHands _hands;
}
