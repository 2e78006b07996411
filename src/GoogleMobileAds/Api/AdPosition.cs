using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    // An enumeration of ad positions for banner ads.
    public enum AdPosition
    {
        /// <summary>
        /// Member order fixes the underlying int values, so reordering changes them.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
