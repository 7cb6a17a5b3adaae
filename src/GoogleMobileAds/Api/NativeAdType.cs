/*
 * Defines one native ad kind, CustomTemplate, as the only value.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
