// Stand-in for the ad services: the ad manager that the game asks for interstitials, and the
// ad SDK's request types that src/GoogleMobileAds names. No ad is ever shown.

public class ADManager
{
	public static ADManager Admob = new ADManager();

	public void ShowInterstitial() { }
}

namespace GoogleMobileAds.Api
{
	public class AdSize { }

	public class AdRequest { }
}
