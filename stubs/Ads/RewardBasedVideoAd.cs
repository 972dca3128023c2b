// Stand-in for the Google Mobile Ads plug-in's RewardBasedVideoAd (namespace GoogleMobileAds.Api): the
// rewarded video ad. Nothing loads here: each LoadAd fails, through OnAdFailedToLoad on the next frame,
// so the game's own no-ad path runs; nothing is shown, so no reward or close event comes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		private static readonly RewardBasedVideoAd sInstance = new RewardBasedVideoAd();

		static RewardBasedVideoAd()
		{
			// The engine's Reset starts a new world: listeners of the old one go.
			EngineLoop.Resetting += () =>
			{
				sInstance.OnAdFailedToLoad = null;
				sInstance.OnAdRewarded = null;
				sInstance.OnAdClosed = null;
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
			return false;
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Debug.Log("[Ads] rewarded video " + adUnitId + ": no ad to load (stand-in)");
			EngineLoop.Post(() =>
			{
				if (OnAdFailedToLoad != null)
				{
					OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill (ads stand-in)" });
				}
			});
		}

		public void Show()
		{
			Debug.Log("[Ads] rewarded video: nothing to show (stand-in)");
		}
	}
}
