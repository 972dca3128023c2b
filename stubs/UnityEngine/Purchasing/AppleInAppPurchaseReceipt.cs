// Stand-in for the in-app purchasing package's AppleInAppPurchaseReceipt (UnityEngine.Purchasing.Security):
// the fields of one purchase in a checked App Store receipt. No store is reached here, so none is ever
// made by a purchase.
using System;

namespace UnityEngine.Purchasing.Security
{
	public class AppleInAppPurchaseReceipt
	{
		public string productID { get; set; }
		public string transactionID { get; set; }
		public string originalTransactionIdentifier { get; set; }
		public DateTime subscriptionExpirationDate { get; set; }
		public DateTime cancellationDate { get; set; }
		public int quantity { get; set; }
	}
}
