// Stand-in for the ad network's SDK (GoogleMobileAds.Api): only what yellowAd and GameController
// call. It reaches no network and shows nothing; it records that the banner has loaded an ad and
// is shown.
namespace GoogleMobileAds.Api
{
	public class AdSize { public static readonly AdSize Banner = new AdSize (); }
	public enum AdPosition { Bottom }
	public class AdRequest { }

	public class BannerView
	{
		public bool loaded, shown;
		public BannerView (string adUnitId, AdSize adSize, AdPosition position) { }
		// A banner shows itself once an ad has loaded.
		public void LoadAd (AdRequest request) { loaded = shown = true; }
		public void Show () { shown = true; }
	}
}
