/*
 * Keeps one persistent rewarded-video ad loaded, shows it on request tagged with a RewardState,
 * and on close tells GameManager whether the reward was earned. Init subscribes to the ad's
 * load-failure, reward and close events and starts the first load. Each close resets the state and
 * loads the next ad. Callers check IsLode before Show and can poll IsAdRequest to learn that a
 * load failed and call RequestAd again.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class AdmobRewardManager : MonoBehaviour
{
    [SerializeField]
    [Header("AndroidのID")]
    private string m_AdUnitId_Android;
    [Header("iosのID")]
    [SerializeField]
    private string m_AdUnitId_ios;
    [Header("ipadのID")]
    [SerializeField]
    private string m_AdUnitId_ipad;

    private RewardBasedVideoAd mRewardBasedVideo;
    private string mAdUnitId;

    /// <summary>
    /// Set by the reward event while the ad plays, then copied into isRewardFlg and cleared when
    /// the ad closes, so a close without a reward reports failure.
    /// </summary>
    private bool isReward = false;
    private bool isRewardFlg = false;
    /// <summary>
    /// True after a load failure until the next RequestAd, telling callers to retry.
    /// </summary>
    private bool isAdRequest = false;
    public bool GetisReward { get { return isRewardFlg; } }
    public bool IsLode { get { return mRewardBasedVideo.IsLoaded(); } }
    public bool IsAdRequest { get { return isAdRequest; } }

    //リワードの状態
    public enum RewardState
    {
        None,
        HookOff,
        TimeUp,
        CoinPresents,
        ItemPresents,
        StageRelease,
    }

    private RewardState mRewardStatus;
    public RewardState RewardStatus { get { return mRewardStatus; } }

    /// <summary> シングルトン </summary>
    private static AdmobRewardManager mInstance = null;

    public static AdmobRewardManager Instance { get { return mInstance; } }

    private void Awake()
    {
        // A second instance destroys itself before Init, so the event handlers are subscribed only
        // once.
        if (mInstance == null)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        Init();
    }
	
	private void Update () {
  
	}

    private void Init()
    {
        mAdUnitId = m_AdUnitId_Android;
        // When the debug flag is set, a fixed unit ID replaces the Android one.
        if (Singleton<DebugManager>.Instance.DebugParams.IsAdMobIDFlag)
        {
            mAdUnitId = "ca-app-pub-3940256099942544/5224354917";
        }
        mRewardBasedVideo = RewardBasedVideoAd.Instance;
        mRewardBasedVideo.OnAdFailedToLoad += (object handler, AdFailedToLoadEventArgs EventArgs) =>
        {
            Debug.Log("ロード失敗:" + mAdUnitId + EventArgs.Message);
            OnAdFailedToLoad();
        };

        mRewardBasedVideo.OnAdRewarded += (object handler, Reward EventArgs) =>
        {
            OnAdRewarded();
        };
        mRewardBasedVideo.OnAdClosed += (object handler, System.EventArgs EventArgs) =>
        {
            OnAdClosed();
        };
        RequestAd();
    }

    //広告のリクエスト
    public void RequestAd()
    {
        AdRequest request = new AdRequest.Builder().Build();
        this.mRewardBasedVideo.LoadAd(request, mAdUnitId);
        isAdRequest = false;
    }
    //広告の表示
    public void Show(RewardState status)
    {
        // If no ad is loaded the call does nothing and the status is not stored.
        if (mRewardBasedVideo.IsLoaded())
        {
            mRewardStatus = status;
            mRewardBasedVideo.Show();
        }
    }

    public void OnAdFailedToLoad()
    {
        isAdRequest = true;
    }

    public void OnAdRewarded()
    {
        isReward = true;
        Debug.Log("リワード成功");
    }

    public void OnAdClosed()
    {
        isRewardFlg = isReward;
        if(isReward == false)
        {
            Singleton<GameManager>.Instance.RewardFailure(mRewardStatus);
        }
        else
        {
            Singleton<GameManager>.Instance.RewardSucces(mRewardStatus);
        }
        // Reset after reporting so the next show starts clean, then preload the following ad.
        mRewardStatus = RewardState.None;
        isReward = false;
        RequestAd();
        Debug.Log("リワード終了");
    }
}
