using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UICurrency : MonoBehaviour
{
	private void OnEnable()
	{
		
	}

	public void UpdateCurrency(float time = 0, float delay = 0.2f)
	{
		
	}

	public void UpdateValueTo(int newValue)
	{
		
	}

	public bool KeepShowing()
	{
		// A pending Deactivate invoke means the counter is already scheduled to hide.
		if(IsInvoking("Deactivate"))
		{
			return false;
		}
		return true;
	}

	public void Add(int amount)
	{
		
	}

	private int GetAmount()
	{
		switch(currency)
		{
			case UICurrencies.Types.Cash:
			{
				// Shown amount is the player's balance plus the matching added value on the
				// controller; e.g. 100 plus 25 shows 125.
				return LevelManager.player.GetCurrency() + Custody.instance.playerController.currencyAdded;
			}
			case UICurrencies.Types.Keys:
			{
				return LevelManager.player.GetCase() + Custody.instance.playerController.casesAdded;
			}
			case UICurrencies.Types.Gems:
			{
				return LevelManager.player.GetGems() + Custody.instance.playerController.gemsAdded;
			}
		}
		// Any other type, Phone included, reads as zero.
		return 0;
	}

	public Vector3 GetReferencePos()
	{
		return default(Vector3);
	}

	public void Activate(bool active)
	{
		
	}

	[SerializeField]
	private Text value;

	[SerializeField]
	private RectTransform icon;

	[SerializeField]
	private RectTransform reference;

	public UICurrencies.Types currency;

	private int _count;

	private Tween _increaseTween;

	private bool _wasActive;
}
