/*
 * Contract for a loaded custom template ad: reads its template id and named assets as text or
 * image bytes, and reports clicks by asset name and impressions.
 */
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// An interface for CustomNativeTemplateClient implementation
    /// with virtual functions definition.
    /// </summary>
	public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<String> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
