/*
 * Static helpers that report network reachability and the communication manager's busy and error
 * state, without needing a manager to exist.
 */
using System;
using UnityEngine;

/// <summary>
/// 通信状態の問い合わせ。通信の管理(NCMBEventManager)がいればその状態を返す。
/// </summary>
public static class NCMBCommon
{
	/// <summary>端末がネットワークにつながっているか。</summary>
	public static bool IsReachableNetwork()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>受信(通信)中か。</summary>
	public static bool IsReceiving()
	{
		// With no live manager nothing can be in progress, so false is returned without touching
		// Instance.
		if (!Singleton<NCMBEventManager>.IsAlive)
		{
			return false;
		}
		return Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() > 0;
	}

	/// <summary>通信エラーが記録されているか。</summary>
	public static bool IsError()
	{
		if (!Singleton<NCMBEventManager>.IsAlive)
		{
			return false;
		}
		return Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum != (int)NCMBEventManager.NetworkErrorNum.Success;
	}

	/// <summary>記録されたエラーを今の接続状態で判定し直す(つながっていれば消える)。</summary>
	public static void ResetErrorInfo()
	{
		if (Singleton<NCMBEventManager>.IsAlive)
		{
			// Called only for its side effect, and the returned value is discarded.
			Singleton<NCMBEventManager>.Instance.IsPreparedNetwork();
		}
	}
}
