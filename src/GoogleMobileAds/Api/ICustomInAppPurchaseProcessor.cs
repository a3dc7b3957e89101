/*
 * Contract for a handler that receives custom in-app purchases to process.
 */
namespace GoogleMobileAds.Api
{
	public interface ICustomInAppPurchaseProcessor
	{
		void ProcessInAppPurchase (ICustomInAppPurchase purchase);
	}
}
