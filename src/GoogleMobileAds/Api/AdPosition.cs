/*
 * Screen edge where a banner ad is placed.
 */
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top = 0,
		Bottom = 1,
	}
}
