// Stand-in for the AdMob SDK classes the game uses and src/GoogleMobileAds lacks: MobileAds,
// BannerView, AdSize, AdRequest (with Builder) and CustomNativeTemplateAd. No network: a banner
// only keeps its state (loaded, shown, hidden, destroyed).
namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        public static string appId { get; private set; }
        public static void Initialize(string appId) { MobileAds.appId = appId; }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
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
        public readonly string adUnitId;
        public readonly AdSize size;
        public readonly AdPosition position;
        public bool loaded { get; private set; }
        public bool shown { get; private set; }
        public bool destroyed { get; private set; }
        /// <summary>The banner made last, for the host and the tests.</summary>
        public static BannerView last { get; private set; }

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
            last = this;
        }

        public void LoadAd(AdRequest request) { loaded = true; shown = true; }
        public void Show() { shown = true; }
        public void Hide() { shown = false; }
        public void Destroy() { destroyed = true; shown = false; }
    }

    public class CustomNativeTemplateAd { }
}
