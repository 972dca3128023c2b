// Stand-in for the in-app purchasing package's GooglePlayReceipt (UnityEngine.Purchasing.Security): the
// fields of a checked Google Play receipt. No store is reached here, so none is ever made by a purchase.
namespace UnityEngine.Purchasing.Security
{
	public class GooglePlayReceipt
	{
		public string productID { get; private set; }
		public string transactionID { get; private set; }
		public string purchaseToken { get; private set; }
		public GooglePurchaseState purchaseState { get; private set; }
	}
}
