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
		
	}

	public UICurrency GetCurrency(Types type)
	{
		return null;
	}

	public void ShowDefault()
	{
		
	}

	public void ActivateCurrencies(List<Types> types = null)
	{
		
	}

	public void SoftActivate(List<Types> types = null)
	{
		
	}

	public void QuickShow(Types type, float duration)
	{
		
	}

	private Dictionary<Types, UICurrency> _map;
}
