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
	}

	public void UpdateValues(GunData gun, AttachmentsData.Data attachment, int level)
	{
	}
}
