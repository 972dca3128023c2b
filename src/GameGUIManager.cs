/*
 * Runs the main-menu scene. When the scene starts it picks the menu music, the panel to open and
 * the stage, all through the GameManager, NCMBEventManager and SoundManager singletons. It then
 * moves the player between mode selection, rankings and tournaments and loads the game scene.
 * GameManager.GameStatus is the shared state: Start reads it to decide which panel opens, and the
 * touch handlers write it back as the player moves between panels. Entering a mode first starts a
 * connection check, and a coroutine waits until no synchronous connection is pending before
 * swapping panels. Update retries a failed server-time fetch and sends updated event data once the
 * time arrives. When the menu is idle, Update opens coin-present, tournament and event windows
 * gated by per-day flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameGUIManager : Singleton<GameGUIManager>
{
	/// <summary>
	/// Set true whenever ReturnMainMenuSendEventData asks NCMBEventManager to send event data.
	/// </summary>
	private bool mSendEventFlag = false;
	
	/// <summary>
	/// True while the fish-kind list was opened from the free-fishing condition panel;
	/// CloseSelectFishKindGUI reads it to return there instead of to the leaderboard index, then
	/// clears it.
	/// </summary>
	private bool mFreeFhisingToSelectFishRanking	= false;
	/// <summary>
	/// Set when the mission ranking is opened from mission select, which also hides the mission and
	/// 3D rotation panels; exposed through MissionToSelectMissionRanking.
	/// </summary>
	private bool mMissionToSelectMissionRanking 	= false;
	/// <summary>
	/// Same role for the match-play ranking opened from the VS panel; set through the
	/// MatchToSelectMatchRanking property.
	/// </summary>
	private bool mMatchToSelectMatchRanking 		= false;

	// インタースティシャルを表示するカウンター.
	private int mInterstitialCounter = 0;
	
	/// <summary>
	/// Root of the main menu. Most flows hide it when a sub-panel opens and reactivate it on
	/// return, and its MainMenuGUI ButtonFilter blocks input while a connection check is pending.
	/// </summary>
	[SerializeField]
	GameObject mMainMenuGUI;
	
	/// <summary>
	/// Free-fishing stage selection; CloseCoinShortageGUI checks whether it is active to decide
	/// which point-release panel to reopen.
	/// </summary>
	[SerializeField]
	GameObject mStageSelectGUI;
	
	// ミッションステージ選択GUI
	[SerializeField]
	GameObject m_MissionStageSelectGUI;
	
	/// <summary>
	/// Activated by Start when the scene is entered with status Mission.
	/// </summary>
	[SerializeField]
	MissionGUI m_MissionGUI;
	
	/// <summary>
	/// Activated by Start when the scene is entered with status VS.
	/// </summary>
	[SerializeField, Header("マッチプレイのGUI")]
	MultiPlayGUI	m_MultiPlayGUI;
	
	// ミッション条件GUI
	[SerializeField]
	GameObject m_ConditionSelectGUI;
	
	/// <summary>
	/// CheckFishingFishFlag indexes this array by the first fish-flag index and updates up to eight
	/// slots on each icon.
	/// </summary>
	[SerializeField]
	FishIcon[] mFishIcon;
	
	[SerializeField]
	GameObject[] m_RotationGUI;
	
	/// <summary>
	/// The ranking panels from here on are opened in PauseState by the Open*Ranking methods, which
	/// first clear GameManager.OpenRectangleFlag.
	/// </summary>
	[SerializeField]
	MissionRankingGUI		m_MissionRankingGUI;
	
	[SerializeField]
	MatchPlayRankingGUI		m_MatchPlayRankingGUI;
	
	// リーダーボードIndex
	[SerializeField]
	GameObject m_LeaderBoardIndexGUI;
	
	// リーダーボード背面color
	[SerializeField]
	GameObject	m_LeaderBoardBackRectangle;
	
	[SerializeField]
	LMBMonsterRankingGUI m_LMBMonsterRankingGUI;
	
	[SerializeField]
	SMBMonsterRankingGUI m_SMBMonsterRankingGUI;
	
	[SerializeField]
	ExpRankingGUI m_ExpRankingGUI;
	
	[SerializeField]
	TrophyRankingGUI	m_TrophyRankingGUI;

	[SerializeField]
	GameObject m_SelectFishKindGUI;
	
	// トーナメントのGUI
	[SerializeField]
	private TournamentGUI m_TournamentGUI;
	
	/// <summary>
	/// Opened by TouchPastTournament and closed by TouchPastTournamentReturn.
	/// </summary>
	[SerializeField]
	private TournamentPastIndexGUI		mTournamentPastIndexGUI;
	
	// トーナメントアイコン.
	[SerializeField]
	private tk2dSprite			mMenuTournamentIconA;
	/// <summary>
	/// Icon A shows the current tournament number and icon B the next one in rotation;
	/// ChangeTournamentIcon sets both by sprite name.
	/// </summary>
	[SerializeField]
	private tk2dSprite			mMenuTournamentIconB;
	
	[SerializeField]
	private GameObject			m_PurchaseWarningGUI;
	
	/// <summary>
	/// Closed by CloseCoinShortageGUI, which goes back to the point-release panel of whichever
	/// stage select is active.
	/// </summary>
	[SerializeField]
	private GameObject			m_CoinShortageGUI;

	/// <summary>
	/// Opened by DrawTournamentInformation on the first idle menu frame of a new event course day
	/// when a recent tournament entry matches.
	/// </summary>
	[SerializeField]
	private TournamentInformationWindowGUI	mTournamentInformationWindowGUI;

	/// <summary>
	/// Shown when one of the recent tournament days has a matching participation entry, hidden
	/// otherwise.
	/// </summary>
	[SerializeField]
	private tk2dSprite			mCoinIcon;

	/// <summary>
	/// Asked for a new random card when the event start day is first recorded during a BingoSheet
	/// event, or through CreateRandomBingoCard.
	/// </summary>
	[SerializeField]
	private EventBingoCardGUI	m_EventBingoCardGUI;

	// サーバー送信イベントの開始日数を読み込み完了したかどうか
	private bool				mIsLoadEventCourseDayFlag		= false;

	[SerializeField]
	private tk2dSprite			mEventIcon;

	/// <summary>
	/// Opened from DrawTournamentInformation right after the old event rank is requested.
	/// </summary>
	[SerializeField]
	private EventInformationGUI		m_EventInformationGUI;

	// お金譲渡GUI.
	[SerializeField]
	private GameObject				mCoinPresentGUI;

	// データ引き継ぎGUI.
	[SerializeField]
	private GameObject				mDataTakeoverBase;
	/// <summary>
	/// Activated together with mDataTakeoverBase in Start when a data takeover is pending.
	/// </summary>
	[SerializeField]
	private GameObject				mDataTakeoverSaveEnd;

	/// <summary>
	/// Hidden at the end of Start; getBoatObject hands it to other code.
	/// </summary>
	[SerializeField]
	private GameObject			mBoatObject;

	/// <summary>
	/// startDirection only forwards to it when GameManager reports the type as not yet displayed.
	/// </summary>
	[SerializeField]
	private DirectionGUI		mDirectionGUI;

	/// <summary>
	/// Opened by Update when a tutorial start is requested without the place tutorial.
	/// </summary>
	[SerializeField]
	private GameObject			mOptionGUI;
	[SerializeField]
	private GameObject			mMissionGUI;

	[SerializeField]
	private GameObject			m_VSGUI;

	/// <summary>
	/// Hidden together with mMissionGUI when the mission ranking is opened from mission select.
	/// </summary>
	[SerializeField]
	private GameObject			m3DRotationGUI;
	
	[SerializeField]
	private GameObject[]		m_DescriptionInObject;
	
	[SerializeField]
	private ReleaseMemorialGUI	mReleaseMemorialGUI;
	
	[SerializeField]
	private GameObject			m_SettingGUI;
	
		[SerializeField]
	private RewardItemGUI		m_RewardItemGUI;
	
	// SendManagerのCheckConnectNiftyで実行できないため、待ち時間を作る.
	private bool	mGetNiftyTimeWaitTimeFlag	= false;
	// 待ちカウンター.
	private float	mGetNiftyTimeWaitTime		= 0f;
	// 待ちカウンターの最大値.
	[SerializeField]
	private float	mMaxGetNiftyTimeWaitTime	= 0f;

	[SerializeField]
	private CoinBonusGUI			m_CoinBonusGUI;
	
	/// <summary>
	/// Point-release panels for the mission and free-fishing stage selects; CloseCoinShortageGUI
	/// reopens one of them.
	/// </summary>
	[SerializeField, Header("ステージ解放GUI_ミッション")]
	private GameObject				m_Mission_PointReleaseGUI;
	[SerializeField, Header("ステージ解放GUI_フリーフィッシィング")]
	private GameObject				m_Freefishing_PointReleaseGUI;

	/// <summary>
	/// Closed again by TouchReturnMenu.
	/// </summary>
	[SerializeField, Header("ステージのローテーションGUI")]
	private GameObject				m_StageRotationGUI;

	/// <summary>
	/// Debug overlay, drawn only when DebugParams.IsDebugMode is on. It works out which schedule
	/// entry the current and the previous event day map to, and prints the unpacked record fields,
	/// server flags and memory figures.
	/// </summary>
	void OnGUI()
	{
		if( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode )
		{
			// Positions are written for a 960x640 screen and scaled on each axis; on 1920x1280
			// both factors are 2, so a label written at y 160 lands at 320.
			float width  = Screen.width  / 960f;
			float height = Screen.height / 640f;
			
			GUIStyleState GUIState = new GUIStyleState();
			GUIState.textColor = Color.green;
			
			GUIStyle style = new GUIStyle();
			style.normal = GUIState;

			GUI.Label( new Rect( ( 0 * width ), ( 160 * height ), ( 500 * width ), ( 100 * height ) ), ( "日付 : " + Singleton<NCMBEventManager>.Instance.EventCourseDay.ToString() ), style );

			int eventCourseDay	= Singleton<NCMBEventManager>.Instance.EventCourseDay;
			// Maps the course day to a schedule slot. The day divided by EventHoldingPeriod,
			// wrapped at EventGroupMax, picks a group. The day divided by EventsMaxNumDays gives a
			// rotation count, and that count modulo the group's size in EventGroupMaxNum is added
			// to the group's first entry in EventGroupMaxTbl.
			int index			= ( eventCourseDay / Bass3Define.EventsMaxNumDays );
			int eventDay		= ( eventCourseDay % Bass3Define.EventHoldingPeriod );
			
			int storageNum		= eventCourseDay / Bass3Define.EventHoldingPeriod;
			int schedules		= storageNum % Bass3Define.EventGroupMax;
			
			int ran				= ( index ) % Bass3Define.EventGroupMaxNum[ schedules ];
			
			int start			= Bass3Define.EventGroupMaxTbl[ schedules ];
			
			int scheduleIndex	= start + ran;
			
			int value0 = 0;
			int value1 = 0;
			
			// ScheduleTableを指す.
			double data = Singleton<GameManager>.Instance.getEventIndexData( scheduleIndex );
			
			// The stored double is split at 10^12: the quotient is printed as SaveDataIndex and
			// the remainder holds the two result values. For example 2000045000123 gives
			// SaveDataIndex 2 and remainder 45000123.
			int saveDataIndex = (int)( Singleton<GameManager>.Instance.getEventIndexData( scheduleIndex ) / 1000000000000.0d );
			
			int count = eventCourseDay / Bass3Define.EventsMaxNumDays;

			double tempData = data % 1000000000000.0d;
			// Party events split the remainder at 10^7 and the other listed events at 10^6. With
			// remainder 45000123 that gives 4 and 5000123, or 45 and 123. Event types not listed
			// leave both values at 0.
			switch( scheduleIndex )
			{
			case ( int )GameManager.EventType.MonsterFishParty :
			case ( int )GameManager.EventType.BigFishParty :
				value0 = ( int )( tempData / 10000000.0d );
				value1 = ( int )( tempData % 10000000 );
				break;
			case ( int )GameManager.EventType.MissionClearChallenge :
			case ( int )GameManager.EventType.VSMissionChallenge :
			case ( int )GameManager.EventType.MissionEvaluationChallenge :
			case ( int )GameManager.EventType.CumulativeNumAnimals :
			
			case ( int )GameManager.EventType.BassHunter :
			case ( int )GameManager.EventType.LargeMouthBassHunter :
			case ( int )GameManager.EventType.PikeHunter :
			case ( int )GameManager.EventType.AcquisitionCoinRace :
			case ( int )GameManager.EventType.BluegillHunter :
			case ( int )GameManager.EventType.CrappieHunter :
			case ( int )GameManager.EventType.TilapiaHunter :
			case ( int )GameManager.EventType.HereticalDoctrineHunter :
			case ( int )GameManager.EventType.BingoSheet :
			case ( int )GameManager.EventType.BigFishContest :
			case ( int )GameManager.EventType.HeavyFishContest :
				value0 = ( int )( tempData / 1000000.0d );
				value1 = ( int )( tempData % 1000000 );
				break;
			}

			// Moves every label in this column up by 100 reference pixels.
			float tempGuiLength = 100;
			
			GUI.Label( new Rect( ( 0 * width ), ( ( 280 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "イベント周回数 : " + index.ToString() ), style );
			GUI.Label( new Rect( ( 0 * width ), ( ( 300 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "イベント番号 : " + ( GameManager.EventType )scheduleIndex ), style );
			GUI.Label( new Rect( ( 0 * width ), ( ( 320 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "釣果0 : " + value0.ToString() ), style );
			GUI.Label( new Rect( ( 0 * width ), ( ( 340 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "釣果1 : " + value1.ToString() ), style );
			GUI.Label( new Rect( ( 0 * width ), ( ( 360 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "通信フラグ : " + Singleton<NCMBEventManager>.Instance.IsPreparedNetwork().ToString() ), style );
			GUI.Label( new Rect( ( 0 * width ), ( ( 380 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "イベント報酬受け取りフラグ : " + Singleton<GameManager>.Instance.getEventReward( scheduleIndex ).ToString() ), style );
			GUI.Label( new Rect( ( 0 * width ), ( ( 400 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "SaveDataIndex : " + saveDataIndex.ToString() ), style );

			// 過去イベント情報
			int oldEventNum = Singleton<NCMBEventManager>.Instance.EventCourseDay - Bass3Define.EventHoldingPeriod;
			
			// The previous event is taken one holding period back and clamped to 0, so during the
			// first period the past rows show the slot for day 0.
			if( oldEventNum < 0 )
			{
				oldEventNum = 0;
			}

			int oldEventCourseDay	= oldEventNum;
			int oldIndex			= ( oldEventCourseDay / Bass3Define.EventsMaxNumDays );
			int oldEventDay			= ( oldEventCourseDay % Bass3Define.EventHoldingPeriod );
			
			int oldStorageNum		= oldEventCourseDay / Bass3Define.EventHoldingPeriod;
			int oldSchedules		= oldStorageNum % Bass3Define.EventGroupMax;
			
			int oldRan				= ( oldIndex ) % Bass3Define.EventGroupMaxNum[ oldSchedules ];
			
			int oldStart			= Bass3Define.EventGroupMaxTbl[ oldSchedules ];
			
			int oldScheduleIndex	= oldStart + oldRan;

			int oldValue0			= 0;
			int oldValue1			= 0;
			
			// ScheduleTableを指す.
			double oldData			= Singleton<GameManager>.Instance.getEventIndexData( oldScheduleIndex );
			
			int oldSaveDataIndex	= (int)( Singleton<GameManager>.Instance.getEventIndexData( oldScheduleIndex ) / 1000000000000.0d );
			
			int oldCount			= oldEventCourseDay / Bass3Define.EventsMaxNumDays;
			
			double tempOldData = oldData % 1000000000000.0d;
			// Same unpacking as for the current event above, applied to the previous event's slot.
			switch( oldScheduleIndex )
			{
			case ( int )GameManager.EventType.MonsterFishParty :
			case ( int )GameManager.EventType.BigFishParty :
				oldValue0 = ( int )( tempOldData / 10000000.0d );
				oldValue1 = ( int )( tempOldData % 10000000 );
				break;
			case ( int )GameManager.EventType.MissionClearChallenge :
			case ( int )GameManager.EventType.VSMissionChallenge :
			case ( int )GameManager.EventType.MissionEvaluationChallenge :
			case ( int )GameManager.EventType.CumulativeNumAnimals :
			
			case ( int )GameManager.EventType.BassHunter :
			case ( int )GameManager.EventType.LargeMouthBassHunter :
			case ( int )GameManager.EventType.PikeHunter :
			case ( int )GameManager.EventType.AcquisitionCoinRace :
			case ( int )GameManager.EventType.BluegillHunter :
			case ( int )GameManager.EventType.CrappieHunter :
			case ( int )GameManager.EventType.TilapiaHunter :
			case ( int )GameManager.EventType.HereticalDoctrineHunter :
			case ( int )GameManager.EventType.BingoSheet :
			case ( int )GameManager.EventType.BigFishContest :
			case ( int )GameManager.EventType.HeavyFishContest :
				oldValue0 = ( int )( tempOldData / 1000000.0d );
				oldValue1 = ( int )( tempOldData % 1000000 );
				break;
			}
			
			GUI.Label( new Rect( ( 0 * width ), ( ( 420 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "過去イベント番号 : " + ( GameManager.EventType )oldScheduleIndex ), style );
			GUI.Label( new Rect( ( 0 * width ), ( ( 440 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "過去釣果0 : " + oldValue0.ToString() ), style );
			GUI.Label( new Rect( ( 0 * width ), ( ( 460 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "過去釣果1 : " + oldValue1.ToString() ), style );
			GUI.Label( new Rect( ( 0 * width ), ( ( 480 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "過去通信フラグ : " + Singleton<NCMBEventManager>.Instance.IsPreparedNetwork().ToString() ), style );
			GUI.Label( new Rect( ( 0 * width ), ( ( 520 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "SaveDataIndex : " + oldSaveDataIndex.ToString() ), style );
			
			GUI.Label( new Rect( ( 0 * width ), ( ( 540 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "過去イベント周回数 : " + oldIndex.ToString() ), style );
				
			// Indexes EventDataId by the numeric value of the current event.
			GUI.Label( new Rect( ( 0 * width ), ( ( 560 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "EventObjectID : " + Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[ ( int )Singleton<GameManager>.Instance.CurrentEvent ] ), style );
			GUI.Label( new Rect( ( 0 * width ), ( ( 580 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "PlayerName : " + Singleton<GameManager>.Instance.PlayerName ), style );
			GUI.Label( new Rect( ( 0 * width ), ( ( 600 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "ProfileID : " + Singleton<GameManager>.Instance.NiftyCloudData.ProfileId ), style );

			GUI.Label( new Rect( ( 0 * width ), ( ( 620 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "イベント順位 : " + Singleton<GameManager>.Instance.EventMyRank.ToString() ), style );
			GUI.Label( new Rect( ( 0 * width ), ( ( 640 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "過去イベント順位 : " + Singleton<GameManager>.Instance.EventMyOldRank.ToString() ), style );
			GUI.Label( new Rect( ( 0 * width ), ( ( 660 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "過去イベント報酬受け取りフラグ : " + Singleton<GameManager>.Instance.getEventReward( oldScheduleIndex ).ToString() ), style );

			string getLanguage = Application.systemLanguage.ToString();
			GUI.Label( new Rect( ( 200 * width ), ( ( 280 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( "言語 : " + getLanguage ), style );

			// 通信失敗フラグ.
			string tempLogUI;
			bool isError = Singleton<NCMBEventManager>.Instance.IsSendErrorEventDataFlag;
			if( isError )
			{
				tempLogUI = "イベントデータ送信失敗";
			}
			else
			{
				tempLogUI = "イベントデータ送信成功";
			}
			GUI.Label( new Rect( ( 200 * width ), ( ( 300 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), tempLogUI, style );

			// tempLogUI is overwritten with the time-fetch state; a state outside these cases
			// keeps the send-result text, which is then printed a second time.
			switch( Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState )
			{
			case NCMBEventManager.GET_NIFTY_STATE.NON :				// 何もなし.
				tempLogUI = "時間取得終了";
				break;
			case NCMBEventManager.GET_NIFTY_STATE.GET_NOW :			// 取得中.
				tempLogUI = "時間取得中";
				break;
			case NCMBEventManager.GET_NIFTY_STATE.SUCCESS_TIME :	// 通信成功.
				tempLogUI = "時間取得成功";
				break;
			case NCMBEventManager.GET_NIFTY_STATE.FAILURE_TIME :	// 通信失敗.
				tempLogUI = "時間取得失敗";
				break;
			case NCMBEventManager.GET_NIFTY_STATE.NOT_CONNECTED_NETWORK : // ネットに繋がっていない.
				tempLogUI = "ネットにつながっていない";
				break;
			}
			GUI.Label( new Rect( ( 200 * width ), ( ( 320 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), tempLogUI, style );
			
			int GCCount		= System.GC.CollectionCount( 0 );
			// Byte counts are turned into megabytes, so 52428800 bytes shows as 50; Unity already
			// reports systemMemorySize in megabytes.
			int memAlloced	= (int)System.GC.GetTotalMemory( false )/1024/1024;
			int memTotal	= SystemInfo.systemMemorySize;
			uint memUsed	= UnityEngine.Profiling.Profiler.usedHeapSize/1024/1024;
			
			GUI.Label( new Rect( ( 200 * width ), ( ( 340 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( memAlloced.ToString() ), style );
			
			GUI.Label( new Rect( ( 200 * width ), ( ( 360 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( memTotal.ToString() ), style );
			
			GUI.Label( new Rect( ( 200 * width ), ( ( 380 - tempGuiLength ) * height ), ( 500 * width ), ( 100 * height ) ), ( memUsed.ToString() ), style );
		}
	}

	/// <summary>
	/// Runs before Start. It turns off multitouch and maps a Title or Shop status to MainMenu, so
	/// Start sees a menu status.
	/// </summary>
	void Awake()
	{
		// マルチタッチを使用しない設定.
		Input.multiTouchEnabled = false;
		
		// ゲームの状態がなかった時は、釣りズキメニューの状態にする.
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Title ||
			Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Shop )
		{
			Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
		}
		
		if( !Singleton<NCMBEventManager>.Instance.IsConnectError() )
		{
			// SetProfileData(false) is called only when the player data marks a profile update as
			// pending and NCMBEventManager reports no connection error.
			if( Singleton<GameManager>.Instance.PlayerData.IsProfileUpdateConnect )
			{
				// プレーヤーデータの変更.
				Singleton<NCMBEventManager>.Instance.SetProfileData( false );
			}
		}
		
		if( Singleton<GameGUIManager>.IsCreateAlive ){}		// 使用しない場合も、これでシングルトンを生成.
	}
	
	// Use this for initialization
	void Start ()
	{
		// Start first chooses the menu music, then opens the panel that matches the status carried
		// over from the previous scene. After that it rotates the daily stage course, and last it
		// settles the event data and server-time state.
		GameGUIManager gameGUIManager = Singleton<GameGUIManager>.Instance;

		// ゲーム開始時のBGM再生.
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial )
		{
			// Tutorial starts the menu BGM directly and leaves sound effects alone.
			Singleton<SoundManager>.Instance.PlayBGM("bgmMenu", SoundManager.BGMType.Primary);
		}
		else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Preview )
		{
			// Coming back from Preview stops the boat and reel sounds before the music changes.
			// When PlayFadeBGM returns false, the old BGM is deleted and the menu BGM is started
			// again.
			Singleton<SoundManager>.Instance.StopSE("seBoatstart");
			Singleton<SoundManager>.Instance.StopSE("seBoatmove");
			Singleton<SoundManager>.Instance.StopSE("seReel");
			Singleton<SoundManager>.Instance.StopAllSE();
			
			// 同じBGMじゃなかったらBGMをしまう
			if( !Singleton<SoundManager>.Instance.PlayFadeBGM( "bgmMenu", SoundManager.BGMType.Primary, 0.1f ) )
			{
				// BGMをしまう処理.
	            Singleton<SoundManager>.Instance.BGMDelete();
	            
	            // 改めて音を鳴らし直す.
				Singleton<SoundManager>.Instance.PlayFadeBGM( "bgmMenu", SoundManager.BGMType.Primary, 0.1f );
			}
		}
		else
		{
			// Every other status also silences the fishing sounds. When PlayFadeBGM returns false,
			// the BGM is deleted and, unless IsChangeAquarium is set, played again.
			Singleton<SoundManager>.Instance.StopSE("seBoatstart");
			Singleton<SoundManager>.Instance.StopSE("seBoatmove");
			Singleton<SoundManager>.Instance.StopSE("seReel");
			Singleton<SoundManager>.Instance.StopAllSE();
			
			// 同じBGMじゃなかったらBGMをしまう
			if( !Singleton<SoundManager>.Instance.PlayFadeBGM( "bgmMenu", SoundManager.BGMType.Primary, 0.1f ) )
			{
				// BGMをしまう処理.
	            Singleton<SoundManager>.Instance.BGMDelete();
	            
	            // プレビューで抜けていなかったらフェードイン.
				if(!Singleton<GameManager>.Instance.IsChangeAquarium)
				{
		            // 改めて音を鳴らし直す.
					Singleton<SoundManager>.Instance.PlayFadeBGM( "bgmMenu", SoundManager.BGMType.Primary, 0.1f );
				}
				else
				{
					// IsChangeAquarium is used up here, so the next return to the menu replays the
					// BGM normally.
					Singleton<GameManager>.Instance.IsChangeAquarium = false;
				}
			}
		}
		

		// ゲーム画面に遷移したときのGUIの初期化.
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )
		{
			// Mission, VS and FreeFishing reopen their selection panel directly. In each,
			// IsOnesUpgradeFlag ends false only when it was already true and no upgrade was
			// bought; in every other case it is set true.
			m_MissionGUI.gameObject.SetActive( true );
			Singleton<GameManager>.Instance.ChangeTime();
			
			// 購入フラグがfalseなのにアップグレードフラグがtrueなら、アップグレードフラグを殺す.
			if( !Singleton<GameManager>.Instance.PlayerData.BuyUpgrade && Singleton<GameManager>.Instance.IsOnesUpgradeFlag )
			{
				Singleton<GameManager>.Instance.IsOnesUpgradeFlag = false;
			}
			else
			{
				Singleton<GameManager>.Instance.IsOnesUpgradeFlag = true;
			}
		}
		else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS )
		{
			Singleton<GameManager>.Instance.ChangeTime();
			m_MultiPlayGUI.gameObject.SetActive( true );
			
			// 購入フラグがfalseなのにアップグレードフラグがtrueなら、アップグレードフラグを殺す.
			if( !Singleton<GameManager>.Instance.PlayerData.BuyUpgrade && Singleton<GameManager>.Instance.IsOnesUpgradeFlag )
			{
				Singleton<GameManager>.Instance.IsOnesUpgradeFlag = false;
			}
			else
			{
				Singleton<GameManager>.Instance.IsOnesUpgradeFlag = true;
			}
		}
		else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing )
		{
			Singleton<GameManager>.Instance.ChangeTime();
			m_ConditionSelectGUI.SetActive( true );
			
			// 購入フラグがfalseなのにアップグレードフラグがtrueなら、アップグレードフラグを殺す.
			if( !Singleton<GameManager>.Instance.PlayerData.BuyUpgrade && Singleton<GameManager>.Instance.IsOnesUpgradeFlag )
			{
				Singleton<GameManager>.Instance.IsOnesUpgradeFlag = false;
			}
			else
			{
				Singleton<GameManager>.Instance.IsOnesUpgradeFlag = true;
			}
		}
		else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
		{
			Singleton<GameManager>.Instance.ChangeTime();
			
			// TournamentIndex 0 opens the top tournament panel; any other value opens the sub
			// panel.
			if( Singleton<GameManager>.Instance.TournamentIndex == 0 )
			{
				m_TournamentGUI.openTournamentGUI();
			}
			else
			{
				m_TournamentGUI.openTournamentUnderGUI();
			}
		}
		else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Preview )
		{
			Singleton<GameManager>.Instance.ChangeTime();

			// Preview hands control back to the mode it came from by rewriting GameStatus, so
			// later code sees Mission or FreeFishing. Any other preview mode keeps the Preview
			// status and opens no selection panel.
			if( Singleton<GameManager>.Instance.PreviewIsSelectMode == PreviewMenuManager.SelectModePreview.Mission )
			{
				Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Mission;
				Singleton<GameManager>.Instance.SetmissionInfo();
				m_MissionStageSelectGUI.SetActive( true );
			}
			else if( Singleton<GameManager>.Instance.PreviewIsSelectMode == PreviewMenuManager.SelectModePreview.Freefishing )
			{
				Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.FreeFishing;
				mStageSelectGUI.SetActive( true );
			}

			// 購入していないなら開く.
			if( !Singleton<GameManager>.Instance.PlayerData.BuyUpgrade )
			{
				// The upgrade window opens for players without the purchase, after the selection
				// panel is shown.
				Singleton<UpgradeGUI>.Instance.OpenUpgradeWindow_NoFlag();
			}
		}
		else if( Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverFlag )
		{
			// データ引き継ぎIDが入っていたら、引き継ぎGUIを開く.
			mMainMenuGUI.SetActive( false );
			// A pending data takeover replaces the main menu with the takeover panels and sets
			// status Option. Update's coin-present and tournament checks need MainMenu, so they
			// stay off here.
			mDataTakeoverBase.SetActive( true );
			mDataTakeoverSaveEnd.SetActive( true );
			Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Option;
		}
		else if( Singleton<GameManager>.Instance.IsTutorialAd && !Singleton<GameManager>.Instance.IsAdNoDisplay )
		{
			// After the tutorial an ad is shown once: the interstitial if it is loaded, the
			// rectangle ad otherwise. IsTutorialAd is cleared either way.
			mMainMenuGUI.SetActive( true );
			
			// 広告を表示する.
			if( AdMobInterstitialManager.Instance.IsLoaded )
			{
				AdMobInterstitialManager.Instance.SetNextRequest();
				AdMobInterstitialManager.Instance.show(false);
			}
			else if( !AdMobInterstitialManager.Instance.IsLoaded )
			{
				AdMobInterstitialManager.Instance.SetNextRequest();
				TormeToRectangle.Instance.Display();
			}
			
			Singleton<GameManager>.Instance.IsTutorialAd = false;
		}
		else
		{
			mMainMenuGUI.SetActive( true );
		}
		
		// Placed after all the branches so the boat is hidden whichever panel opened.
		mBoatObject.SetActive( false );
		
		Singleton<GameManager>.Instance.DrawErrorMessageFlag = true;
		
		// Compares the date with the last update's. When it is later, the course moves on by exactly
		// one, wraps to 0 at the end of AquariumCourse, and is saved.
		if( System.DateTime.Now.Date > Singleton<GameManager>.Instance.PlayerData.UpdateDayTime.Date )
		{
			Singleton<GameManager>.Instance.PlayerData.CourseNum++;
			if( Singleton<GameManager>.Instance.PlayerData.CourseNum >= Singleton<DefineTable>.Instance.MenuParameter.AquariumCourse.Length )
			{
				Singleton<GameManager>.Instance.PlayerData.CourseNum = 0;
			}
			Singleton<GameManager>.Instance.PlayerData.CourseType = Singleton<DefineTable>.Instance.MenuParameter.AquariumCourse[ Singleton<GameManager>.Instance.PlayerData.CourseNum ];
			Singleton<GameManager>.Instance.PlayerData.UpdateDayTime = System.DateTime.Now;
			Singleton<GameManager>.Instance.Save();
		}
		
		// Applies the course type, whether it was just rotated above or kept from the saved player
		// data.
		Singleton<StageParent>.Instance.StageChange( Singleton<GameManager>.Instance.PlayerData.CourseType );

		// 直にTIMEのSyncデータを取得に行く
		mIsLoadEventCourseDayFlag = true;
		
		// サーバー接続カウンタ.ゲームスタートの場合はここ.
		Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_Load( 0 );
		
	

		// Uses EventCourseDay and CurrentEvent as NCMBEventManager and GameManager hold them right
		// now; the icons change again only when this method is called again.
		ChangeTournamentIcon();

		Singleton<GameManager>.Instance.CountFishingPointNum = 0;
		
		// シーンを跨いでいる場合があるので設定しなおす.
		Input.multiTouchEnabled = false;
		
		Singleton<NCMBEventManager>.Instance.OneMoreSendCheck();
		
		// 時間を取得できてない状態でゲームに入ってくるとCurrentEventが正しく格納されていない状態になり正しく動かないため、処理を任せる
		if( !Singleton<GameManager>.Instance.IsGetNiftyTimeFlag )
		{
			// When no server-time fetch is pending, pending event data is sent now. Update sends
			// only after a fetch has succeeded.
			ReturnMainMenuSendEventData();
			
			Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState = NCMBEventManager.GET_NIFTY_STATE.NON;
		}
		
		// Clears any retry countdown left over, so Update starts with no retry pending.
		mGetNiftyTimeWaitTime = 0;
		mGetNiftyTimeWaitTimeFlag = false;
	}

	void FadeOutCallback()
	{
	}
	
	/// <summary>
	/// Sends event data at most once per call. It sends during MissionClearChallenge only under
	/// Mission status, or during any event listed in the switch, which leaves MissionClearChallenge
	/// out. VSMissionChallenge and MissionEvaluationChallenge are never sent from here. The game is
	/// saved and IsEventDataUpdate is cleared whether or not a send happened, so a second call does
	/// nothing until the flag is set again.
	/// </summary>
	public void ReturnMainMenuSendEventData()
	{
		// ゲーム・イベントデータが更新されていたら送信.
		// またイベント開始日数が０以上なら送信.
		if( Singleton<GameManager>.Instance.IsEventDataUpdate )
		{
			if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission &&
				Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.MissionClearChallenge )
			{
				mSendEventFlag = true;
				Singleton<NCMBEventManager>.Instance.SendEventData();
			}
			
			switch( Singleton<GameManager>.Instance.CurrentEvent )
			{
			case GameManager.EventType.MonsterFishParty :
			case GameManager.EventType.BigFishParty :
			case GameManager.EventType.CumulativeNumAnimals :
			
			case GameManager.EventType.BassHunter :
			case GameManager.EventType.LargeMouthBassHunter :
			case GameManager.EventType.PikeHunter :
			case GameManager.EventType.AcquisitionCoinRace :
			case GameManager.EventType.BluegillHunter :
			case GameManager.EventType.CrappieHunter :
			case GameManager.EventType.TilapiaHunter :
			case GameManager.EventType.HereticalDoctrineHunter :
			case GameManager.EventType.BingoSheet :
			case GameManager.EventType.BigFishContest :
			case GameManager.EventType.HeavyFishContest :
				mSendEventFlag = true;
				Singleton<NCMBEventManager>.Instance.SendEventData();
				break;
			}

			Singleton<GameManager>.Instance.Save();

			Singleton<GameManager>.Instance.IsEventDataUpdate = false;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// 時間を取得する処理.
		// SendEventData() もGetNiftyTime内に記述しているが、タイミング
		// 調整でここにSendEventData記述.
		if( !Singleton<NCMBEventManager>.Instance.IsAsyncConnecting() &&
			Singleton<GameManager>.Instance.IsGetNiftyTimeFlag )
		{
			// Acts only while a time fetch was requested through IsGetNiftyTimeFlag, which
			// PressFishingGo sets near an event's end, and no async connection is running. On
			// success the state is reset to NON first, so this block runs once, and then event
			// data is sent.
			if( Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState == NCMBEventManager.GET_NIFTY_STATE.SUCCESS_TIME )
			{
				mGetNiftyTimeWaitTimeFlag = false;
				
				Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState = NCMBEventManager.GET_NIFTY_STATE.NON;
				
				// ゲーム・イベントデータが更新されていたら送信.
				ReturnMainMenuSendEventData();
				
				mGetNiftyTimeWaitTime = 0;
			}
			else if( Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState == NCMBEventManager.GET_NIFTY_STATE.FAILURE_TIME )
			{
				// もう一度取得してみる.
				mGetNiftyTimeWaitTimeFlag = true;
				
				// Failure arms the retry countdown below and resets the state, so the next frame
				// does not arm it again.
				Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState = NCMBEventManager.GET_NIFTY_STATE.NON;
			}
			else if( Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState == NCMBEventManager.GET_NIFTY_STATE.NOT_CONNECTED_NETWORK )
			{

			}
		}
		
		// Retry countdown: deltaTime adds up until mMaxGetNiftyTimeWaitTime seconds have passed;
		// with the default of 0 the retry fires on the first frame counted. The state is set to
		// NON before GetNiftyTime, so the block above reacts only to the new result.
		if( mGetNiftyTimeWaitTimeFlag )
		{
			mGetNiftyTimeWaitTime += Time.deltaTime;
			if( mGetNiftyTimeWaitTime >= mMaxGetNiftyTimeWaitTime )
			{
				mGetNiftyTimeWaitTimeFlag = false;
				mGetNiftyTimeWaitTime = 0;
				
				Singleton<NCMBEventManager>.Instance.IsGetNiftyTimeState = NCMBEventManager.GET_NIFTY_STATE.NON;
				
				Singleton<NCMBEventManager>.Instance.GetNiftyTime();
			}
		}
		
		// 引き継ぎIDを取得したら、引き継ぎGUIを開く.
		if( !Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverFlag &&
			Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.MainMenu &&
			Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0 )
		{
			// Runs each frame while the menu is idle with no sync connection. With no coin
			// present, login bonus or release memorial pending, the tournament and event
			// information is handled. Otherwise the coin-present panel opens, but only once the
			// login bonus and memorial are done, and CoinPresentFlag keeps it from opening again.
			if( !Singleton<GameManager>.Instance.AllCoinPresentFlag &&
				!Singleton<GameManager>.Instance.PersonCoinPresentFlag &&
				!Singleton<GameManager>.Instance.DrawLogInBonusFlag &&
				!Singleton<GameManager>.Instance.DrawReleaseMemorialFlag )
			{
				// トーナメント情報を描画する処理.(お金配布が終わってから)
				DrawTournamentInformation();
			}
			else if( !Singleton<GameManager>.Instance.CoinPresentFlag &&
					!Singleton<GameManager>.Instance.DrawLogInBonusFlag &&
					!Singleton<GameManager>.Instance.DrawReleaseMemorialFlag )
			{
				mCoinPresentGUI.SetActive( true );
				Singleton<GameManager>.Instance.CoinPresentFlag = true;
			}
		}
		
		// A tutorial start request opens the option panel unless the place tutorial is flagged. In
		// that case the request is dropped and logged to analytics as a cancel. Either way the
		// request flag is cleared, so this runs once.
		if( Singleton<GameManager>.Instance.StartTutorialFlag )
		{
			if( !Singleton<GameManager>.Instance.StartPlaceTutorialFlag )
			{
				mMainMenuGUI.SetActive( false );
				mOptionGUI.gameObject.SetActive( true );
				Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Option;
				Singleton<GameManager>.Instance.StartTutorialFlag = false;
			}
			else
			{
				Singleton<GameManager>.Instance.StartTutorialFlag = false;
				GoogleAnalyticsV3.instance.LogEvent("First", "TutorialCancel", "Label", 0);
			}
		}
	}
	
	public void ChangeTournamentIcon()
	{
		// Builds sprite names from the event course day. The current tournament number is the day
		// modulo TournamentNum, forced to 0 when the day is negative (C# keeps the sign, so -3 % n
		// is -3) or the number is 10 or more. Number 3 gives tournaments_main_img03_en, or _jp
		// when the language is Japanese.
		int eventCourseDay	= Singleton<NCMBEventManager>.Instance.EventCourseDay;
		int cNo = eventCourseDay % Bass3Define.TournamentNum;
		if( eventCourseDay < 0 || cNo >= 10 )
		{
			cNo = 0;
		}
		
		if( mMenuTournamentIconA )
		{
			if( LanguageManager.Instance.inLanguage != SystemLanguage.Japanese )
			{
				mMenuTournamentIconA.SetSprite( "tournaments_main_img" + ( cNo ).ToString( "D2" ) + "_en" );
			}
			else
			{
				mMenuTournamentIconA.SetSprite( "tournaments_main_img" + ( cNo ).ToString( "D2" ) + "_jp" );
			}
		}
		else
		{
			Singleton<DebugManager>.Instance.DebugLogError( "MenuTournamentIconAがありません" );
		}
		
		// Icon B shows the following number, wrapping to 0 when it reaches TournamentNum.
		cNo++;
		if( cNo >= Bass3Define.TournamentNum )
		{
			cNo = 0;
		}
		
		if( mMenuTournamentIconB )
		{
			if( LanguageManager.Instance.inLanguage != SystemLanguage.Japanese )
			{
				mMenuTournamentIconB.SetSprite( "tournaments_main_img" + ( cNo ).ToString( "D2" ) + "_en" );
			}
			else
			{
				mMenuTournamentIconB.SetSprite( "tournaments_main_img" + ( cNo ).ToString( "D2" ) + "_jp" );
			}
		}
		else
		{
			Singleton<DebugManager>.Instance.DebugLogError( "MenuTournamentIconBがありません" );
		}
		
		// イベントの番号.
		int currentEventNo	= ( int )Singleton<GameManager>.Instance.CurrentEvent;
		// The event icon uses CurrentEvent's numeric value the same way, so event 5 gives
		// event_img05_jp in Japanese.
		if( mEventIcon )
		{
			if( LanguageManager.Instance.inLanguage != SystemLanguage.Japanese )
			{
				mEventIcon.SetSprite( "event_img" + ( currentEventNo ).ToString( "D2" ) + "_en" );
			}
			else
			{
				mEventIcon.SetSprite( "event_img" + ( currentEventNo ).ToString( "D2" ) + "_jp" );
			}
		}
		else
		{
			Singleton<DebugManager>.Instance.DebugLogError( "EventIconがありません" );
		}
	}
	
	/// <summary>
	/// Passes straight through to the bingo card GUI.
	/// </summary>
	public void CreateRandomBingoCard()
	{
		m_EventBingoCardGUI.CreateRandomBingoCard();
	}
	
	private void DrawTournamentInformation()
	{
		// Called from Update every frame while the menu is idle, so each step guards itself with
		// flags. First it keeps the saved event in step with the server. A changed CurrentEvent
		// overwrites the stored type and start day and resets event data. Otherwise a start day
		// still at 0 is filled in from a non-zero course day. Both cases save at once.
		int		eventCourseDay		= Singleton<NCMBEventManager>.Instance.EventCourseDay;

		// ゲーム側のイベント会場が更新されている場合.
		if( !Singleton<NCMBEventManager>.Instance.IsConnectError() &&
			( int )Singleton<GameManager>.Instance.CurrentEvent != Singleton<GameManager>.Instance.getEventType() )
		{
			Singleton<GameManager>.Instance.setEventType( ( int )Singleton<GameManager>.Instance.CurrentEvent );
			Singleton<GameManager>.Instance.setStartEventDay( eventCourseDay );
			Singleton<GameManager>.Instance.EventDataReset();
			
			Singleton<GameManager>.Instance.Save();
		}
		else if( Singleton<GameManager>.Instance.getStartEventDay() == 0 && eventCourseDay != 0 )
		{
			Singleton<GameManager>.Instance.setStartEventDay( eventCourseDay );
			Singleton<GameManager>.Instance.EventDataReset();
			if( Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.BingoSheet )
			{
				m_EventBingoCardGUI.CreateRandomBingoCard();
			}
			Singleton<GameManager>.Instance.Save();
		}

		// TournamentInformationDay marks the day already handled. On later frames of that day only
		// the coin icon is refreshed and a deferred event window may open. The first frame of a
		// new day takes the else branch, which can open the tournament reward window.
		if( Singleton<GameManager>.Instance.TournamentInformationDay == eventCourseDay )
		{
			bool tempBool = false;
			// Checks the PastTournamentNum days before today, clamping days before 0 to day 0. For
			// day 10 and i 0 the checked day is 9, giving tournament number 9 % TournamentNum and
			// set 9 / TournamentNum. The icon shows when the saved participation index for that
			// number equals the set and its flag is on. The loop stops at the first match, so the
			// icon ends up hidden only when no day matches.
			for( int i=0; i<Bass3Define.PastTournamentNum; i++ )
			{
				// 今日を含めないが、今日がマイナスである場合は修正する.
				int checkCount = eventCourseDay - ( i + 1 );
				if( checkCount < 0 )
				{
					checkCount = 0;
				}

				int TournamentNo	= checkCount % Bass3Define.TournamentNum;
				int setNo			= checkCount / Bass3Define.TournamentNum;

				
				int tempIndex		= Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationIndex( TournamentNo );
				tempBool			= Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationFlag( TournamentNo );

				// フラグの表示.
				if( mCoinIcon )
				{
					mCoinIcon.gameObject.SetActive( false );
					if( setNo == tempIndex && tempBool )
					{
						mCoinIcon.gameObject.SetActive( true );
						break;
					}
				}
				else
				{
					Singleton<DebugManager>.Instance.DebugLogError( "CoinIconがありません" );
				}
			}

			// Opens the event information window that the new-day branch deferred, once no
			// tournament reward window is open. Clearing OpenEventOneDayFlag and saving keeps it
			// to one opening.
			if( !Singleton<GameManager>.Instance.OpenTournamentRewardWindowFlag &&
					Singleton<GameManager>.Instance.DrawEventRewardFlag )
			{
				if( Singleton<GameManager>.Instance.OpenEventOneDayFlag )
				{
					Singleton<GameManager>.Instance.OpenEventOneDayFlag = false;
					
					Singleton<GameManager>.Instance.Save();

					Singleton<NCMBEventManager>.Instance.RecieveMyOldEventRank();
					
					m_EventInformationGUI.OpenWindow();
				}
			}
		}
		else
		{
			// 一日に一回のみ通信する.
			Singleton<GameManager>.Instance.TournamentInformationDay = eventCourseDay;

			bool tempBool = false;
			// Same scan as above, but here a match opens the tournament reward window, and only
			// while OpenTournamentOneDayFlag is set. That flag is cleared and saved first so the
			// window opens once, and OpenTournamentRewardWindowFlag makes the event handling wait.
			for( int i=0; i<Bass3Define.PastTournamentNum; i++ )
			{
				// 今日を含めないが、今日がマイナスである場合は修正する.
				int checkCount = eventCourseDay - ( i + 1 );
				if( checkCount < 0 )
				{
					checkCount = 0;
				}

				int TournamentNo	= checkCount % Bass3Define.TournamentNum;
				int setNo			= checkCount / Bass3Define.TournamentNum;

				
				int tempIndex		= Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationIndex( TournamentNo );
				tempBool			= Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationFlag( TournamentNo );


				// フラグの表示.
				if( mCoinIcon )
				{
					mCoinIcon.gameObject.SetActive( false );
				}
				else
				{
					Singleton<DebugManager>.Instance.DebugLogError( "CoinIconがありません" );
				}
				
				if( setNo == tempIndex && tempBool && 
					Singleton<GameManager>.Instance.OpenTournamentOneDayFlag )
				{
					Singleton<GameManager>.Instance.OpenTournamentOneDayFlag = false;
					
					Singleton<GameManager>.Instance.Save();
					
					Singleton<GameManager>.Instance.OpenTournamentRewardWindowFlag = true;
					mTournamentInformationWindowGUI.OpenWindow();

					mCoinIcon.gameObject.SetActive( true );
					break;
				}
			}

			// Sleepした後の対処.
			if( Singleton<GameManager>.Instance.CheckEventReward() )
			{
				// With an event reward pending and no tournament window open, the old event rank
				// is requested at once. Otherwise DrawEventRewardFlag is set, so the same-day
				// branch above can open the event window on a later frame.
				if( !Singleton<GameManager>.Instance.OpenTournamentRewardWindowFlag &&
						Singleton<GameManager>.Instance.OpenEventOneDayFlag )
				{
					Singleton<GameManager>.Instance.OpenEventOneDayFlag = false;
					
					Singleton<GameManager>.Instance.Save();

					Singleton<NCMBEventManager>.Instance.RecieveMyOldEventRank();
				}
				else
				{
					Singleton<GameManager>.Instance.DrawEventRewardFlag = true;
				}
			}
		}
	}

	/// <summary>
	/// Starts free fishing from the menu. Unless the debug switch skips it, a connection check
	/// starts and ButtonFilter blocks input. CheckConnectNifty_Free finishes the move;
	/// StartCoroutine takes its name as a string, so the string must match the coroutine's name.
	/// </summary>
	void TouchFreeFishing()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");

		if( !Singleton<DebugManager>.Instance.DebugParams.IsNotEnterModeConnecting )
		{
			Singleton<NCMBEventManager>.Instance.CheckConnectNifty();
		}

		mMainMenuGUI.GetComponent<MainMenuGUI>().ButtonFilter.SetActive( true );
		StartCoroutine( "CheckConnectNifty_Free" );
	}
	
	/// <summary>
	/// Polls once per frame until NCMBEventManager reports no synchronous connection. It then lifts
	/// the filter, swaps the menu for stage select, plays the free-fishing direction and sets
	/// FreeFishing status, whatever the outcome of the check.
	/// </summary>
	IEnumerator CheckConnectNifty_Free()
	{
		
		while( Singleton<NCMBEventManager>.Instance.IsSyncConnecting() )
		{
			yield return null;	// 1フレーム待つ
		}
		
		mMainMenuGUI.GetComponent<MainMenuGUI>().ButtonFilter.SetActive( false );
		mMainMenuGUI.SetActive( false );
		Singleton<GameGUIManager>.Instance.startDirection( DirectionGUI.DirectionType.FreeFish );
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.FreeFishing;
		mStageSelectGUI.SetActive( true );
	}
	
	/// <summary>
	/// Returns from free-fishing stage select to the menu. Reading InterstitialSkip resets a
	/// counter of 1 or more to 0, so from 0 an ad is shown and the counter becomes 1, and the next
	/// return skips the ad and resets it. The interstitial is used when loaded, the rectangle ad
	/// otherwise. With ads turned off nothing is shown, but the counter is still read.
	/// </summary>
	void TouchFreeFishingReturn()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		
		mMainMenuGUI.SetActive( true );
		mStageSelectGUI.SetActive( false );
		
		if( !( InterstitialSkip ) )
		{
			if( !Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded )
			{
				AdMobInterstitialManager.Instance.SetNextRequest();
				AdMobInterstitialManager.Instance.show(false);
				mInterstitialCounter++;
			}
			else if( !Singleton<GameManager>.Instance.IsAdNoDisplay && !AdMobInterstitialManager.Instance.IsLoaded )
			{
				AdMobInterstitialManager.Instance.SetNextRequest();
				TormeToRectangle.Instance.Display();
				mInterstitialCounter++;
			}
		}

		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
	}
	
	/// <summary>
	/// Updates eight slots per fish icon from GameManager's fish flags. Only slots whose flag is
	/// set are changed; a cleared flag leaves the slot as it was.
	/// </summary>
	void CheckFishingFishFlag()
	{
		for( int i = 0; i < mFishIcon.Length; i++ )
		{
			for( int j = 0; j < 8; j++ )
			{
				if( Singleton<GameManager>.Instance.getFishFlag( i, j ) )
				{
					mFishIcon[ i ].ChangeFishIcon( j, Singleton<GameManager>.Instance.GetFishFlgData[ i, j ] );
				}
			}
		}
	}
	
	/// <summary>
	/// Same entry flow as TouchFreeFishing, finished by CheckConnectNifty_Mission.
	/// </summary>
	void TouchMission()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		
		if( !Singleton<DebugManager>.Instance.DebugParams.IsNotEnterModeConnecting )
		{
			Singleton<NCMBEventManager>.Instance.CheckConnectNifty();
		}

		mMainMenuGUI.GetComponent<MainMenuGUI>().ButtonFilter.SetActive( true );
		StartCoroutine( "CheckConnectNifty_Mission" );
	}
	
	/// <summary>
	/// After the connection check, unlocks courses for Mission through checkReleaseCourse before
	/// the direction and mission stage select open.
	/// </summary>
	IEnumerator CheckConnectNifty_Mission()
	{
		while( Singleton<NCMBEventManager>.Instance.IsSyncConnecting() )
		{
			yield return null;	// 1フレーム待つ
		}
		
		mMainMenuGUI.GetComponent<MainMenuGUI>().ButtonFilter.SetActive( false );
		mMainMenuGUI.SetActive( false );
		Singleton<GameManager>.Instance.checkReleaseCourse( GameManager.GameStatusNum.Mission );

		Singleton<GameGUIManager>.Instance.startDirection( DirectionGUI.DirectionType.Mission );
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Mission;
		m_MissionStageSelectGUI.SetActive( true );
	}
	
	/// <summary>
	/// Same return flow and ad alternation as TouchFreeFishingReturn, here for mission stage
	/// select.
	/// </summary>
	void TouchMissionReturn()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		
		mMainMenuGUI.SetActive( true );
		m_MissionStageSelectGUI.SetActive( false );
		
		if( !( InterstitialSkip ) )
		{
			if( !Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded )
			{
				AdMobInterstitialManager.Instance.SetNextRequest();
				AdMobInterstitialManager.Instance.show(false);
				mInterstitialCounter++;
			}
			else if( !Singleton<GameManager>.Instance.IsAdNoDisplay && !AdMobInterstitialManager.Instance.IsLoaded )
			{
				AdMobInterstitialManager.Instance.SetNextRequest();
				TormeToRectangle.Instance.Display();
				mInterstitialCounter++;
			}
		}

		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
	}

	/// <summary>
	/// Same return flow and ad alternation, here from the stage rotation panel.
	/// </summary>
	void TouchReturnMenu()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		
		mMainMenuGUI.SetActive( true );
		m_StageRotationGUI.SetActive( false );
		
		if( !( InterstitialSkip ) )
		{
			if( !Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded )
			{
				AdMobInterstitialManager.Instance.SetNextRequest();
				AdMobInterstitialManager.Instance.show(false);
				mInterstitialCounter++;
			}
			else if( !Singleton<GameManager>.Instance.IsAdNoDisplay && !AdMobInterstitialManager.Instance.IsLoaded )
			{
				AdMobInterstitialManager.Instance.SetNextRequest();
				TormeToRectangle.Instance.Display();
				mInterstitialCounter++;
			}
		}
		
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
	}

	/// <summary>
	/// Match-play entry with the same flow, finished by CheckConnectNifty_MatchPlay.
	/// </summary>
	public void TouchMatchPlay()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		
		if( !Singleton<DebugManager>.Instance.DebugParams.IsNotEnterModeConnecting )
		{
			Singleton<NCMBEventManager>.Instance.CheckConnectNifty();
		}
		mMainMenuGUI.GetComponent<MainMenuGUI>().ButtonFilter.SetActive( true );
		StartCoroutine( "CheckConnectNifty_MatchPlay" );
	}
	
	/// <summary>
	/// A player without the upgrade purchase cannot go on when the network is not prepared. An
	/// error window picked by IsNetworkErrorNum opens (16 for 2, 17 for 1, none for other values),
	/// and the coroutine ends with the main menu still shown. Otherwise VS reuses the mission stage
	/// select panel.
	/// </summary>
	IEnumerator CheckConnectNifty_MatchPlay()
	{
		while( Singleton<NCMBEventManager>.Instance.IsSyncConnecting() )
		{
			yield return null;	// 1フレーム待つ
		}
		
		mMainMenuGUI.GetComponent<MainMenuGUI>().ButtonFilter.SetActive( false );
		
		// 非課金ユーザーで通信出来切ていない場合迎撃モード.
		if( !Singleton<GameManager>.Instance.PlayerData.BuyUpgrade && !Singleton<NCMBEventManager>.Instance.IsPreparedNetwork() )
		{
			if( Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 2 )
			{
				Singleton<NCMBEventManager>.Instance.OpenErrorWindow( 16 );
			}
			else if( Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 1 )
			{
				Singleton<NCMBEventManager>.Instance.OpenErrorWindow( 17 );
			}
			
			yield break;
		}
		mMainMenuGUI.SetActive( false );
		Singleton<GameManager>.Instance.checkReleaseCourse( GameManager.GameStatusNum.VS );
		
		Singleton<GameGUIManager>.Instance.startDirection( DirectionGUI.DirectionType.MuchPlay );
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.VS;
		m_MissionStageSelectGUI.SetActive( true );
	}
	
	/// <summary>
	/// Each ranking opener plays the button sound, clears OpenRectangleFlag and opens its ranking
	/// in PauseState.
	/// </summary>
	public void OpenMissionRanking()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		Singleton<GameManager>.Instance.OpenRectangleFlag = false;
		m_MissionRankingGUI.OpenMissionRanking( MissionRankingGUI.OpenType.PauseState );
	}
	
	public void OpenVSRanking()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		Singleton<GameManager>.Instance.OpenRectangleFlag = false;
		m_MatchPlayRankingGUI.OpenMatchPlayRanking( MatchPlayRankingGUI.OpenType.PauseState );
	}
	
	/// <summary>
	/// Also records where the ranking was opened from and hides the mission and 3D rotation panels;
	/// the origin is exposed through MissionToSelectMissionRanking.
	/// </summary>
	public void OpenMissionRankingToMissionSelect()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		mMissionToSelectMissionRanking = true;
		mMissionGUI.gameObject.SetActive( false );
		m3DRotationGUI.gameObject.SetActive( false );
		Singleton<GameManager>.Instance.OpenRectangleFlag = false;
		m_MissionRankingGUI.OpenMissionRanking( MissionRankingGUI.OpenType.PauseState );
	}
	
	public void OpenMatchRankingToMatchSelect()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		MatchToSelectMatchRanking = true;
		m_VSGUI.gameObject.SetActive( false );
		Singleton<GameManager>.Instance.OpenRectangleFlag = false;
		m_MatchPlayRankingGUI.OpenMatchPlayRanking( MatchPlayRankingGUI.OpenType.PauseState );
	}
	
	public void OpenLMBMonsterRanking()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		Singleton<GameManager>.Instance.OpenRectangleFlag = false;
		m_LMBMonsterRankingGUI.OpenLMBMonsterRanking( LMBMonsterRankingGUI.OpenType.PauseState );
	}
	
	public void OpenSMBMonsterRanking()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		Singleton<GameManager>.Instance.OpenRectangleFlag = false;
		m_SMBMonsterRankingGUI.OpenSMBMonsterRanking( SMBMonsterRankingGUI.OpenType.PauseState );
	}
	
	public void OpenTrophyRanking()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		Singleton<GameManager>.Instance.OpenRectangleFlag = false;
		m_TrophyRankingGUI.OpenTrophyRanking( TrophyRankingGUI.OpenType.PauseState );
	}
	
	public void OpenExpRanking()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		Singleton<GameManager>.Instance.OpenRectangleFlag = false;
		m_ExpRankingGUI.OpenExpRanking();
	}
	
	/// <summary>
	/// Hides the leaderboard index while the fish-kind list is open; CloseSelectFishKindGUI
	/// reverses this.
	/// </summary>
	public void OpenSelectFishKindGUI()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		m_LeaderBoardIndexGUI.SetActive( false );
		m_SelectFishKindGUI.SetActive( true );
	}
	
	/// <summary>
	/// Goes back to the panel the list was opened from, picked by mFreeFhisingToSelectFishRanking,
	/// which is then cleared.
	/// </summary>
	public void CloseSelectFishKindGUI()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		if( mFreeFhisingToSelectFishRanking )
		{
			m_ConditionSelectGUI.SetActive( true );
		}
		else
		{
			m_LeaderBoardIndexGUI.SetActive( true );
			m_LeaderBoardBackRectangle.SetActive( false );
		}

		m_SelectFishKindGUI.SetActive( false );
		
		mFreeFhisingToSelectFishRanking = false;
	}
	
	/// <summary>
	/// Opens the leaderboard index only when the network is prepared; otherwise ErrorCheck runs and
	/// the menu stays. It also fetches the server time again and registers a profile if ProfileId
	/// is still null.
	/// </summary>
	void TouchLeaderBoardIcon()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		
		if( !Singleton<NCMBEventManager>.Instance.IsPreparedNetwork() )
		{
			Singleton<NCMBEventManager>.Instance.ErrorCheck();
			
			return;
		}

		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Ranking;
		mMainMenuGUI.SetActive( false );
		m_LeaderBoardIndexGUI.SetActive( true );
		m_LeaderBoardBackRectangle.SetActive( false );
		
		Singleton<NCMBEventManager>.Instance.GetNiftyTime();
		
		if( Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null )
		{
			// プレーヤーデータであるプロフィールIDが登録されていない場合、ここで登録する.
			// 非同期の関係で処理がキャンセルされることがある.
			Singleton<NCMBEventManager>.Instance.SetProfileData( false );
		}
	}
	
	/// <summary>
	/// With ads on and not skipped, the rectangle ad opens and closing is put off. TormeToRectangle
	/// gets this object and the name closeLeaderBoardRectangle to call later, so that method's name
	/// must not change. The backing rectangle shows only while the ad is not yet displayed. When
	/// ads are off, &amp;&amp; stops before InterstitialSkip, so the counter stays as it is and the
	/// index closes at once.
	/// </summary>
	void TouchLeaderBoardIndexReturn()
	{
		if( !Singleton<GameManager>.Instance.IsAdNoDisplay && !( InterstitialSkip ) )
		{
			Singleton<GameManager>.Instance.OpenRectangle();
			
			if( !TormeToRectangle.Instance.IsDisplay )
			{
				m_LeaderBoardBackRectangle.gameObject.SetActive( true );
			}
			Singleton<SoundManager>.Instance.PlaySE("seCancel");
			TormeToRectangle.Instance.SetSendObject( this.gameObject, "closeLeaderBoardRectangle" );	// 勝手に消せるように登録.
			
			Singleton<GameGUIManager>.Instance.InterstitialCounter++;
		}
		else
		{
			Singleton<SoundManager>.Instance.PlaySE("seCancel");
			Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
			mMainMenuGUI.SetActive( true );
			m_LeaderBoardIndexGUI.SetActive( false );
		}
	}
	
	/// <summary>
	/// Put-off close for the leaderboard index: it hides the backing rectangle, restores the menu
	/// and MainMenu status, then closes the rectangle ad.
	/// </summary>
	void closeLeaderBoardRectangle()
	{
		m_LeaderBoardBackRectangle.gameObject.SetActive( false );
		
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
		mMainMenuGUI.SetActive( true );
		m_LeaderBoardIndexGUI.SetActive( false );
		
		Singleton<GameManager>.Instance.CloseRectangle();
	}
	
	/// <summary>
	/// Opens past tournaments only when the network is prepared, and sets Tournament status.
	/// </summary>
	void TouchPastTournament()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		
		if( !Singleton<NCMBEventManager>.Instance.IsPreparedNetwork() )
		{
			Singleton<NCMBEventManager>.Instance.ErrorCheck();
			
			return;
		}

		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Tournament;
		mMainMenuGUI.SetActive( false );
		mTournamentPastIndexGUI.OpenTournamentPastIndex();
	}
	
	/// <summary>
	/// Closes past tournaments with the same ad alternation as the other returns.
	/// </summary>
	void TouchPastTournamentReturn()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
		mMainMenuGUI.SetActive( true );
		mTournamentPastIndexGUI.CloseTournamentPastIndex();
		
		if( !( InterstitialSkip ) )
		{
			if( !Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded )
			{
				AdMobInterstitialManager.Instance.SetNextRequest();
				AdMobInterstitialManager.Instance.show(false);
				mInterstitialCounter++;
			}
			else if( !Singleton<GameManager>.Instance.IsAdNoDisplay && !AdMobInterstitialManager.Instance.IsLoaded )
			{
				AdMobInterstitialManager.Instance.SetNextRequest();
				TormeToRectangle.Instance.Display();
				mInterstitialCounter++;
			}
		}
	}
	
	/// <summary>
	/// Opens the fish-kind list from the free-fishing condition panel and records that origin for
	/// CloseSelectFishKindGUI.
	/// </summary>
	public void OpenSelectFishKindGUIToFreeFhising()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		mFreeFhisingToSelectFishRanking = true;
		m_ConditionSelectGUI.SetActive( false );
		m_SelectFishKindGUI.SetActive( true );
	}
	
	/// <summary>
	/// Plays a direction only when GameManager reports that type as not yet displayed and the type
	/// is not None, then marks it displayed. Each type therefore plays once for as long as
	/// GameManager keeps that flag.
	/// </summary>
	public void startDirection( DirectionGUI.DirectionType type )
	{
		if( Singleton<GameManager>.Instance.getAllDirectionGUIDisp( type ) == false && type != DirectionGUI.DirectionType.None )
		{
			mDirectionGUI.startDirection( type );
			Singleton<GameManager>.Instance.setDirectionGUIDisp( type, true );
		}
	}
	
	void endDirection()
	{
		mDirectionGUI.endDirection();
	}
	
	public bool isDirectionAnime()
	{
		return mDirectionGUI.isDirectionAnime();
	}
	
	/// <summary>
	/// Free-fishing stage select is checked first, so if both selects are active the free-fishing
	/// point-release panel reopens.
	/// </summary>
	void CloseCoinShortageGUI()
	{
		if( mStageSelectGUI.activeInHierarchy )
		{
			m_Freefishing_PointReleaseGUI.SetActive( true );
		}
		else if( m_MissionStageSelectGUI.activeInHierarchy )
		{
			m_Mission_PointReleaseGUI.SetActive( true );
		}
		
		m_CoinShortageGUI.SetActive( false );
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}
	
	/// <summary>
	/// Leaves the selection panel according to GameStatus; the button sound plays on every path,
	/// including a failed tournament start.
	/// </summary>
	public void PressFishingGo()
	{
		// 時間をチェックはいまのうち行う時間を取得.
		// LoadGameSceneでやると、FlagがONになってたりError終了が無くなる可能性がある.
		int eventCourseDay		= Singleton<NCMBEventManager>.Instance.EventCourseDay;
		// The hours left in the event are extended by the full days still to come:
		// (EventHoldingPeriodCul - eventDay) * OneDay. The total is 0 only when that product and
		// the reported hours are both 0. Then 30 minutes or fewer sets IsGetNiftyTimeFlag, so 0
		// hours 25 minutes sets it and 0 hours 31 minutes clears it.
		int eventIndex			= eventCourseDay / Bass3Define.EventsMaxNumDays;
		int eventDay			= eventCourseDay % Bass3Define.EventHoldingPeriod;
		
		int remainTimeHour		= Singleton<NCMBEventManager>.Instance.RemainTimeHour;		// イベントの残り時間(時間).
		int remainTimeMinute	= Singleton<NCMBEventManager>.Instance.RemainTimeMinute;		// イベントの残り時間(分).
		int tempLongTime		= Bass3Define.EventHoldingPeriodCul;
		tempLongTime				-= eventDay;
		tempLongTime				*= Bass3Define.OneDay;
		remainTimeHour				+= tempLongTime;
		
		// イベントの最終日で30分以下になったら、再度時間を取得しに行く.
		if( remainTimeHour == 0 && remainTimeMinute <= 30 )
		{
			Singleton<GameManager>.Instance.IsGetNiftyTimeFlag = true;
		}
		else
		{
			Singleton<GameManager>.Instance.IsGetNiftyTimeFlag = false;
		}
		
		
		// ミッションフィールドを開くかどうか
		bool isOpenField = true;
		
		// Mission and VS record a play of this course and mission, save, remember the course,
		// reset the rankings and load the game scene. The analytics label uses a level one above
		// MissionNum, so MissionNum 0 logs Lv1.
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ||
			Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS )		// ミッション or マッチプレイ
		{
			// LoadGameSceneでリセットするとAwakeでバグるので、ミッションを始めるときにリセットする.
			Singleton<GameManager>.Instance.ClearMissionNum = -1;
			
			Singleton<GameManager>.Instance.setOncePlay( Singleton<GameManager>.Instance.getCourseType(), Singleton<GameManager>.Instance.MissionNum );
			Singleton<GameManager>.Instance.Save();
	
			Singleton<GameManager>.Instance.setPreCourseType( Singleton<GameManager>.Instance.getCourseType() );
			Singleton<GameManager>.Instance.InitRanking();
			
			string labelString = Singleton<GameManager>.Instance.getCourseType().ToString();
			labelString += " Lv";
			labelString += ( Singleton<GameManager>.Instance.MissionNum + 1 ).ToString();
			if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )
			{
				GoogleAnalyticsV3.instance.LogEvent("MISSION", labelString, "Label", 0);
			}
			else
			{
				GoogleAnalyticsV3.instance.LogEvent("VS", labelString, "Label", 0);
			}

			Singleton<GameManager>.Instance.LoadGameScene();
		}
		else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing )	// フリーフィッシング
		{
				// Free fishing only remembers the course and logs it before loading the game
				// scene.
				Singleton<GameManager>.Instance.setPreCourseType( Singleton<GameManager>.Instance.getCourseType() );
				
				GoogleAnalyticsV3.instance.LogEvent("FREE FISHING", Singleton<GameManager>.Instance.getCourseType().ToString(), "Label", 0);

				Singleton<GameManager>.Instance.LoadGameScene();
		}
		else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )		// トーナメント
		{
			// トーナメントに参加したフラグ.
			Singleton<GameManager>.Instance.setTournamentJoinFlag( Singleton<GameManager>.Instance.GetTournamentNum, 1 );
			
			// 時間をチェックする前に送信すること.イベント終了ギリギリだったら送信できなくなる可能性がある.
			if( !Singleton<NCMBEventManager>.Instance.IsPreparedNetwork() )
			{
				Singleton<NCMBEventManager>.Instance.ErrorCheck();
				
				isOpenField = false;
			}
			else
			{
					m_TournamentGUI.GoFishingPress();
			}
		}
		

		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}
	
	void ClosePurchaseWarningGUI()
	{
		m_PurchaseWarningGUI.SetActive( false );
	}
	
	// 外部参照用インスタンス返却.
	public GameObject getBoatObject()
	{
		return mBoatObject;
	}

	// Directionが表示されているかどうか.
	public bool GetDirectionActive()
	{
		return mDirectionGUI.gameObject.activeInHierarchy;
	}

	public bool MissionToSelectMissionRanking
	{
		get
		{
			return mMissionToSelectMissionRanking;
		}
		set
		{
			mMissionToSelectMissionRanking = value;
		}
	}
	
	public bool MatchToSelectMatchRanking
	{
		get
		{
			return mMatchToSelectMatchRanking;
		}
		set
		{
			mMatchToSelectMatchRanking = value;
		}
	}
	
	public GameObject[] DescriptionInObject
	{
		get
		{
			return m_DescriptionInObject;
		}
	}
	
	public GameObject SettingGUI	
	{ 
		get
		{
			return m_SettingGUI;
		}
	}
	
	public RewardItemGUI RewardItemGUI
	{
		get
		{
			return m_RewardItemGUI;
		}
	}

	/// <summary>
	/// Counter read by InterstitialSkip; TouchLeaderBoardIndexReturn raises it through this
	/// property, the other returns through the field.
	/// </summary>
	public int InterstitialCounter
	{
		get
		{
			return mInterstitialCounter;
		}
		set
		{
			mInterstitialCounter = value;
		}
	}

	/// <summary>
	/// Reading this property changes state: a counter of 1 or more is reset to 0 and true is
	/// returned, so a read right after an ad uses up the skip. Read it only where an ad may be
	/// shown.
	/// </summary>
	public bool InterstitialSkip
	{
		get
		{
			if( mInterstitialCounter >= 1 )
			{
				mInterstitialCounter = 0;
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	
	public GameObject MissionStageSelectGUI
	{
		get
		{
			return m_MissionStageSelectGUI;
		}
	}

	public CoinBonusGUI CoinBonusGUI
	{
		get
		{
			return m_CoinBonusGUI;
		}
	}

	public GameObject StageRotationGUI
	{
		get
		{
			return m_StageRotationGUI;
		}
	}

}
