using System;
using UnityEngine;

public class UIInventoryTabItem : MonoBehaviour
{
	public Gun.Category category;

	[SerializeField]
	private GameObject active;

	[SerializeField]
	private GameObject inactive;

	[SerializeField]
	private GameObject selected;

	[SerializeField]
	private GameObject basic;

	private bool _selectable;

	private Action<Gun.Category> _tabChangeCallback;

	/// <summary>
	/// Every tab starts with active hidden and inactive shown. Only tabs set with selectable true go
	/// through selection. The others show basic instead.
	/// </summary>
	public void SetTab(Action<Gun.Category> onTabChange, bool selectable, bool select)
	{
		this._tabChangeCallback = onTabChange;
		this._selectable = selectable;
		// Unassigned references fail Unity's null check and are skipped.
		if (this.active)
		{
			this.active.SetActive(false);
		}
		if (this.inactive)
		{
			this.inactive.SetActive(true);
		}
		if (this._selectable)
		{
			this.ToggleSelection(select);
		}
		else if (this.basic)
		{
			this.basic.SetActive(true);
		}
	}

	/// <summary>
	/// Taps pass the category on only for tabs set with selectable true.
	/// </summary>
	public void Select()
	{
		if (this._selectable)
		{
			this.OnTabChanged();
		}
	}

	public void ToggleSelection(bool on)
	{
		if (this.inactive)
		{
			this.inactive.SetActive(!on);
		}
		if (this.selected)
		{
			this.selected.SetActive(on);
		}
	}

	private void OnTabChanged()
	{
		if (this._tabChangeCallback != null)
		{
			this._tabChangeCallback(this.category);
		}
	}
}
