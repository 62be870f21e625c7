using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIInventory : UIPanel
{
	[SerializeField]
	private Transform previewGunSpot;

	private UIInventoryTopUI _topUI;

	private Gun _previewGun;

	private GunData _gunData;

	private bool _dirty;

	/// <summary>
	/// Static, so one table is shared by every inventory panel and Unity never serializes it.
	/// </summary>
	private static Dictionary<Upgrade.Type, int> order;

	/// <summary>
	/// Opens on the tab of the running level's category: its guns, the selected one previewed with its stats.
	/// </summary>
	public override void Show()
	{
		if (order == null)
		{
			// The stat rows' order: the remote config's list of upgrade names, else damage, fire rate, ammo.
			string config = The.Resources.remoteConfig.upgrades_category_order;
			string[] types = string.IsNullOrEmpty(config) ? new[] { "Damage", "FireRate", "Ammo" } : config.Split(',');
			order = new Dictionary<Upgrade.Type, int>();
			for (int i = 0; i < types.Length; i++)
			{
				order[(Upgrade.Type)Enum.Parse(typeof(Upgrade.Type), types[i].Trim())] = i;
			}
		}
		if (Var.upgradeMinMax == null)
		{
			Var.LoadUpgradeMinMax();
		}
		_topUI = GetComponentInChildren<UIInventoryTopUI>(true);
		_topUI.exit = () => UIController.Get.Hide(UI.Inventory);
		_topUI.skinLeft = () => ChangeSkin(-1);
		_topUI.skinRight = () => ChangeSkin(1);
		_topUI.tabs.InitiateTabs(OnTabChange);
		OnTabChange(Var.GetCategoryFromMode(The.Gameplay.World.Info.mode));
	}

	public override void Hide()
	{
		if (_dirty)
		{
			Var.SaveGame();
			_dirty = false;
		}
		base.Hide();
	}

	/// <summary>
	/// One slot per gun of the category, in the game's order; the category's selected gun is marked and previewed.
	/// </summary>
	private void OnTabChange(Gun.Category category)
	{
		_topUI.tabs.UpdateTabs(category);
		_topUI.groupTitle.text = SayKit.Get(category.ToString());
		List<GunData> guns = The.Resources.GetGunsFromCategory(category);
		Gun.Type selected = Var.save.arsenal.selected_guns[category];
		UIInventoryItemSlot[] slots = _topUI.inventory.GetComponentsInChildren<UIInventoryItemSlot>(true);
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].gameObject.SetActive(i < guns.Count);
			if (i < guns.Count)
			{
				slots[i].SetGun(guns[i].type, OnSelection, guns[i].type == selected);
			}
		}
		_gunData = The.Resources.GetGunData(selected);
		UpdatePreview();
	}

	/// <summary>
	/// A chosen (owned) gun becomes its category's selected gun: the player holds it from the next level on.
	/// </summary>
	private void OnSelection(GunData gun, bool available)
	{
		Var.save.arsenal.selected_guns[gun.category] = gun.type;
		_dirty = true;
		OnTabChange(gun.category);
	}

	/// <summary>
	/// The 3D preview of the gun, its name, and a stat bar per upgrade at the level saved for the gun's attachment.
	/// </summary>
	private void UpdatePreview()
	{
		_topUI.weaponName.text = _gunData.GetName();
		if (_previewGun != null)
		{
			Destroy(_previewGun.gameObject);
		}
		_previewGun = Instantiate(_gunData.gun, previewGunSpot);
		_previewGun.Initialize(_gunData);
		UIInventoryItemStat[] stats = _topUI.stats.GetComponentsInChildren<UIInventoryItemStat>(true);
		foreach (KeyValuePair<Upgrade.Type, int> stat in order)
		{
			AttachmentsData.Data attachment = The.Resources.GetAttachment(_gunData.type, stat.Key);
			AttachmentSave saved = Var.save.arsenal.attachments.Find(a => a.id == attachment.id);
			stats[stat.Value].UpdateValues(_gunData, attachment, saved != null ? saved.level : 0);
		}
		_topUI.skins.SetActive(Var.save.arsenal.guns.Find(g => g.type == _gunData.type).skins.Count > 0);
	}

	/// <summary>
	/// Steps through the gun's owned skins (the first skin is every gun's own) and wears the next one.
	/// </summary>
	private void ChangeSkin(int step)
	{
		GunSave save = Var.save.arsenal.guns.Find(g => g.type == _gunData.type);
		List<int> owned = new List<int> { 0 };
		owned.AddRange(save.skins.FindAll(s => s != 0));
		int index = owned.IndexOf(save.selected_skin);
		save.selected_skin = owned[(index + step + owned.Count) % owned.Count];
		_previewGun.UpdateAttachments(_gunData.type, save.selected_skin);
		_dirty = true;
	}
}
