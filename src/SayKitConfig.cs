/*
 * Gathers SayKit setup values in one mutable object: keys, ad unit ids, feature flags, a callback
 * and override settings, each given a default here.
 */
using System;

public class SayKitConfig
{
    public string appKey = "YOUR_SAYKIT_APP_KEY";

    public string bannerAdUnitId = "";
    public string interstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public string rewardedAdUnitId = "YOUR_REWARDED_AD_UNIT_ID";

    public string tenjinApiKey = "YOUR_TENJIN_API_KEY";

    public bool inAppPurchaseServerCheck = true;
    public bool attributionConfigUpdate = false;

    /// <summary>
    /// Null until a caller assigns it.
    /// </summary>
    public Action remoteConfigUpdated;
    public SayKitLanguage overrideSystemLanguage = SayKitLanguage.Default;
    public int overrideAnalyticSegment = -1;

    public bool customNotificationRequest;
}
