using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    // An enumeration of native ad types.
    public enum NativeAdType
    {
        /// <summary>
        /// CustomTemplate is the only member, so every default value is it.
        /// </summary>
        CustomTemplate
    }
}
