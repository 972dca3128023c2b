// Stand-in for the in-app purchasing package's GooglePurchaseState (UnityEngine.Purchasing.Security): the
// state of a Google Play purchase in its receipt.
namespace UnityEngine.Purchasing.Security
{
	public enum GooglePurchaseState
	{
		Purchased = 0,
		Cancelled = 1,
		Refunded = 2
	}
}
