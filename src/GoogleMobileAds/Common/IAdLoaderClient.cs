/*
 * Contract for an ad loader: LoadAd takes an AdRequest, and the result is reported through one of
 * the two events.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines an ad loader client interface.
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
