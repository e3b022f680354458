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
