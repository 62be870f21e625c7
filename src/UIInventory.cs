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
}
