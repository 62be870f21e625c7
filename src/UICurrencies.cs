using System.Collections.Generic;
using UnityEngine;

public class UICurrencies : MonoBehaviour
{
	/// <summary>
	/// Phone has no case in UICurrency.GetAmount, so it reads zero there.
	/// </summary>
	public enum Types
	{
		Cash,
		Keys,
		Gems,
		Phone
	}

	private void Awake()
	{
		The.Currency = this;
		_map = new Dictionary<Types, UICurrency>();
		foreach(UICurrency item in GetComponentsInChildren<UICurrency>(true))
		{
			_map.Add(item.currency, item);
		}
	}

	public UICurrency GetCurrency(Types type)
	{
		return _map[type];
	}

	/// <summary>
	/// Cash alone, as the gameplay shows it.
	/// </summary>
	public void ShowDefault()
	{
		ActivateCurrencies(new List<Types> { Types.Cash });
	}

	/// <summary>
	/// Shows the given counters (every one when null) and hides the rest.
	/// </summary>
	public void ActivateCurrencies(List<Types> types = null)
	{
		foreach(KeyValuePair<Types, UICurrency> pair in _map)
		{
			pair.Value.Activate(types == null || types.Contains(pair.Key));
		}
	}

	/// <summary>
	/// Shows the given counters (every one when null) and leaves the others as they are.
	/// </summary>
	public void SoftActivate(List<Types> types = null)
	{
		foreach(KeyValuePair<Types, UICurrency> pair in _map)
		{
			if(types == null || types.Contains(pair.Key))
			{
				pair.Value.Activate(true);
			}
		}
	}

	/// <summary>
	/// Shows one counter for duration seconds, then hides it again unless it was showing before.
	/// </summary>
	public void QuickShow(Types type, float duration)
	{
		UICurrency currency = GetCurrency(type);
		// A counter showing for good stays; one showing briefly starts its duration again.
		if(currency.gameObject.activeSelf && currency.KeepShowing())
		{
			return;
		}
		currency.CancelInvoke("Deactivate");
		currency.Activate(true);
		currency.Invoke("Deactivate", duration);
	}

	private Dictionary<Types, UICurrency> _map;
}
