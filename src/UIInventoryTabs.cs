/*
 * Sorts child tab items into weapon tabs and item tabs, sets each group up, and highlights the
 * weapon tab of a chosen category.
 */
using System;
using UnityEngine;

public class UIInventoryTabs : MonoBehaviour
{
	private UIInventoryTabItem[] items;

	private UIInventoryTabItem[] weapons;

	private void CollectTabs()
	{
		// The true argument also collects tabs on inactive children; a category of Invalid marks
		// an item tab.
		UIInventoryTabItem[] all = GetComponentsInChildren<UIInventoryTabItem>(true);
		this.weapons = Array.FindAll(all, t => t.category != Gun.Category.Invalid);
		this.items = Array.FindAll(all, t => t.category == Gun.Category.Invalid);
	}

	/// <summary>
	/// The weapon tabs pass their category on when tapped; the item tabs only show.
	/// </summary>
	public void InitiateTabs(Action<Gun.Category> onTabChange)
	{
		this.CollectTabs();
		foreach (UIInventoryTabItem tab in this.weapons)
		{
			tab.SetTab(onTabChange, true, false);
		}
		foreach (UIInventoryTabItem tab in this.items)
		{
			tab.SetTab(onTabChange, false, false);
		}
	}

	public void UpdateTabs(Gun.Category cat)
	{
		// InitiateTabs must run first to fill the arrays; item tabs are left as they are.
		foreach (UIInventoryTabItem tab in this.weapons)
		{
			tab.ToggleSelection(tab.category == cat);
		}
	}
}
