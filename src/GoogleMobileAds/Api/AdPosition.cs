/*
 * Lists the six screen placements a banner ad can be anchored at.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad position.
    /// </summary>
    public enum AdPosition    
    {
      Top,
      Bottom,
      TopLeft,
      TopRight,
      BottomLeft,
      BottomRight
    }
}
