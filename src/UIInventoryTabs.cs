using System;
using UnityEngine;

public class UIInventoryTabs : MonoBehaviour
{
	/// <summary>
	/// Tab items are kept in two groups, items and weapons.
	/// </summary>
	private UIInventoryTabItem[] items;

	private UIInventoryTabItem[] weapons;

	private void CollectTabs()
	{
	}

	public void InitiateTabs(Action<Gun.Category> onTabChange)
	{
	}

	public void UpdateTabs(Gun.Category cat)
	{
	}
}
