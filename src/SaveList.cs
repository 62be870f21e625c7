using System;

/// <summary>
/// Saved switches of the ad setup.
/// </summary>
[Serializable]
public class SaveList
{
    /// <summary>
    /// Set when the ads are handled by a custom flow, so Restart leaves them to it.
    /// </summary>
    public bool customAds;
}
