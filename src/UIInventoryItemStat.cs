using UnityEngine;
using UnityEngine.UI;

public class UIInventoryItemStat : MonoBehaviour
{
	[SerializeField]
	private Text nameText;

	[SerializeField]
	private Text dataText;

	/// <summary>
	/// Separate fill images hold the maximum, the current value and the increase.
	/// </summary>
	[SerializeField]
	private Image fillMax;

	[SerializeField]
	private Image fillCurrent;

	[SerializeField]
	private Image fillIncrease;

	[SerializeField]
	private Image icon;

	private void Awake()
	{
		fillMax.fillAmount = 1f;
	}

	/// <summary>
	/// The bar shows the gun's value for the attachment's upgrade at level, and the next level's increase, on the
	/// upgrade's limits (Var.GetUpgradeLimit).
	/// </summary>
	public void UpdateValues(GunData gun, AttachmentsData.Data attachment, int level)
	{
		Upgrade.Type type = attachment.upgrade.type;
		UpgradeLimits limits = Var.GetUpgradeLimit(type);
		int value = gun.GetUpgradeUIValue(type, level);
		nameText.text = attachment.GetTitleRoman(level);
		dataText.text = value.ToString();
		fillCurrent.fillAmount = Mathf.InverseLerp(limits.min, limits.max, value);
		fillIncrease.fillAmount = Mathf.InverseLerp(limits.min, limits.max, value + gun.GetUpgradeIncrease(type, level));
	}
}
