using UnityEngine;
using UnityEngine.UI;

public class UIEpicSkinUnlocked : UISkinUnlocked
{
	protected override void Init()
	{
		
	}

	protected override int GetSkinToUnlock()
	{
		int num;
		// Progress 1 selects skin_005; any other value selects skin_006.
		if(PlayerController.epicSkinUnlockProgress == 1)
		{
			num = Custody.instance.collectables.skins.GetSkin("skin_005");
		}
		else
		{
			num = Custody.instance.collectables.skins.GetSkin("skin_006");
		}
		// A result of -1 falls back to skin index 0 with a warning.
		if(num == -1)
		{
			Debug.LogWarning("[EpicSkinUnlock] " + PlayerController.epicSkinUnlockProgress + " is not a valide epic skin");
			num = 0;
		}
		return num;
	}

	public void OnBuySkin()
	{
		
	}

	protected override void OnSkinUnlocked()
	{
		
	}

	[SerializeField]
	private GameObject buyBtn;

	[SerializeField]
	private Text price;

	private int _price;
}
