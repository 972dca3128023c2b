// Stand-in for the game's AdMob interstitial plug-in manager: no interstitial ever loads or shows here.
// show_Action's close callback is sent on the next frame, as an ad that closes at once.
using UnityEngine;

public class AdMobInterstitialManager
{
	private static readonly AdMobInterstitialManager sInstance = new AdMobInterstitialManager();

	public static AdMobInterstitialManager Instance
	{
		get { return sInstance; }
	}

	/// <summary>読み込み済みの広告があるか（常に無い）</summary>
	public bool IsLoaded
	{
		get { return false; }
	}

	/// <summary>直前の show で広告が出たか（常に出ない）</summary>
	public bool ShowInterstitial
	{
		get { return false; }
	}

	public void requestInterstitial()
	{
		Debug.Log("[Ads] interstitial request: no ad (stand-in)");
	}

	public void SetNextRequest()
	{
		Debug.Log("[Ads] interstitial next request: no ad (stand-in)");
	}

	public void show(bool force)
	{
		Debug.Log("[Ads] interstitial show: nothing to show (stand-in)");
	}

	/// <summary>広告を出し、閉じたら target に methodName を送る（何も出ないので次のフレームで送る）</summary>
	public void show_Action(GameObject target, string methodName, bool force)
	{
		Debug.Log("[Ads] interstitial show: nothing to show (stand-in), closes at once");
		EngineLoop.Post(() =>
		{
			if (target != null && !string.IsNullOrEmpty(methodName))
			{
				target.SendMessage(methodName);
			}
		});
	}
}
