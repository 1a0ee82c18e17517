using GoogleMobileAds.Api;

/// <summary>
/// The game's banner ad: the first level requests it, and later levels show the same one.
/// </summary>
public class yellowAd
{
	public static BannerView bannerView;

	public static void RequestBanner ()
	{
		// The game's ad unit id; the real one is not in these files.
		bannerView = new BannerView ("yellow-banner", AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd (new AdRequest ());
	}
}
