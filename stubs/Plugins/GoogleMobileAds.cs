// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api), a banner service with no ads:
// loading and hiding a BannerView show nothing.
namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) { }
        public void Hide() { }
    }
}
