/*
 * Drives the upgrade purchase dialog: a translucent filter behind an upgrade window, a
 * purchase-done window, and an icon shown only while the upgrade is unbought. Opening the dialog
 * shows the filter and the upgrade window, and one variant also sets GameManager's
 * IsUpgradeWindowFlag, which the No and OK handlers clear. The Yes handler starts a network check
 * and a coroutine that waits for it, then either shows an offline error or hands off to
 * PurchaseManager. Upgrade applies the purchase to player data (coins, every course, every tackle)
 * and saves, and OpenDoneUpgradeWindow swaps to the done window and hides the icon.
 */
using UnityEngine;
using System.Collections;


public class UpgradeGUI : Singleton<UpgradeGUI> {
    /// <summary>
    /// Overlay behind the windows; UpdateFade writes its alpha into the material of its Renderer,
    /// so the object needs a Renderer component.
    /// </summary>
    [SerializeField]
    GameObject mFilter = null;

    [SerializeField]
    GameObject mUpgrade = null;

    [SerializeField]
    GameObject mDoneWindow = null;

    /// <summary>
    /// Entry icon for the upgrade, visible only while PlayerData.BuyUpgrade is false.
    /// </summary>
    [SerializeField]
    GameObject mUpgradeIcon = null;

    // Use this for initialization
    void Start () {
        // Hides the upgrade icon once the upgrade is owned; OpenDoneUpgradeWindow repeats this
        // check after a purchase.
        if (Singleton<GameManager>.Instance.PlayerData.BuyUpgrade)
        {
            mUpgradeIcon.SetActive(false);
        }
        else
        {
            mUpgradeIcon.SetActive(true);
        }
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    /*-------------------------------------------------------
    * 概要	:フィルターを開く
    * 引数	:なし
    * 戻り値	:なし
    *------------------------------------------------------*/
    public void OpenFilter()
    {
        // With from and to equal and a zero time, the tween sets the filter straight to
        // Bass3Define.FilterAlphaRate through UpdateFade instead of fading, and ignoretimescale
        // lets it run regardless of the game's time scale.
        Hashtable hashtable = new Hashtable();
        hashtable.Add("from", Bass3Define.FilterAlphaRate);
        hashtable.Add("to", Bass3Define.FilterAlphaRate);
        hashtable.Add("time", 0.0f);
        hashtable.Add("ignoretimescale", true);
        hashtable.Add("oncompletetarget", gameObject);
        // Callbacks are named by string and sent to this gameObject, so renaming UpdateFade would
        // stop the alpha update.
        hashtable.Add("onupdate", "UpdateFade");
        hashtable.Add("oncomplete", "CompleteFadeOut");
        iTween.ValueTo(gameObject, hashtable);
        mFilter.SetActive(true);
    }

    /*-------------------------------------------------------
     * 概要	:フィルターを閉じる
     *引数	:なし
     *戻り値	:なし
     *------------------------------------------------------*/
    public void CloseFilter()
    {
        mFilter.SetActive(false);

    }

    /*-------------------------------------------------------
     * 概要	:アップグレードウィンドウを開く
     *引数	:なし
     *戻り値	:なし
     *------------------------------------------------------*/
    public void OpenUpgradeWindow()
    {
        // Also sets the shared IsUpgradeWindowFlag, which TouchNoButton and TouchOkButton reset to
        // false; OpenUpgradeWindow_NoFlag opens the window the same way without touching it.
        OpenFilter();
        mUpgrade.SetActive(true);
        mDoneWindow.SetActive(false);
        Singleton<GameManager>.Instance.IsUpgradeWindowFlag = true;
    }

    public void OpenUpgradeWindow_NoFlag()
    {
        OpenFilter();
        mUpgrade.SetActive(true);
        mDoneWindow.SetActive(false);
    }

    /*-------------------------------------------------------
     * 概要	:数値から不透明度を変える
     *引数	:alpha
     *戻り値	:なし
     *------------------------------------------------------*/
    void UpdateFade(float alpha)
    {
        // Reads, edits and writes back the colour because Color is a struct; assigning
        // material.color.a directly would not compile.
        var color = mFilter.GetComponent<Renderer>().material.color;
        color.a = alpha;
        mFilter.GetComponent<Renderer>().material.color = color;
    }

    /*-------------------------------------------------------
    * 概要	:アップグレードボタンを押したとき
    * 引数	:なし
    * 戻り値	:なし
    *------------------------------------------------------*/
    void TouchUpgradeButton()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        OpenFilter();
        mUpgrade.SetActive(true);
        mDoneWindow.SetActive(false);

        // Logs a window-open analytics event with value 0 each time the button opens the window.
        GoogleAnalyticsV3.instance.LogEvent("WindowOpen",
                                              "Upgrade",
                                              "Label",
                                              0);
    }

    /*-------------------------------------------------------
    * 概要	:Yesボタンを押したとき
    * 引数	:なし
    * 戻り値	:なし
    *------------------------------------------------------*/
    void TouchYesButton()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        // The connection check is started before the coroutine, which then polls IsSyncConnecting
        // each frame until that check has finished.
        Singleton<NCMBEventManager>.Instance.CheckConnectNifty();
        StartCoroutine("CheckConnectNifty_BuyUpgrade");
    }

    /// <summary>
    /// Waits for the connection check, then either shows an error and stops, or buys. An error
    /// window appears only for ConnectError or ReachableNetwork; any other error code ends the
    /// coroutine with no message. When BuyUpgrade is already true the network state is not checked
    /// and the purchase call is made.
    /// </summary>
    private IEnumerator CheckConnectNifty_BuyUpgrade()
    {
        while (Singleton<NCMBEventManager>.Instance.IsSyncConnecting())
        {
            yield return null;
        }

        //だめだったらメッセージを出す
        if (!Singleton<GameManager>.Instance.PlayerData.BuyUpgrade
            && !Singleton<NCMBEventManager>.Instance.IsPreparedNetwork())
        {
            if (Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == (int)NCMBEventManager.NetworkErrorNum.ConnectError)
            {
                Singleton<NCMBEventManager>.Instance.OpenErrorWindow((int)NCMBEventManager.ERROR_TYPE.OFFLINE_UPGREAD);
            }
            else if (Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == (int)NCMBEventManager.NetworkErrorNum.ReachableNetwork)
            {
                Singleton<NCMBEventManager>.Instance.OpenErrorWindow((int)NCMBEventManager.ERROR_TYPE.OFFLINE_UPGREAD_NO_NETWORK);
            }
            yield break;
        }

        PurchaseManager.Instance.BuyUpgrade();
    }

    /*-------------------------------------------------------
    * 概要	:Noボタンを押したとき
    * 引数	:なし
    * 戻り値	:なし
    *------------------------------------------------------*/
    void TouchNoButton()
    {
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
        mUpgrade.SetActive(false);
        CloseFilter();
        Singleton<GameManager>.Instance.IsUpgradeWindowFlag = false;
    }

    /*-------------------------------------------------------
    * 概要	:OKボタンを押したとき
    * 引数	:なし
    * 戻り値	:なし
    *------------------------------------------------------*/
    void TouchOkButton()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        mDoneWindow.SetActive(false);
        CloseFilter();
        Singleton<GameManager>.Instance.IsUpgradeWindowFlag = false;

        if (Singleton<GameManager>.Instance.getCurrentMenuMainTitleScene())
        {

        }
    }

    /*-------------------------------------------------------
    * 概要	:アップグレード
    * 引数	:なし
    * 戻り値	:なし
    *------------------------------------------------------*/
    public void Upgrade()
    {
        // Grants Bass3Define.UpgradeCoin coins and marks the purchase before unlocking content.
        Singleton<GameManager>.Instance.AddPlayerMoney(Bass3Define.UpgradeCoin);
        Singleton<GameManager>.Instance.PlayerData.BuyUpgrade = true;

        // Unlocks every course ID from 0 up to Num - 1; Num must stay the last enum entry for
        // this loop to cover them all.
        for (int i = 0; i < (int)GameManager.CourseType.Num; i++)
        {
            Singleton<GameManager>.Instance.AddCourseReleaseFlag((GameManager.CourseType)i);
        }

		// Marks each tackle ID from 0 to MaxID - 1 as purchased.
		for (int i = 0; i < (int)TackleManager.TackleType.MaxID; i++)
        {
			Singleton<GameManager>.Instance.PlayerData.setTacklePurchased((TackleManager.TackleType)i);
        }
		// Saves before the checks below so that the early returns, taken when GameGUIManager is
		// gone or the stage-rotation GUI is inactive, never skip storing the upgrade.
		Singleton<GameManager>.Instance.Save();
		if (Singleton<GameGUIManager>.IsAlive == false) {
			return;
		}
		if (!Singleton<GameGUIManager>.Instance.StageRotationGUI.activeInHierarchy) {
			return;
		}
		// Refreshes the visible course list so the newly unlocked courses appear without reopening
		// the screen.
		Singleton<GameGUIManager>.Instance.StageRotationGUI.GetComponent<StageSelectGUIManager> ().Re_CourseInfoSetUP();
    }

    /*-------------------------------------------------------
    * 概要	:アップグレードが完了したウィンドウを開く
    * 引数	:なし
    * 戻り値	:なし
    *------------------------------------------------------*/
    public void OpenDoneUpgradeWindow()
    {
        mUpgrade.SetActive(false);
        mDoneWindow.SetActive(true);

        // Logs the completed purchase as an analytics event.
        GoogleAnalyticsV3.instance.LogEvent("Purchase",
                                              "Upgrade",
                                              "Label",
                                              0);

        if (Singleton<GameManager>.Instance.PlayerData.BuyUpgrade)
        {
            mUpgradeIcon.SetActive(false);
        }
        else
        {
            mUpgradeIcon.SetActive(true);
        }

    }
}
