using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    // An enumeration of gender.
    public enum Gender
    {
        /// <summary>
        /// Unknown comes first, so it is the default value 0.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
