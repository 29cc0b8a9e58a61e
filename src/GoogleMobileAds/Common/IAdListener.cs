/*
 * Receiver of ad lifecycle events: loaded, failed with a message, opened, closing, closed, left
 * application.
 */
namespace GoogleMobileAds.Common
{
	internal interface IAdListener
	{
		void FireAdLoaded();
		void FireAdFailedToLoad(string message);
		void FireAdOpened();
		void FireAdClosing();
		void FireAdClosed();
		void FireAdLeftApplication();
	}
}
