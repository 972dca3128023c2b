/*
 * Runs the main menu screen. It keeps the coin, level, name and purchase-icon displays current,
 * and turns the tournament and event buttons into multi-step network sequences against
 * NCMBEventManager. A tournament button only sets a flag and requests the server time. Update then
 * polls the manager each frame and moves through a time check, a ranking fetch and, when needed,
 * two NPC data uploads before opening the tournament window. The event button runs similar checks
 * in a coroutine. m_ButtonFilter is shown when a tournament sequence starts and is hidden on each
 * exit path Update takes.
 */
using UnityEngine;
using System.Collections;

public class MainMenuGUI : MonoBehaviour {
	[SerializeField]
	private AutoTextSetter m_PlayerRank;
	[SerializeField]
	private UnityEngine.UI.Text m_PlayerLvText;
	[SerializeField]
	private UnityEngine.UI.Text m_CoinText;
	[SerializeField]
	private ProfileGUI m_ProfileGUI;
	[SerializeField]
	private TournamentGUI m_TournamentGUI;
	[SerializeField]
	private EventGUI m_EventGUI;
	[SerializeField]
	private OptionGUI m_OptionGUI;
	[SerializeField]
	private int mOldLv;
	[SerializeField]
	private int m_PlayerLv;
	[SerializeField]
	private UnityEngine.UI.Text mPlayerName;
	[SerializeField]
	private GameObject mUpgradeIcon;
	[SerializeField]
	private GameObject mUpgradeIcon2;
	/// <summary>
	/// The first pair waits for the time request and the second pair for the ranking fetch, for the
	/// main and Under tournament buttons respectively.
	/// </summary>
	private bool mGetNiftyTimeFlag;
	private bool mGetNiftyTimeFlagUnder;
	private bool mGetNiftyTimeFlagEvent;
	private bool mIsNpcUpdate;
	private bool mGetTournamentRankingDataFlag;
	private bool mGetTournamentRankingDataUnderFlag;
	/// <summary>
	/// Counts NPC uploads already sent. Both tournament buttons reset it to 0, so a sequence sends
	/// upload 0 and then upload 1.
	/// </summary>
	private int mSendNpcDataLoopNum;
	private bool mSendNpcDataflag;
	/// <summary>
	/// Records which tournament button started the sequence (0 main, 1 Under). The uploads
	/// overwrite TournamentIndex, so this value chooses the window at the end.
	/// </summary>
	private int mTapIndex;

	[SerializeField, Header("ボタン用Filter")]
	private GameObject m_ButtonFilter;

	[SerializeField, Header("水槽切り替えボタン")]
	private tk2dSprite m_WaterTank;

	[SerializeField, Header("コイン購入ウィンドウを開く+ボタン")]
	private tk2dSprite m_PurchaseIcon;

	// Use this for initialization
	 private void Start () 
	{
		// Zeroing this first makes CheckPlayerRank see a change for any nonzero starting level.
		mOldLv = 0;
		CheckPlayerRank();
		mPlayerName.text = GameManager.Instance.PlayerName;
		// A later mismatch between OldDay and EventCourseDay is how the tournament and event paths
		// detect a day rollover.
		GameManager.Instance.OldDay = NCMBEventManager.Instance.EventCourseDay;

		// 自分の水槽の時はもう一つの水槽対決ボタンをオフにする
		m_WaterTank.gameObject.SetActive( !GameManager.Instance.PlayerData.IsMyWaterTank );
	}
	private void OnEnable()
	{
		GameManager.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
		CheckPlayerRank();
		GameManager.Instance.OpenRectangleFlag = false;

		GameManager.Instance.setAllDirectionGUIDisp(false);

		m_ButtonFilter.SetActive(false);
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// 購入状態に合わせてOn/Off切り替え
		if( m_PurchaseIcon != null )
		{
			// SetActive is called only when the icon's state differs from what PurchaseEndFlag
			// requires. The icon shows while that flag is false.
			if( !GameManager.Instance.PurchaseEndFlag && !m_PurchaseIcon.gameObject.activeInHierarchy )
			{
				m_PurchaseIcon.gameObject.SetActive( true );
			}
			else if( GameManager.Instance.PurchaseEndFlag && m_PurchaseIcon.gameObject.activeInHierarchy )
			{
				m_PurchaseIcon.gameObject.SetActive( false );
			}
		}

		// Step one starts once the time request has finished. It rejects state 4 or a day past
		// EventLastDay+1: with last day 7, day 8 passes and day 9 fails. Otherwise it fetches
		// ranking data for EventCourseDay + TournamentIndex, so the main button on day 3 fetches
		// 3.
		if (mGetNiftyTimeFlag == true && NCMBEventManager.Instance.IsAsyncConnecting() == false)
		{
			mGetNiftyTimeFlag = false;
			if(NCMBEventManager.Instance.GetState() == 4 ||
				NCMBEventManager.Instance.EventCourseDay > NCMBEventManager.Instance.EventLastDay+1)
			{
				NCMBEventManager.Instance.OpenErrorWindow(23);
				m_ButtonFilter.SetActive(false);
				return;
			}
			if(!NCMBEventManager.Instance.ErrorCheck())
			{
				m_ButtonFilter.SetActive(false);
				return;
			}
			mGetTournamentRankingDataFlag = true;
			int index =  NCMBEventManager.Instance.EventCourseDay + GameManager.Instance.TournamentIndex;
			NCMBEventManager.Instance.GetTournamentRankingData(index);
		}
		else if (mGetNiftyTimeFlagUnder == true && NCMBEventManager.Instance.IsAsyncConnecting() == false)
		{
			mGetNiftyTimeFlagUnder = false;
			if(NCMBEventManager.Instance.GetState() == 4 ||
				NCMBEventManager.Instance.EventCourseDay > NCMBEventManager.Instance.EventLastDay+1)
			{
				NCMBEventManager.Instance.OpenErrorWindow(23);
				m_ButtonFilter.SetActive(false);
				return;
			}
			if(!NCMBEventManager.Instance.ErrorCheck())
			{
				m_ButtonFilter.SetActive(false);
				return;
			}
			mGetTournamentRankingDataUnderFlag = true;
			int index =  NCMBEventManager.Instance.EventCourseDay + GameManager.Instance.TournamentIndex;
			NCMBEventManager.Instance.GetTournamentRankingData(index);
		}

		// Step two waits until no synchronous request is pending. The window opens directly only
		// if the day is unchanged, rank is at least 10 and no NPC update is flagged. Otherwise the
		// first NPC upload is sent with TournamentIndex 0.
		if (mGetTournamentRankingDataFlag == true && NCMBEventManager.Instance.GetSyncConnectingCount() == 0)
		{
			mGetTournamentRankingDataFlag = false;
			if(NCMBEventManager.Instance.IsPreparedNetwork() == false)
			{
				NCMBEventManager.Instance.ErrorCheck();
				m_ButtonFilter.SetActive(false);
				return;
			}
			if(GameManager.Instance.OldDay == NCMBEventManager.Instance.EventCourseDay &&
			   GameManager.Instance.TournamentRank >= 10 &&
			   GameManager.Instance.IsCheckNPCUpdataFlag == false)
			{
				m_TournamentGUI.openTournamentGUI();
				m_ButtonFilter.SetActive(false);
			}
			else
			{
				bool result = NCMBEventManager.Instance.ErrorCheck();
				if(!result)
				{
					m_ButtonFilter.SetActive(false);
					return;
				}
				// The upload is skipped only when debug mode and the NPC registration debug option
				// are both on.
				if(!(DebugManager.Instance.DebugParams.IsDebugMode &&
					DebugManager.Instance.DebugParams.IsTournamentNPCRegister))
				{
					// mIsNpcUpdate limits each sequence to one start of the upload chain.
					if(mIsNpcUpdate == false)
					{
						mIsNpcUpdate = true;
						GameManager.Instance.TournamentIndex = 0;
						NCMBEventManager.Instance.UpdateNPCEventData(mSendNpcDataLoopNum);
						mSendNpcDataLoopNum++;
						mSendNpcDataflag = true;
					}
				}
			}
		}
		else if (mGetTournamentRankingDataUnderFlag == true && NCMBEventManager.Instance.GetSyncConnectingCount() == 0)
		{
			mGetTournamentRankingDataUnderFlag = false;
			if(NCMBEventManager.Instance.IsPreparedNetwork() == false)
			{
				NCMBEventManager.Instance.ErrorCheck();
				m_ButtonFilter.SetActive(false);
				return;
			}
			if(GameManager.Instance.OldDay == NCMBEventManager.Instance.EventCourseDay &&
			   GameManager.Instance.TournamentRank >= 10 &&
			   GameManager.Instance.IsCheckNPCUpdataFlag == false)
			{
				m_TournamentGUI.openTournamentUnderGUI();
				m_ButtonFilter.SetActive(false);
			}
			else
			{
				bool result = NCMBEventManager.Instance.ErrorCheck();
				if(!result)
				{
					m_ButtonFilter.SetActive(false);
					return;
				}
				if(!(DebugManager.Instance.DebugParams.IsDebugMode &&
					DebugManager.Instance.DebugParams.IsTournamentNPCRegister))
				{
					if(mIsNpcUpdate == false)
					{
						mIsNpcUpdate = true;
						GameManager.Instance.TournamentIndex = 0;
						NCMBEventManager.Instance.UpdateNPCEventData(mSendNpcDataLoopNum);
						mSendNpcDataLoopNum++;
						mSendNpcDataflag = true;
					}
				}
			}
		}
		else if(mSendNpcDataflag == true && mIsNpcUpdate == true && NCMBEventManager.Instance.GetSyncConnectingCount() == 0)
		{
			// After upload 0 completes, the counter is 1, so upload 1 is sent with TournamentIndex
			// 1. The pass after it completes takes the else branch.
			if(mSendNpcDataLoopNum == 1)
			{
				GameManager.Instance.TournamentIndex = mSendNpcDataLoopNum;
				NCMBEventManager.Instance.UpdateNPCEventData(mSendNpcDataLoopNum);
				mSendNpcDataLoopNum++;
			}
			else
			{
				// If the day changed during the sequence, an error window and an icon refresh
				// replace the tournament window.
				if(GameManager.Instance.OldDay != NCMBEventManager.Instance.EventCourseDay)
				{
					NCMBEventManager.Instance.OpenErrorWindow(1);
					GameGUIManager.Instance.ChangeTournamentIcon();
					m_ButtonFilter.SetActive(false);
				}
				else
				{
					GameManager.Instance.TournamentIndex = mTapIndex;
					if(mTapIndex == 0)
					{
						m_TournamentGUI.openTournamentGUI();
						m_ButtonFilter.SetActive(false);
					}
					else
					{
						m_TournamentGUI.openTournamentUnderGUI();
						m_ButtonFilter.SetActive(false);
					}
				}
				// In both cases OldDay is synced and the NPC flag cleared. A later tap on the same
				// day with rank 10 or more can then open the window directly.
				mSendNpcDataflag = false;
				GameManager.Instance.IsCheckNPCUpdataFlag = false;
				GameManager.Instance.OldDay = NCMBEventManager.Instance.EventCourseDay;
			}
		}
		// Refreshed every frame, so coin changes made elsewhere appear without an explicit call.
		m_CoinText.text = GameManager.Instance.PlayerMoney.ToString();
	}
	
	private void CheckPlayerRank()
	{
		// The level text is updated on each call. mOldLv takes the new level only if one of the
		// first six PlayerRankStatus entries has ReleaseLv at or above it. For example, level 12
		// against 5, 10, 15 matches the third entry. At least six entries must exist.
		m_PlayerLv = GameManager.Instance.PlayerLV;
		m_PlayerLvText.text = m_PlayerLv.ToString();
		
		if(mOldLv != m_PlayerLv)
		{
			for(int i = 0; i < 6; i++)
			{
				if(m_PlayerLv <= GameManager.Instance.PlayerRankStatus[i].ReleaseLv)
				{
					mOldLv = m_PlayerLv;
					break;
				}
			}
		}

		mPlayerName.text = GameManager.Instance.PlayerName;
	}
	
	private void openProfileGUI()
	{
		SoundManager.Instance.PlaySE("seButton");
		m_ProfileGUI.openProfileGUI();
		gameObject.SetActive(false);
	}
	private void openTournamentGUI()
	{
		SoundManager.Instance.PlaySE("seButton");
		// Set before the time request because Update adds TournamentIndex to the event day when it
		// fetches rankings.
		GameManager.Instance.TournamentIndex = 0;
		mTapIndex = 0;
		mSendNpcDataLoopNum = 0;
		mIsNpcUpdate = false;
		mGetNiftyTimeFlag = true;
		NCMBEventManager.Instance.GetNiftyTime();
		m_ButtonFilter.SetActive(true);
	}
	private void openTournamentUnderGUI()
	{
		SoundManager.Instance.PlaySE("seButton");
		GameManager.Instance.TournamentIndex = 1;
		mTapIndex = 1;
		mSendNpcDataLoopNum = 0;
		mIsNpcUpdate = false;
		mGetNiftyTimeFlagUnder = true;
		NCMBEventManager.Instance.GetNiftyTime();
		m_ButtonFilter.SetActive(true);
	}
	private void openEventGUI()
	{
		SoundManager.Instance.PlaySE("seButton");
		// Any pending error-flagged event data is resent before the coroutine starts waiting on
		// the connection.
		NCMBEventManager.Instance.CheckConnectNifty();
		NCMBEventManager.Instance.GetNiftyTime();
		
		if(NCMBEventManager.Instance.IsSendErrorEventDataFlag == true)
		{
			NCMBEventManager.Instance.IsSendErrorEventDataFlag = false;
			NCMBEventManager.Instance.SendEventData();
		}
		StartCoroutine("CheckConnectNifty_Event");
		
	}
	
	/**
	 * イベントモードボタンを押したときにニフティ通信完了を待って、処理をする 
	 */
	private IEnumerator CheckConnectNifty_Event()
	{
		// Waits first for synchronous and then for asynchronous requests, so the checks below read
		// settled state.
		while(NCMBEventManager.Instance.IsSyncConnecting() == true)
		{
			yield return null;
		}
		while(NCMBEventManager.Instance.IsAsyncConnecting() == true)
		{
			yield return null;
		}
		if(NCMBEventManager.Instance.GetState() == 4 ||
			NCMBEventManager.Instance.EventCourseDay > NCMBEventManager.Instance.EventLastDay+1)
		{
			NCMBEventManager.Instance.OpenErrorWindow(23);
			yield break;
		}
		if(!NCMBEventManager.Instance.ErrorCheck())
		{
			yield break;
		}
		if(NCMBEventManager.Instance.IsPreparedNetwork() == false)
		{
			// Error numbers 2 and 1 open different windows. Any other value ends the coroutine
			// without a window.
			if(NCMBEventManager.Instance.IsNetworkErrorNum == 2) //Nifty
			{
				NCMBEventManager.Instance.OpenErrorWindow(0);
			}
			else if(NCMBEventManager.Instance.IsNetworkErrorNum == 1)
			{
				NCMBEventManager.Instance.OpenErrorWindow(18);
			}
			yield break;
		}

		//イベント中のみ通信したときエラー時のみ通信している場合に設定する。
		if(NCMBEventManager.Instance.IsGetNiftyTimeState == NCMBEventManager.GET_NIFTY_STATE.FAILURE_TIME
			|| NCMBEventManager.Instance.IsGetNiftyTimeState == NCMBEventManager.GET_NIFTY_STATE.NOT_CONNECTED_NETWORK)
		{
			NCMBEventManager.Instance.OpenErrorWindow(0);
			yield break;
		}

		// On a day change, OldDay is updated before the error window, so the next tap on the same
		// day opens the event window.
		if(GameManager.Instance.OldDay == NCMBEventManager.Instance.EventCourseDay)
		{
			m_EventGUI.openEventGUI();
		}
		else
		{
			GameManager.Instance.OldDay = NCMBEventManager.Instance.EventCourseDay;
			NCMBEventManager.Instance.OpenErrorWindow(1);
			GameGUIManager.Instance.ChangeTournamentIcon();
		}

		mGetNiftyTimeFlagEvent = true;

	}

	
	private void moveShopScene()
	{
		SoundManager.Instance.PlaySE("seButton");
		// Resets the stored scroll position of five shop lists to -1 before the Shop scene loads.
		for (int i = 0; i < 5; ++i) 
		{
			GameManager.Instance.SetShopScrollBarPosY (i, -1.0f);
		}
		if(AdmobRewardManager.Instance.IsAdRequest == true)
		{
			AdmobRewardManager.Instance.RequestAd();
		}
		GameManager.Instance.GameStatus = GameManager.GameStatusNum.Shop;
		GameManager.Instance.LoadNextScene("Shop");
	}
	private void openOptionGUI()
	{
		SoundManager.Instance.PlaySE("seButton");
		gameObject.SetActive(false);
		m_OptionGUI.gameObject.SetActive(true);
		GameManager.Instance.GameStatus = GameManager.GameStatusNum.Option;
	}

	public GameObject ButtonFilter
	{
		get
		{
			return m_ButtonFilter;
		}
	}

}
