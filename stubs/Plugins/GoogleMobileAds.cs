// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api), a banner service with no ads: a
// BannerView keeps whether it is shown and prints when that changes.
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
        bool shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) { Shown(true); }
        public void Hide() { Shown(false); }

        void Shown(bool value)
        {
            if (shown != value) UnityEngine.Engine.Out.WriteLine(value ? "[Banner] shown" : "[Banner] hidden");
            shown = value;
        }
    }
}
