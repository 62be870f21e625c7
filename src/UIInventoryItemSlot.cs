/*
 * Shows one gun in an inventory slot. SetGun checks the save to see whether the gun is unlocked
 * and flags the next gun to unlock. For an unlocked gun it spawns a small copy of the gun's prefab
 * under weaponSlot. UpdateFromType swaps that copy, and Select hands the gun data to the callback
 * given to SetGun.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIInventoryItemSlot : MonoBehaviour
{
	[SerializeField]
	private GameObject empty;

	[SerializeField]
	private Image available;

	[SerializeField]
	private Sprite selected;

	[SerializeField]
	private Sprite inactive;

	[SerializeField]
	private GameObject mark;

	[SerializeField]
	private GameObject weaponSlot;

	private GunData _data;

	private Action<GunData, bool> _callback;

	private bool _available;

	private Gun _displayGun;

	public void SetGun(Gun.Type gun, Action<GunData, bool> onSelection, bool selected = false)
	{
		this._data = The.Resources.GetGunData(gun);
		this._callback = onSelection;
		// Unlocked means the save's arsenal holds an entry of this type flagged unlocked; a locked
		// entry, or no entry, leaves the slot unavailable.
		this._available = Var.save.arsenal.guns.Exists(g => g.type == gun && g.unlocked);
		if (!this._available)
		{
			bool inArsenal = Var.save.arsenal.guns.Exists(g => g.type == gun);
			bool nextToUnlock = false;
			if (inArsenal)
			{
				// Looks one gun ahead: the first gun of the game's list that the save does not
				// hold unlocked.
				Gun.Type gunOfUnlockState = Var.GetNextUnlockableGun();
				nextToUnlock = (gun == gunOfUnlockState);
			}
			// Only an arsenal gun that is also the next unlockable one shows the mark; every other
			// locked gun shows the empty frame.
			if (inArsenal && nextToUnlock)
			{
				this.empty.SetActive(false);
				this.mark.SetActive(true);
			}
			else
			{
				this.empty.SetActive(true);
				this.mark.SetActive(false);
			}
		}
		else
		{
			this.empty.SetActive(false);
			this.mark.SetActive(false);
		}
		if (selected)
		{
			this.SetSelected();
		}
		else
		{
			this.SetNotSelected();
		}
		if (!this._available)
		{
			this.UpdateGameObjects();
			return;
		}
		this.CreateGun();
	}

	private void CreateGun()
	{
		if (this._displayGun != null)
		{
			UnityEngine.Object.DestroyImmediate(this._displayGun.gameObject);
		}
		GameObject original = Resources.Load("Weapons/" + this._data.type, typeof(GameObject)) as GameObject;
		this._displayGun = UnityEngine.Object.Instantiate(original).GetComponent<Gun>();
		this._displayGun.transform.SetParent(this.weaponSlot.transform);
		this._displayGun.transform.localPosition = Vector3.zero;
		this._displayGun.transform.localRotation = Quaternion.identity;
		this._displayGun.transform.localScale = Vector3.one * 0.2f;
		this._displayGun.Initialize(this._data);
		this._displayGun.transform.localPosition = new Vector3(0f, 0f, -0.5f);
		this.UpdateGun();
	}

	private void UpdateGun()
	{
		// Turns the main camera itself toward the model, so whichever slot built its model last
		// decides where the camera faces.
		Camera.main.transform.LookAt(this._displayGun.transform);
	}

	public void UpdateFromType(Gun.Type type)
	{
		this.SetEmpty();
		// Availability is the one worked out by the last SetGun; it is not checked again for the
		// new type.
		if (this._available)
		{
			this._data = The.Resources.GetGunData(type);
			this.CreateGun();
		}
	}

	public void SetSelected()
	{
		this.available.sprite = this.selected;
	}

	public void SetNotSelected()
	{
		this.available.sprite = this.inactive;
	}

	public void SetEmpty()
	{
		if (this._displayGun != null)
		{
			UnityEngine.Object.DestroyImmediate(this._displayGun.gameObject);
		}
	}

	private void UpdateGameObjects()
	{
		// An unavailable slot shows the empty frame unless it shows the lock mark.
		this.empty.SetActive(!this.mark.activeSelf);
	}

	public void Select()
	{
		if (this._available && this._callback != null)
		{
			// The flag passed on is always true here, as the call only happens for an available
			// slot.
			this._callback(this._data, this._available);
		}
	}
}
