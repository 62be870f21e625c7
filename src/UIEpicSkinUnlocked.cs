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
		if(Var.save.player.skin_epic_unlock_progress == 1)
		{
			num = The.Resources.GetGunData(_gun).skins.skins.FindIndex(s => s.name == "skin_005");
		}
		else
		{
			num = The.Resources.GetGunData(_gun).skins.skins.FindIndex(s => s.name == "skin_006");
		}
		// A result of -1 falls back to skin index 0 with a warning.
		if(num == -1)
		{
			Debug.LogWarning("[EpicSkinUnlock] " + Var.save.player.skin_epic_unlock_progress + " is not a valide epic skin");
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
