/*
 * Contract for reading a loaded custom native template ad by template id and asset keys, and for
 * reporting its clicks and impressions.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Defines a custom native template client.
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
