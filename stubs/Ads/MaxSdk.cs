// Stand-in for the ad mediation SDK (MaxSdk, MaxSdkUtils), written from this game's calls outside its
// ADVERTISEMENT-only code: MaxSdk.SetBannerExtraParameter(MaxSdkUtils.GetAdUnitId(MaxSdkUtils.AdFormat.BANNER), key,
// value) in Gameplay.HideBanner. Ads are not rebuilt: this is a plain stand-in. No ad unit is configured, so an ad unit
// id is empty, and a banner parameter is only recorded.
using System.Collections.Generic;

public static class MaxSdk
{
    // (ad unit id, key) -> value, as the game last set it.
    public static readonly Dictionary<(string adUnitId, string key), string> BannerExtraParameters =
        new Dictionary<(string adUnitId, string key), string>();

    static MaxSdk()
    {
        StandIn.Engine.Resetting += () => BannerExtraParameters.Clear();
    }

    public static void SetBannerExtraParameter(string adUnitIdentifier, string key, string value)
    {
        BannerExtraParameters[(adUnitIdentifier ?? "", key ?? "")] = value;
    }
}

public static class MaxSdkUtils
{
    public enum AdFormat { BANNER, MREC, INTERSTITIAL, REWARDED }

    public static string GetAdUnitId(AdFormat format) => "";
}
