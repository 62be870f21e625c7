using UnityEngine;
using UnityEngine.UI;

public class UIEpicSkinUnlocked : UISkinUnlocked
{
	/// <summary>
	/// The epic skin is offered at the remote config's price.
	/// </summary>
	protected override void Init()
	{
		base.Init();
		_price = The.Resources.remoteConfig.epic_skins_price;
		price.text = _price.ToString();
		buyBtn.SetActive(true);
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

	/// <summary>
	/// Without the price in gems the purchase is refused; with it, the gems pay for the skin.
	/// </summary>
	public void OnBuySkin()
	{
		if(Var.save.gems < _price)
		{
			return;
		}
		Var.save.AddGems(-_price);
		The.Currency.GetCurrency(UICurrencies.Types.Gems).UpdateCurrency();
		var save = Var.save.arsenal.guns.Find(g => g.type == _gun);
		if(!save.skins.Contains(GetSkinToUnlock()))
		{
			save.skins.Add(GetSkinToUnlock());
		}
		Var.SaveGame();
		buyBtn.SetActive(false);
		base.OnSkinUnlocked();
	}

	/// <summary>
	/// The popup opens as an offer: the skin is the player's once bought.
	/// </summary>
	protected override void OnSkinUnlocked()
	{
		
	}

	[SerializeField]
	private GameObject buyBtn;

	[SerializeField]
	private Text price;

	private int _price;
}
