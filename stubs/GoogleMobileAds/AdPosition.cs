// Part of the Google Mobile Ads Unity plugin, kept beside its stand-in (Ads.cs), which names it.
namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Only top or bottom placement; Top is 0, Bottom is 1.
  /// </summary>
  public enum AdPosition
  {
    Top,
    Bottom,
  }
}
