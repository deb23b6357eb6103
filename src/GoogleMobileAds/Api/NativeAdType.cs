/*
 * Lists native ad formats; CustomTemplate, value 0, is the only one.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The types of native ads that can be loaded.
    /// </summary>
    public enum NativeAdType
    {
        CustomTemplate = 0,
    }
}
