using System;

/// <summary>
/// The no-ads offer's purchase. NoAds holds only once the store shows a valid receipt for it (CheckPurchases).
/// </summary>
public class Purchaser
{
	public const string NoAdsId = "no_ads";

	public static readonly Purchaser Instance = new Purchaser();

	public bool NoAds { get; private set; }

	public void BuyNoAdsOffer(Action<bool> onDone)
	{
		PurchaseMonitor.singleton.InitiatePurchase(NoAdsId, (success, key) => onDone(success), () => onDone(false));
	}

	public void CheckPurchases()
	{
		NoAds = PurchaseMonitor.singleton.IsPurchased(NoAdsId);
	}
}
