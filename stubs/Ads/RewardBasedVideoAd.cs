// Stand-in for the Google Mobile Ads plug-in's RewardBasedVideoAd (namespace GoogleMobileAds.Api): the
// rewarded video ad. Nothing is fetched or played here: LoadAd has an ad ready on the next frame (IsLoaded),
// and Show plays nothing and reports on the next frame that it was watched to the end, through OnAdRewarded
// then OnAdClosed. It pays nothing: the game's listeners do. A new LoadAd is needed after each Show.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		private static readonly RewardBasedVideoAd sInstance = new RewardBasedVideoAd();

		private bool mLoaded;

		static RewardBasedVideoAd()
		{
			// The engine's Reset starts a new world: listeners of the old one and the loaded ad go.
			EngineLoop.Resetting += () =>
			{
				sInstance.OnAdFailedToLoad = null;
				sInstance.OnAdRewarded = null;
				sInstance.OnAdClosed = null;
				sInstance.mLoaded = false;
			};
		}

		public static RewardBasedVideoAd Instance
		{
			get { return sInstance; }
		}

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		public bool IsLoaded()
		{
			return mLoaded;
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Debug.Log("[Ads] rewarded video " + adUnitId + ": loads (stand-in)");
			EngineLoop.Post(() => mLoaded = true);
		}

		public void Show()
		{
			if (!mLoaded)
			{
				return;
			}
			mLoaded = false;
			Debug.Log("[Ads] rewarded video: plays nothing, watched to the end (stand-in)");
			EngineLoop.Post(() =>
			{
				if (OnAdRewarded != null)
				{
					OnAdRewarded(this, new Reward());
				}
				if (OnAdClosed != null)
				{
					OnAdClosed(this, EventArgs.Empty);
				}
			});
		}
	}
}
