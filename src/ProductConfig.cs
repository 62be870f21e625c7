using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop's catalogue, set in the scene: each pack's key, shop section (group), store product id, gem amount and
/// price text, and whether the shop suggests it. Packs sold for money (iap) are bought through PurchaseMonitor, which
/// the catalogue starts on Awake; the others cost gems.
/// </summary>
public class ProductConfig : MonoBehaviour
{
	[Serializable]
	public class Product
	{
		public string group;
		public string key;
		public string id;
		public bool iap;
		public bool suggested;
		public string gems;
		public string cash;
		public string currencyCode;
	}

	public static ProductConfig singleton;

	public List<Product> products;

	private void Awake()
	{
		singleton = this;
		PurchaseMonitor.singleton.Initialize(products.FindAll(p => p.iap).ConvertAll(p => p.id));
	}

	/// <summary>
	/// The pack a shop button names by its config string (the pack's key) and config key (its section); null when
	/// the catalogue has none.
	/// </summary>
	public Product Query(bool iap, string configString, string configKey)
	{
		return products.Find(p => p.iap == iap && p.key == configString && p.group == configKey);
	}
}
