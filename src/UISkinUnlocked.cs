using System;
using UnityEngine;

/// <summary>
/// The popup of a newly unlocked gun skin (UI.SkinUnlocked; UIEpicSkinUnlocked is the epic one): it previews the gun
/// of the level's mode wearing the skin that GetSkinToUnlock picks.
/// </summary>
public class UISkinUnlocked : UIPanel
{
	/// <summary>
	/// A gun and one of its skins (an index into its GunData.skins).
	/// </summary>
	[Serializable]
	public class SkinConfig
	{
		public Gun.Type gun;
		public int skin;
	}

	[SerializeField]
	private Transform weaponSpot;

	protected Gun.Type _gun;

	private Gun _preview;

	public override void Show()
	{
		_gun = Var.GetSkinConfig().gun;
		Init();
		if (_preview != null)
			Destroy(_preview.gameObject);
		_preview = Instantiate(The.Resources.GetGun(_gun), weaponSpot).GetComponent<Gun>();
		_preview.Initialize(The.Resources.GetGunData(_gun));
		_preview.UpdateAttachments(_gun, GetSkinToUnlock());
		OnSkinUnlocked();
	}

	/// <summary>
	/// Runs before the skin is picked: the preview's spot shows again.
	/// </summary>
	protected virtual void Init()
	{
		weaponSpot.gameObject.SetActive(true);
	}

	protected virtual int GetSkinToUnlock()
	{
		return Var.GetSkinConfig().skin;
	}

	protected virtual void OnSkinUnlocked()
	{
		The.UISounds.newSkinPopup.Play();
	}
}
