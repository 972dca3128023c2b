// Stand-in for the game's in-app billing plug-in manager (PurchaseManager). There is no store here: every
// purchase answers unpaid, so BuyUpgrade delivers nothing, and a restore finds nothing and ends, on the next
// frame, by sending "Complete" to the RestorePurchasesWindow objects.
using UnityEngine;

public class PurchaseManager
{
	/// <summary>アップグレード（全コース解放）の商品 ID</summary>
	public const string UpgradeProductId = "upgrade";

	private static readonly PurchaseManager sInstance = new PurchaseManager();

	public static PurchaseManager Instance
	{
		get { return sInstance; }
	}

	/// <summary>アップグレードを買う（ストアが無いので買われず、何も起きない）</summary>
	public void BuyUpgrade()
	{
		Debug.Log("[Billing] " + UpgradeProductId + ": not purchased (billing stand-in)");
	}

	/// <summary>購入の復元：復元するものは無く、復元の終わりだけを知らせる</summary>
	public void StartRestore()
	{
		Debug.Log("[Billing] restore: nothing to restore");
		EngineLoop.Post(() =>
		{
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (behaviour != null && behaviour.GetType().Name == "RestorePurchasesWindow")
				{
					behaviour.SendMessage("Complete");
				}
			}
		});
	}
}
