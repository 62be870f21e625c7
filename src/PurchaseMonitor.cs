using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

/// <summary>
/// The game's purchase flow over the store: it starts the store with the shop's products, buys one at a time and
/// answers with the product's key. A purchase succeeds only with a receipt that the validator accepts.
/// </summary>
public class PurchaseMonitor : IStoreListener
{
	public static readonly PurchaseMonitor singleton = new PurchaseMonitor();

	public static Action onPurchaseStarted = delegate { };
	public static Action<bool> onPurchaseEnded = delegate { };

	private IStoreController _controller;
	private Action<bool, string> _onDone;

	public void Initialize(List<string> consumables)
	{
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		consumables.ForEach(id => builder.AddProduct(id, ProductType.Consumable));
		builder.AddProduct(Purchaser.NoAdsId, ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// onDone(success, key) once the store answers; onNoConnection at once while the store is not reachable.
	/// </summary>
	public void InitiatePurchase(string id, Action<bool, string> onDone, Action onNoConnection)
	{
		if (_controller == null || !NetworkUtil.singleton.IsConnected())
		{
			onNoConnection();
			return;
		}
		_onDone = onDone;
		onPurchaseStarted();
		_controller.InitiatePurchase(id);
	}

	/// <summary>
	/// Whether the store holds a valid receipt of the product (a non-consumable bought before).
	/// </summary>
	public bool IsPurchased(string id)
	{
		var product = _controller?.products.WithID(id);
		return product != null && product.hasReceipt && IsValid(product);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		_controller = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.LogWarning("Purchasing unavailable: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEvent)
	{
		Finish(purchaseEvent.purchasedProduct, IsValid(purchaseEvent.purchasedProduct));
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Finish(product, false);
	}

	private static bool IsValid(Product product)
	{
		try
		{
			new CrossPlatformValidator(null, null, null).Validate(product.receipt);
			return true;
		}
		catch (IAPSecurityException)
		{
			return false;
		}
	}

	private void Finish(Product product, bool success)
	{
		string id = product != null ? product.definition.id : "";
		var entry = ProductConfig.singleton != null ? ProductConfig.singleton.products.Find(p => p.id == id) : null;
		var onDone = _onDone;
		_onDone = null;
		onPurchaseEnded(success);
		onDone?.Invoke(success, entry != null ? entry.key : id);
	}
}
