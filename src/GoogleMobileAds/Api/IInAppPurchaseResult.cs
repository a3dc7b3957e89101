/*
 * A completed purchase result with its product id and a call that finishes it.
 */
namespace GoogleMobileAds.Api
{
	public interface IInAppPurchaseResult
	{
		string ProductId { get; }

		void FinishPurchase ();
	}
}
