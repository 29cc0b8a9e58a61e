// Stands in for the Google Mobile Ads plugin's AdRequest: the ad service is not rebuilt, and nothing here calls its members.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}
}
