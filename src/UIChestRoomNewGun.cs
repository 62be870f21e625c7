/*
 * Popup naming a newly unlocked gun. Display stores the close callback and shows the popup, Exit
 * hides it and runs the callback, and Init starts it hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIChestRoomNewGun : MonoBehaviour
{
	[SerializeField]
	private Text weaponName;

	[SerializeField]
	private Transform weaponSpot;

	private Action _onClose;

	public void Display(GunData gun, Action onClose)
	{
		_onClose = onClose;
		weaponName.text = gun.GetName();
		gameObject.SetActive(true);
	}

	public void Exit()
	{
		gameObject.SetActive(false);
		_onClose();
	}

	/// <summary>
	/// A room opens with its popup closed.
	/// </summary>
	public void Init()
	{
		gameObject.SetActive(false);
	}
}
