using System;
using Cinemachine;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class FirstPersonHands : MonoBehaviour
{
	public virtual void SetGun(Gun gun)
	{
		_gun = gun;
		// The copy of the gun held before is dropped, so the next shot makes one of this gun.
		if (_currentGun) UnityEngine.Object.Destroy(_currentGun.gameObject);
		_currentGun = null;
		// The gun data's hold animation selects the hand animation set matching this gun.
		animator.SetInteger("gun_animation_id", (int)_gun.GetData().weaponHoldAnimation);
		gunAnimator = gun.GetComponentInChildren<Animator>();
	}

	public virtual void PlayShoot()
	{
		if (!gunAnimator)
		{
			return;
		}
		// Guns whose data requires an animation update get a fresh copy on every shot; the old
		// copy is deactivated and destroyed.
		if (_currentGun && _currentGun.GetData().animationRequiredUpdate)
		{
			_currentGun.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(_currentGun.gameObject);
			_currentGun = null;
		}
		if (!_currentGun)
		{
			// The copy is placed under gunSpot with a zeroed local pose so it sits exactly at that
			// spot.
			_currentGun = UnityEngine.Object.Instantiate<Gun>(_gun, gunSpot);
			_currentGun.gameObject.name = _gun.gameObject.name;
			_currentGun.transform.localPosition = Vector3.zero;
			_currentGun.transform.localRotation = Quaternion.identity;
			this.animator.SetInteger("gun_animation_id", (int)_currentGun.GetData().weaponHoldAnimation);
			gunAnimator = _currentGun.GetComponentInParent<Animator>();
		}
		this.animator.SetTrigger(shoot);
		// The copy's shot (seen, it hits nothing) fires 0.5 s after the trigger, and only if the copy
		// still exists then.
		DOVirtual.DelayedCall(0.5f, delegate
		{
			if (_currentGun)
			{
				_currentGun.Shoot(_currentGun.shootPoint.forward, Player.current, false);
			}
		});
		if (_gun.GetShellSpawn() != null)
		{
			// The casing copies the template's pose, becomes active, and is destroyed 1.25 s
			// later.
			GameObject shellObj = UnityEngine.Object.Instantiate<GameObject>(shell, shell.transform.position, shell.transform.rotation);
			shellObj.SetActive(true);
			DOVirtual.DelayedCall(1.25f, delegate()
			{
				shellObj.SetActive(false);
				UnityEngine.Object.Destroy(shellObj);
				shellObj = null;
			});
		}
	}

	protected virtual void OnEnable()
	{
		MovementControls.onScrolling += SideScrolling;
	}

	protected virtual void OnDisable()
	{
		MovementControls.onScrolling -= SideScrolling;
	}

	/// <summary>
	/// The look drag pans the hands: sideways by the horizontal axis, up and down by the vertical.
	/// </summary>
	protected void SideScrolling(float amount, Vector2 delta)
	{
		_sideProgress = amount;
		_xPan = delta.x;
		_yPan = delta.y;
		animator.SetFloat(x_pan, _xPan);
		animator.SetFloat(y_pan, _sideProgress);
	}

	private const string shoot = "Shoot";

	private const string x_pan = "X_Pan";

	private const string y_pan = "Y_Pan";

	[SerializeField]
	private Animator animator;

	public Animator Animator => animator;

	private Animator gunAnimator;

	[SerializeField]
	private GameObject muzzle;

	[SerializeField]
	private GameObject shell;

	[SerializeField]
	private Transform gunSpot;

	protected Gun _gun;

	protected Gun _currentGun;

	private float _sideProgress;

	private float _xPan;

	private float _yPan;
}
