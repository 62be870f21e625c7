/// <summary>
/// The banner ad, shown unless the no-ads offer is owned. The ad SDK draws nothing here; the banner's state goes to
/// it as a banner parameter.
/// </summary>
public class Banner
{
	public static readonly Banner Instance = new Banner();

	public bool Visible { get; private set; }

	public void Show()
	{
		SetVisible(!Purchaser.Instance.NoAds);
	}

	public void Hide()
	{
		SetVisible(false);
	}

	private void SetVisible(bool visible)
	{
		Visible = visible;
		MaxSdk.SetBannerExtraParameter(MaxSdkUtils.GetAdUnitId(MaxSdkUtils.AdFormat.BANNER), "visible", visible.ToString());
	}
}
