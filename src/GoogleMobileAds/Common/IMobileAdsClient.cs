namespace GoogleMobileAds.Common
{
    // Defines a mobile ads client interface.
    public interface IMobileAdsClient
    {
        void Initialize(string appId);

        /// <summary>
        /// Volume takes a float level, while muting is a separate flag.
        /// </summary>
        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);

        void SetiOSAppPauseOnBackground(bool pause);
    }
}
