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
