/*
 * Contract for completing purchases, validating product SKUs and supplying an Android public key.
 */
namespace GoogleMobileAds.Api
{
	public interface IDefaultInAppPurchaseProcessor
	{
		void ProcessCompletedInAppPurchase (IInAppPurchaseResult result);

		bool IsValidPurchase (string sku);

		string AndroidPublicKey { get; }
	}
}
