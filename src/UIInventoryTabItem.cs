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

	private bool _locked;

	private Action<Gun.Category> _tabChangeCallback;

	/// <summary>
	/// Every tab starts with active hidden and inactive shown. Only tabs set with locked true go
	/// through selection. The others show basic instead.
	/// </summary>
	public void SetTab(Action<Gun.Category> onTabChange, bool locked, bool select)
	{
		this._tabChangeCallback = onTabChange;
		this._locked = locked;
		// Unassigned references fail Unity's null check and are skipped.
		if (this.active)
		{
			this.active.SetActive(false);
		}
		if (this.inactive)
		{
			this.inactive.SetActive(true);
		}
		if (this._locked)
		{
			this.ToggleSelection(select);
		}
		else if (this.basic)
		{
			this.basic.SetActive(true);
		}
	}

	/// <summary>
	/// Taps pass the category on only for tabs set with locked true.
	/// </summary>
	public void Select()
	{
		if (this._locked)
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
