/*
 * Holds references to the inventory's top bar parts and forwards its exit and skin left and right
 * button presses to whichever actions are assigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIInventoryTopUI : MonoBehaviour
{
	public UIInventoryTabs tabs;

	public Transform inventory;

	public Text groupTitle;

	public Text weaponName;

	public Transform stats;

	public GameObject skins;

	public Action skinLeft;

	public Action skinRight;

	public Action exit;

	public void OnExit()
	{
		// An unset action makes the press do nothing.
		if (this.exit != null)
		{
			this.exit();
		}
	}

	public void OnLeft()
	{
		if (this.skinLeft != null)
		{
			this.skinLeft();
		}
	}

	public void OnRight()
	{
		if (this.skinRight != null)
		{
			this.skinRight();
		}
	}
}
