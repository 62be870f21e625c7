using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class UIGemShop : MonoBehaviour
{
	[SerializeField]
	public GameObject gems;

	[SerializeField]
	public GameObject cash;

	[SerializeField]
	public Button exit;

	private bool _hideCurrencies;

	private bool _enough;

	private bool _exitingShop;

	private Action onHide;

	[SerializeField]
	private Text freebie;

	public CurrencyView currencyView;

	/// <summary>
	/// The shop's currency counters, whose animators play the no-connection shake.
	/// </summary>
	[Serializable]
	public class CurrencyView
	{
		public Animator[] animators;
	}

	/// <summary>
	/// Opens the shop: its buttons list the packs as they are enabled.
	/// </summary>
	public void Show()
	{
		freebie.gameObject.SetActive(false);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Closes the shop (its exit button).
	/// </summary>
	public void Hide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows a short message over the shop: a pack acquired, or not enough gems.
	/// </summary>
	public void ShowFreebie(string text)
	{
		freebie.text = text;
		freebie.gameObject.SetActive(true);
	}

	/// <summary>
	/// Grants count times the gems of the pack with this key, once its purchase is confirmed, and saves.
	/// </summary>
	public void Purchase(string key, int count)
	{
		var product = ProductConfig.singleton.products.Find(p => p.key == key);
		Var.save.AddGems(int.Parse(product.gems) * count);
		The.Currency.GetCurrency(UICurrencies.Types.Gems).UpdateCurrency();
		Var.SaveGame();
		ShowFreebie("acquired gems!");
	}

	/// <summary>
	/// Whether the shop suggests the pack with this key (while the remote switch is on); config is that pack.
	/// </summary>
	public bool IsSuggested(string configString, out ProductConfig.Product config)
	{
		config = ProductConfig.singleton.products.Find(p => p.key == configString);
		return config != null && config.suggested && The.Resources.remoteConfig.ui_show_suggested_purchases != 0;
	}

	/// <summary>
	/// Unity saves these by their numbers, so renumbering changes options already set in scenes or
	/// prefabs.
	/// </summary>
	[Serializable]
	public enum ShopOptions
	{
		Gems = 0,
		Cash = 1,
		Both = 2
	}
}
