// Stand-in for the game's in-app billing plug-in manager (PurchaseManager). There is no store here: every
// purchase answers unpaid. Only a test's own call to SetPurchasedForTest marks a product as bought; then
// BuyUpgrade and StartRestore deliver it as the store would, on the next frame, by sending "Upgrade" (and
// "OpenDoneUpgradeWindow" after a purchase) to the UpgradeGUI objects. A restore always ends by sending
// "Complete" to the RestorePurchasesWindow objects.
using System.Collections.Generic;
using UnityEngine;

public class PurchaseManager
{
	/// <summary>アップグレード（全コース解放）の商品 ID</summary>
	public const string UpgradeProductId = "upgrade";

	private static readonly PurchaseManager sInstance = new PurchaseManager();
	private static readonly HashSet<string> sPurchased = new HashSet<string>();

	public static PurchaseManager Instance
	{
		get { return sInstance; }
	}

	/// <summary>
	/// Tests only: marks a product as bought (or not) in this stand-in's pretend store. The game never
	/// calls this.
	/// </summary>
	public static void SetPurchasedForTest(string productId, bool purchased = true)
	{
		if (purchased)
		{
			sPurchased.Add(productId);
		}
		else
		{
			sPurchased.Remove(productId);
		}
	}

	private static bool IsPurchased(string productId)
	{
		return sPurchased.Contains(productId);
	}

	/// <summary>アップグレードを買う（買われていなければ何も起きない）</summary>
	public void BuyUpgrade()
	{
		if (!IsPurchased(UpgradeProductId))
		{
			Debug.Log("[Billing] " + UpgradeProductId + ": not purchased (billing stand-in)");
			return;
		}
		Debug.Log("[Billing] " + UpgradeProductId + ": purchased");
		EngineLoop.Post(() => SendToAll("UpgradeGUI", "Upgrade", "OpenDoneUpgradeWindow"));
	}

	/// <summary>購入の復元：買われているものを渡し、復元の終わりを知らせる</summary>
	public void StartRestore()
	{
		bool upgrade = IsPurchased(UpgradeProductId);
		Debug.Log("[Billing] restore: " + (upgrade ? UpgradeProductId : "nothing to restore"));
		EngineLoop.Post(() =>
		{
			if (upgrade)
			{
				SendToAll("UpgradeGUI", "Upgrade");
			}
			SendToAll("RestorePurchasesWindow", "Complete");
		});
	}

	// その型名のコンポーネントを持つオブジェクトにメソッドを順に送る
	private static void SendToAll(string typeName, params string[] methods)
	{
		foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
		{
			if (behaviour == null || behaviour.GetType().Name != typeName)
			{
				continue;
			}
			foreach (string method in methods)
			{
				behaviour.SendMessage(method);
			}
		}
	}
}
