// Part of the Google Mobile Ads Unity plugin, kept beside its stand-in (Ads.cs), which names it.
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Unknown comes first, so it is the default value, 0.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
