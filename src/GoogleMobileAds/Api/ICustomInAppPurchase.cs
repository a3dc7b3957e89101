/*
 * A purchase that reports its product id and accepts a PurchaseResolutionType outcome.
 */
namespace GoogleMobileAds.Api
{
	public interface ICustomInAppPurchase
	{
		string ProductId { get; }

		void RecordResolution (PurchaseResolutionType resolution);
	}
}
