// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api), a banner service with no ads:
// a BannerView keeps whether it is loaded and shown. Loading a banner shows it (as the plugin does);
// Hide, Show and Destroy change that. BannerView.AnyShown tells whether any banner is on screen.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public int Width { get; private set; }
        public int Height { get; private set; }
        public AdSize(int width, int height) { Width = width; Height = height; }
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
        static readonly List<BannerView> live = new List<BannerView>();

        public string AdUnitId { get; private set; }
        public AdSize Size { get; private set; }
        public AdPosition Position { get; private set; }
        public bool IsLoaded { get; private set; }
        public bool IsShown { get; private set; }

        /// <summary>Whether any banner not destroyed is shown.</summary>
        public static bool AnyShown { get { return live.Exists(b => b.IsShown); } }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            AdUnitId = adUnitId;
            Size = adSize;
            Position = position;
            live.Add(this);
        }

        public void LoadAd(AdRequest request) { IsLoaded = true; IsShown = true; }
        public void Show() { IsShown = true; }
        public void Hide() { IsShown = false; }
        public void Destroy() { IsShown = false; IsLoaded = false; live.Remove(this); }
    }
}
