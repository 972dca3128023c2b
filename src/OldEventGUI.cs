/*
 * Shows the results screen for the previous event. It decodes the player's stored event score and
 * picks the next personal goal and its wording from per-language tables. It sets the event icon,
 * description text and score label, and hands out any pending rank and goal rewards once.
 * openEventGUI or openEventRewardWindow set mIsLoading and activate the object. Update then waits
 * until NCMBEventManager has no sync connection in progress before it runs OnEnableGUI and writes
 * the rank label. The back button's message decides whether leaving goes to the current-event
 * screen or to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OldEventGUI : MonoBehaviour {
	/// <summary>
	/// Column indices into the two-column description tables: the text before the goal number and
	/// the text after it.
	/// </summary>
	const int TextTopIndex = 0;
	const int TextUnderIndex = 1;
	const int OneDay = 24;

	[SerializeField]
	private EventInfoTable m_EventInfoTbl;

	[SerializeField]
	private EventRewardConfirmation m_EventRewardConfirmation;

	[SerializeField]
	private GameObject m_OldGUI;

	[SerializeField]
	private GameObject m_MainMenuGUI;

	[SerializeField]
	private Text m_PersonalGoalText;

	[SerializeField]
	private GameObject m_MessageType;

	[SerializeField]
	private GameObject m_BingoGUI;

	/// <summary>
	/// The goal-message panel chosen in OnEnableGUI, kept so that OnDisable can hide it again,
	/// since a different panel may be chosen on the next opening.
	/// </summary>
	private GameObject m_TargetMessageGameObject;

	/// <summary>
	/// Rows are indexed directly by the integer value of GameManager.Instance.CurrentEventOld, so
	/// row order must follow that enum. Each table has 17 rows, so an event value of 17 or more
	/// would index past the end. The goal number is placed between the two columns, and an empty
	/// first column leaves only the number and the second column.
	/// </summary>
	readonly string[,] PersonalRewardDescriptionJapan = {
		{ "ミッションを" , "クリアしよう！" },
		{ "VSポイントを" , "集めよう！" },
		{ "評価ポイントを" , "集めよう！" },
		{ "モンスターサイズの魚を" , "匹釣ろう！" },
		{ "ビッグサイズ以上の魚を" , "匹釣ろう！" },
		{ "魚を" , "匹釣ろう！" },
		{ "バスを" , "匹釣ろう！" },
		{ "ラージマウスバスを" , "匹釣ろう！" },
		{ "パイクを" , "匹釣ろう！" },
		{ "コインを" , "集めよう！" },
		{ "ブルーギルを" , "匹釣ろう！" },
		{ "クラッピーを" , "匹釣ろう！" },
		{ "ティラピアを" , "匹釣ろう！" },
		{ "小魚を" , "匹釣ろう！" },
		{ string.Empty , "ビンゴを完成させよう！" },
		{ "30cm以上の魚を" , "匹釣ろう！" },
		{ "1000g以上の魚を" , "匹釣ろう！" },
	};

	/// <summary>
	/// Replaces the goal sentence once the score reaches the last personal goal, using the same row
	/// order as the description table.
	/// </summary>
	readonly string[] PersonalAllClearJapan = {
		"ミッションをクリアしよう！",
		"VSポイントを集めよう！",
		"評価ポイントを集めよう！",
		"モンスターサイズの魚を釣ろう！",
		"ビッグサイズ以上の魚を釣ろう！",
		"魚を釣ろう！",
		"バスを釣ろう！",
		"ラージマウスバスを釣ろう！",
		"パイクを釣ろう！",
		"コインを集めよう！",
		"ブルーギルを釣ろう！",
		"クラッピーを釣ろう！",
		"ティラピアを釣ろう！",
		"小魚を釣ろう！",
		"ビンゴを完成させよう！",
		"30cm以上の魚を釣ろう！",
		"1000g以上の魚を釣ろう！",
	};

	/// <summary>
	/// Rows 15 and 16 use inches and pounds. Only the US English path shows them as they stand;
	/// other English replaces their endings with the metric strings below.
	/// </summary>
	readonly string[,] PersonalRewardDescriptionEnglish =
	{
		{ "Clear the " , " missions!" },
		{ "Collect " , " VS Points!" },
		{ "Collect " , " Value Point" },
		{ "Catch " , " monster size fish" },
		{ "Catch " , " big size fish!" },
		{ "Catch " , " fish!" },
		{ "Catch " , " Bass!" },
		{ "Catch " , " Large Mouth Bass!" },
		{ "Catch " , " Pike" },
		{ "Collect " , " coins!" },
		{ "Catch " , " Bluegill!" },
		{ "Catch " , " Crappie!" },
		{ "Catch " , " Tilapia!" },
		{ "Catch " , " small fish!" },
		{ "Complete the " , "bingo!" },
		{ "Catch " , " fishes over 10 in!" },
		{ "Catch " , " fishes over 2 lbs.!" },
	};
	/// <summary>
	/// Endings that replace the second column of rows 15 and 16 when the language is English but
	/// not US English.
	/// </summary>
	readonly string PersonalRewardDescriptionEnglish_6_0 = " fishes over 30 cm!";
	readonly string PersonalRewardDescriptionEnglish_6_1 = " fishes over 1000 g!";

	readonly string[] PersonalAllClearEnglish =
	{
		"Clear the mission!",
		"Collect the VS Points!",
		"Collect the Value Point!",
		"Catch the monster size fish!",
		"Catch the big size fish!",
		"Catch the fish!",
		"Catch the Bass!",
		"Catch the Large Mouth Bass!",
		"Catch the Pike!",
		"Collect the coin!",
		"Catch the Bluegill!",
		"Catch the Crappie!",
		"Catch the Tilapia!",
		"Catch the small fish!",
		"Complete bingo!",
		"Catch the fish over 10 in!",
		"Catch the fish over 2lbs.!",
	};
	/// <summary>
	/// All-clear texts that replace rows 15 and 16 of PersonalAllClearEnglish under the same non-US
	/// English condition.
	/// </summary>
	readonly string PersonalAllClearEnglish_6_0 = "Catch the fish over 30 cm!";
	readonly string PersonalAllClearEnglish_6_1 = "Catch the fish over 1000 g!";

	// Use this for initialization
	void Start()
	{
	}

	void OnDisable()
	{
		// Hides the panel chosen by the last OnEnableGUI; OnEnableGUI turns a panel back on when
		// the screen is built again.
		m_TargetMessageGameObject.SetActive( false );
	}

	/// <summary>
	/// Builds every label from the current old event and, when the reward flag shows rewards are
	/// pending, opens the reward window and marks the rewards as given. Update calls it once
	/// loading has finished.
	/// </summary>
	void OnEnableGUI()
	{
		int eventType = (int)GameManager.Instance.CurrentEventOld;
		int personalGoalType = 0;
		int targetMessageType = 0;
		int goalNum = 1;

		int clearNum = 0;

		int nextGoalNum = 0;
		double eventIndex = GameManager.Instance.getEventIndexData( (int)GameManager.Instance.CurrentEventOld );

		// 上10桁はランク、下12桁が数値だから
		double fish = eventIndex % 1000000000000;
		int convertedFish = 0;
		// The score scale differs by event: the two party events divide the 12-digit value by
		// 10^7, the listed others by 10^6, and any other event type leaves convertedFish at 0. For
		// example, 123456789012 gives 12345 for MonsterFishParty and 123456 for BassHunter.
		switch ( GameManager.Instance.CurrentEventOld )
		{
			case GameManager.EventType.MonsterFishParty:
			case GameManager.EventType.BigFishParty:
				convertedFish = (int)(fish / 10000000);
				break;
			case GameManager.EventType.MissionClearChallenge:
			case GameManager.EventType.VSMissionChallenge:
			case GameManager.EventType.MissionEvaluationChallenge:
			case GameManager.EventType.CumulativeNumAnimals:
			case GameManager.EventType.BassHunter:
			case GameManager.EventType.LargeMouthBassHunter:
			case GameManager.EventType.PikeHunter:
			case GameManager.EventType.AcquisitionCoinRace:
			case GameManager.EventType.BluegillHunter:
			case GameManager.EventType.CrappieHunter:
			case GameManager.EventType.TilapiaHunter:
			case GameManager.EventType.HereticalDoctrineHunter:
			case GameManager.EventType.BingoSheet:
			case GameManager.EventType.BigFishContest:
			case GameManager.EventType.HeavyFishContest:
				convertedFish = (int)(fish / 1000000);
				break;
		}

		// Finds the goal band the score is in by checking personalGoalNum[i] <= score <
		// personalGoalNum[i+1]; targetMessageType and goalNum track i and i+1. For goals
		// {0,10,30,50} and a score of 12, i=1 matches, personalGoalType becomes 2 and goal 30 is
		// shown. A score below the first goal, or at or above the last, matches nothing and leaves
		// index 0.
		for ( int i = 0; i < ( m_EventInfoTbl.getEventInfo( eventType ).personalGoalNum.Length - 1 ); i++ )
		{
			clearNum = m_EventInfoTbl.getEventInfo( eventType ).personalGoalNum[targetMessageType];
			nextGoalNum = m_EventInfoTbl.getEventInfo( eventType ).personalGoalNum[goalNum];
			if ( clearNum <= convertedFish && nextGoalNum > convertedFish )
			{
				personalGoalType = i + 1;
				break;
			}
			targetMessageType++;
			goalNum++;
		}

		if ( LanguageManager.Instance.CheckUSAEnglish() == false )
		{
			if ( LanguageManager.Instance.inLanguage == SystemLanguage.Japanese )
			{
				string TextTop = PersonalRewardDescriptionJapan[eventType, TextTopIndex];
				string NowGoalPaeson = m_EventInfoTbl.getEventInfo( eventType ).personalGoalNum[personalGoalType].ToString();
				string TextUnder = PersonalRewardDescriptionJapan[eventType, TextUnderIndex];
				m_PersonalGoalText.text = TextTop + NowGoalPaeson + TextUnder;
			}
			else
			{
				string TextTop = PersonalRewardDescriptionEnglish[eventType, TextTopIndex];
				string NowGoalPaeson = m_EventInfoTbl.getEventInfo( eventType ).personalGoalNum[personalGoalType].ToString();
				string TextUnder = PersonalRewardDescriptionEnglish[eventType, TextUnderIndex];

				// Event types 15 and 16 get metric endings here, while the US English branch below
				// keeps the inch and pound rows.
				if ( eventType == 15 )
				{
					TextUnder = PersonalRewardDescriptionEnglish_6_0;
				}
				else if ( eventType == 16 )
				{
					TextUnder = PersonalRewardDescriptionEnglish_6_1;
				}

				m_PersonalGoalText.text = TextTop + NowGoalPaeson + TextUnder;
			}
		}
		else
		{
			m_PersonalGoalText.text = PersonalRewardDescriptionEnglish[eventType, TextTopIndex] + m_EventInfoTbl.getEventInfo( eventType ).personalGoalNum[personalGoalType] + PersonalRewardDescriptionEnglish[eventType, TextUnderIndex];

		}
		// The amount still needed for the shown goal; in the example above this is 30 - 12 = 18.
		int targetMessageNum = ( m_EventInfoTbl.getEventInfo( eventType ).personalGoalNum[personalGoalType] - convertedFish );

		string isJapanese = ( LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ) ? "JP" : "EN";
		// Looks up a child named "MessageType" + goalMessageType + "_JP" or "_EN", e.g.
		// MessageType2_EN, and then its "Num" child. Transform.Find returns null for an absent
		// name, so every combination used must exist under m_MessageType.
		m_TargetMessageGameObject = m_MessageType.transform.Find( "MessageType" + m_EventInfoTbl.getEventInfo( eventType ).goalMessageType + "_" + isJapanese ).gameObject;
		Text TargetMessageNumber = m_TargetMessageGameObject.transform.Find( "Num" ).GetComponent<Text>();
		TargetMessageNumber.text = targetMessageNum.ToString();
		m_TargetMessageGameObject.SetActive( true );

		// レートが到達目標に達しているかチェック
		// クリア条件のクリアフラグはこちら
		int pruralNum = m_EventInfoTbl.getEventInfo( eventType ).personalGoalNum.Length - 1;
		// All-clear once the score reaches the last goal: the sentence set above is overwritten
		// with the all-clear text and the remaining-count panel is hidden.
		if ( convertedFish >= m_EventInfoTbl.getEventInfo( eventType ).personalGoalNum[pruralNum] )
		{
			mAllClearText.gameObject.SetActive( true );
			m_TargetMessageGameObject.SetActive( false );

			if ( LanguageManager.Instance.CheckUSAEnglish() == false )
			{
				if ( LanguageManager.Instance.inLanguage == SystemLanguage.Japanese )
				{
					m_PersonalGoalText.text = PersonalAllClearJapan[eventType];
				}
				else
				{
					string AllClearText = PersonalAllClearEnglish[eventType];

					if ( eventType == 15 )
					{
						AllClearText = PersonalAllClearEnglish_6_0;
					}
					else if ( eventType == 16 )
					{
						AllClearText = PersonalAllClearEnglish_6_1;
					}

					m_PersonalGoalText.text = AllClearText;
				}
			}
			else
			{
				m_PersonalGoalText.text = PersonalAllClearEnglish[eventType];
			}
		}
		else
		{
			mAllClearText.gameObject.SetActive( false );
		}


		if ( LanguageManager.Instance.inLanguage == SystemLanguage.Japanese )
		{
			// The sprite name uses the two-digit event type, e.g. type 5 gives event_l_img05_jp.
			mEventIcon.SetSprite( "event_l_img" + eventType.ToString( "D2" ) + "_jp" );
		}
		else
		{
			mEventIcon.SetSprite( "event_l_img" + eventType.ToString( "D2" ) + "_en" );
		}

		// The course day is reduced once by the holding period when it has reached it, then
		// clamped at 0. The group and number values below come from it by division and modulo
		// against the Bass3Define tables. EventsMaxNumDays is reused later as the high part of the
		// reward flag.
		int EventHoldingPeriod = NCMBEventManager.Instance.EventCourseDay;
		if ( EventHoldingPeriod >= Bass3Define.EventHoldingPeriod )
		{
			EventHoldingPeriod -= Bass3Define.EventHoldingPeriod;
		}

		if ( EventHoldingPeriod <= 0 )
		{
			EventHoldingPeriod = 0;
		}

		int EventsMaxNumDays = EventHoldingPeriod / Bass3Define.EventsMaxNumDays;
		int EventsNext = EventHoldingPeriod % Bass3Define.EventHoldingPeriod;
		int EventGroupMax = EventHoldingPeriod / Bass3Define.EventHoldingPeriod;
		int EventGroupNum = EventGroupMax % Bass3Define.EventGroupMax;
		// EventGroupNum selects the group, and EventMaxNum wraps the count within that group's
		// size. Both are written as two digits in the file name, e.g. group 3 and number 1 give
		// event/event_description_03_01.
		int EventMaxNum = EventsMaxNumDays % Bass3Define.EventGroupMaxNum[EventGroupNum];
		int EventMaxValue = Bass3Define.EventGroupMaxTbl[EventGroupNum];

		// 詳細説明は
		if ( LanguageManager.Instance.CheckUSAEnglish() == false )
		{
			if ( LanguageManager.Instance.inLanguage == SystemLanguage.Japanese )
			{
				mDescription.setTextFileName( "event/event_description_" + EventGroupNum.ToString( "D2" ) + "_" + EventMaxNum.ToString( "D2" ), (int)Language.Generic2 );
			}
			else
			{
				// Only non-US English with group 6 appends Bass3Define.ChangeText to the file
				// name; Japanese and US English use the plain name.
				if ( EventGroupNum == 6 )
				{
					mDescription.setTextFileName( "event/event_description_" + EventGroupNum.ToString( "D2" ) + "_" + EventMaxNum.ToString( "D2" ) + Bass3Define.ChangeText, (int)Language.Generic2 );
				}
				else
				{
					mDescription.setTextFileName( "event/event_description_" + EventGroupNum.ToString( "D2" ) + "_" + EventMaxNum.ToString( "D2" ), (int)Language.Generic2 );
				}
			}
		}
		else
		{
			mDescription.setTextFileName( "event/event_description_" + EventGroupNum.ToString( "D2" ) + "_" + EventMaxNum.ToString( "D2" ), (int)Language.Generic2 );

		}

		// The bingo button is hidden first so that only the BingoSheet case shows it; each case
		// also picks the text file for the score label.
		m_BingoButton.gameObject.SetActive( false );
		switch ( (GameManager.EventType)eventType )
		{
			// ミッションクリア
			case GameManager.EventType.MissionClearChallenge:
				mFishCount.setTextFileName( "event/event_ranking_mission_clear" );
				break;
			// VSミッションクリア
			case GameManager.EventType.VSMissionChallenge:
				mFishCount.setTextFileName( "event/event_ranking_vs_mission_clear" );
				break;
			// ミッションバリュー
			case GameManager.EventType.MissionEvaluationChallenge:
				mFishCount.setTextFileName( "event/event_ranking_mission_value" );
				break;

			// 金魚(金魚すくい)
			case GameManager.EventType.AcquisitionCoinRace:
				mFishCount.setTextFileName( "event/event_ranking_coin" );
				break;

			// ビンゴ
			case GameManager.EventType.BingoSheet:
				mFishCount.setTextFileName( "event/event_ranking_bingo" );
				m_BingoButton.gameObject.SetActive( true );
				break;

			// それ以外
			default:
				// Every event not listed above uses the generic number label.
				mFishCount.setTextFileName( "common/num" );
				break;
		}
		mFishNum.text = convertedFish.ToString();

		int Flag = GameManager.Instance.getOldEventRewardFlag( (int)GameManager.Instance.CurrentEventOld );
		double EventIndex = GameManager.Instance.getEventIndexData( (int)GameManager.Instance.CurrentEventOld );

		// The last digit of the reward flag gives its state: 1 or 2 means rewards are still to be
		// given. After giving them, the flag becomes EventsMaxNumDays * 10 + 3 (4 gives 43), so
		// the next opening skips this block. If both rewards are 0, the flag stays as it was.
		int IndexFlag = Flag % 10;
		if ( IndexFlag == 2 || IndexFlag == 1 )
		{
			int rankReward = 0;
			// Rank tiers map to rankReward indices: rank 1 to 0, 2–5 to 1, 6–20 to 2, 21–100 to 3,
			// and above 100 or 0 or less to 4. These reads use m_EventInfoTable, which is a
			// separate serialized reference from m_EventInfoTbl.
			int mRankConvert = GameManager.Instance.EventMyOldRank;
			if ( mRankConvert <= 0 )
			{
				rankReward = m_EventInfoTable.getEventInfo( (int)GameManager.Instance.CurrentEventOld ).rankReward[4];
			}
			else if ( mRankConvert == 1 )
			{
				rankReward = m_EventInfoTable.getEventInfo( (int)GameManager.Instance.CurrentEventOld ).rankReward[0];
			}
			else if ( mRankConvert <= 5 )
			{
				rankReward = m_EventInfoTable.getEventInfo( (int)GameManager.Instance.CurrentEventOld ).rankReward[1];
			}
			else if ( mRankConvert <= 20 )
			{
				rankReward = m_EventInfoTable.getEventInfo( (int)GameManager.Instance.CurrentEventOld ).rankReward[2];
			}
			else if ( mRankConvert <= 100 )
			{
				rankReward = m_EventInfoTable.getEventInfo( (int)GameManager.Instance.CurrentEventOld ).rankReward[3];
			}
			else
			{
				rankReward = m_EventInfoTable.getEventInfo( (int)GameManager.Instance.CurrentEventOld ).rankReward[4];
			}

			// Same score decoding as above, but cast to long before dividing.
			long number = (long)(EventIndex % 1000000000000);
			int fishConvert = 0;
			switch ( GameManager.Instance.CurrentEventOld )
			{
				case GameManager.EventType.MonsterFishParty:
				case GameManager.EventType.BigFishParty:
					fishConvert = (int)(number / 10000000);
					break;
				case GameManager.EventType.MissionClearChallenge:
				case GameManager.EventType.VSMissionChallenge:
				case GameManager.EventType.MissionEvaluationChallenge:
				case GameManager.EventType.CumulativeNumAnimals:
				case GameManager.EventType.BassHunter:
				case GameManager.EventType.LargeMouthBassHunter:
				case GameManager.EventType.PikeHunter:
				case GameManager.EventType.AcquisitionCoinRace:
				case GameManager.EventType.BluegillHunter:
				case GameManager.EventType.CrappieHunter:
				case GameManager.EventType.TilapiaHunter:
				case GameManager.EventType.HereticalDoctrineHunter:
				case GameManager.EventType.BingoSheet:
				case GameManager.EventType.BigFishContest:
				case GameManager.EventType.HeavyFishContest:
					fishConvert = (int)(number / 1000000);
					break;
			}

			int clearReward = 0;
			int i = 0;
			int clearplay = 0;
			// Walks the goals from index 1, keeps the reward of the highest goal reached, and
			// stops at the first goal missed. For goals {0,10,30,50} and a score of 35, goals 10
			// and 30 are reached, so clearReward is personalReward[1] and clearplay is 2.
			for ( i = 1; i < m_EventInfoTable.getEventInfo( (int)GameManager.Instance.CurrentEventOld ).personalGoalNum.Length; i++ )
			{
				if ( fishConvert >= m_EventInfoTable.getEventInfo( (int)GameManager.Instance.CurrentEventOld ).personalGoalNum[i] )
				{
					clearReward = m_EventInfoTable.getEventInfo( (int)GameManager.Instance.CurrentEventOld ).personalReward[i - 1];
					clearplay = i;
				}
				else
				{
					break;
				}
			}
			if ( rankReward != 0 || clearReward != 0 )
			{
				// The window receives the rank, decoded score, event, both rewards and the number
				// of goals cleared.
				mEventRewardWindowGUI.openRewardWindow( GameManager.Instance.EventMyOldRank, fishConvert, (int)GameManager.Instance.CurrentEventOld, rankReward, clearReward, clearplay );
				int flag = ( EventsMaxNumDays ) * 10 + 3;
				GameManager.Instance.setEventRewardFlag( (int)GameManager.Instance.CurrentEventOld, flag );
				GameManager.Instance.Save();
			}
		}

	}

	[SerializeField]
	private tk2dSprite mEventIcon;

	[SerializeField]
	private AutoTextSetter mDescription;

	[SerializeField]
	private AutoTextSetter mFishCount;

	[SerializeField]
	private Text mFishNum;

	[SerializeField]
	private Text mRankNum;

	[SerializeField]
	private EventRewardWindowGUI mEventRewardWindowGUI;

	[SerializeField]
	private GameObject m_NowEventGUI;

	[SerializeField]
	private EventInfoTable m_EventInfoTable;

	[SerializeField]
	private EventRankingGUI mEventRankingGUI;

	[SerializeField]
	private tk2dButton mBackButton;

	[SerializeField]
	private Text mAllClearText;

	[SerializeField]
	private tk2dSprite m_BingoButton;

	/// <summary>
	/// Set by the two open methods and cleared in Update once syncing ends, so the screen is built
	/// a single time per opening.
	/// </summary>
	private bool mIsLoading = false;

	void Update()
	{
		// Polled every frame; nothing is built while any sync connection is still counted.
		if ( mIsLoading && NCMBEventManager.Instance.GetSyncConnectingCount() == 0 )
		{
			mIsLoading = false;
			m_OldGUI.SetActive( true );
			// 報酬は問い合わせた順位が返ってから渡す
			OnEnableGUI();

			// ユーザーの現在のイベントのスコア
			double EventIndex = GameManager.Instance.getEventIndexOldData( (int)GameManager.Instance.CurrentEventOld );

			// Decoded the same way as in OnEnableGUI, but from getEventIndexOldData rather than
			// getEventIndexData.
			long number = (long)(EventIndex % 1000000000000);
			int fishConvert = 0;
			switch ( GameManager.Instance.CurrentEventOld )
			{
				case GameManager.EventType.MonsterFishParty:
				case GameManager.EventType.BigFishParty:
					fishConvert = (int)(number / 10000000);
					break;
				case GameManager.EventType.MissionClearChallenge:
				case GameManager.EventType.VSMissionChallenge:
				case GameManager.EventType.MissionEvaluationChallenge:
				case GameManager.EventType.CumulativeNumAnimals:
				case GameManager.EventType.BassHunter:
				case GameManager.EventType.LargeMouthBassHunter:
				case GameManager.EventType.PikeHunter:
				case GameManager.EventType.AcquisitionCoinRace:
				case GameManager.EventType.BluegillHunter:
				case GameManager.EventType.CrappieHunter:
				case GameManager.EventType.TilapiaHunter:
				case GameManager.EventType.HereticalDoctrineHunter:
				case GameManager.EventType.BingoSheet:
				case GameManager.EventType.BigFishContest:
				case GameManager.EventType.HeavyFishContest:
					fishConvert = (int)(number / 1000000);
					break;
			}

			if ( LanguageManager.Instance.inLanguage == SystemLanguage.Japanese )
			{
				// A dash is shown when the raw score part is 0 or less and either the rank or the
				// decoded score is not positive. Otherwise a rank of 0 or less still shows a dash,
				// and a positive rank gets the counter suffix.
				if ( ( GameManager.Instance.EventMyOldRank <= 0 || fishConvert <= 0 ) && number <= 0 )
				{
					mRankNum.text = "  -  位";
				}
				else
				{
					if ( GameManager.Instance.EventMyOldRank <= 0 )
					{
						mRankNum.text = "  -  位";
					}
					else
					{
						mRankNum.text = GameManager.Instance.EventMyOldRank.ToString() + "位";
					}
				}

			}
			else
			{
				if ( ( GameManager.Instance.EventMyOldRank <= 0 || fishConvert <= 0 ) && number <= 0 )
				{
					mRankNum.text = "  -  th";
				}
				else if ( GameManager.Instance.EventMyOldRank == 1 )
				{
					mRankNum.text = GameManager.Instance.EventMyOldRank.ToString() + "st";

				}
				else if ( GameManager.Instance.EventMyOldRank == 2 )
				{
					mRankNum.text = GameManager.Instance.EventMyOldRank.ToString() + "nd";

				}
				else if ( GameManager.Instance.EventMyOldRank == 3 )
				{
					mRankNum.text = GameManager.Instance.EventMyOldRank.ToString() + "rd";

				}
				else
				{
					mRankNum.text = GameManager.Instance.EventMyOldRank.ToString() + "th";
				}

				if ( GameManager.Instance.EventMyOldRank <= 0 )
				{
					mRankNum.text = "  -  th";
				}
			}

		}
	}

	/// <summary>
	/// Returns to the current-event screen. Deactivating this object also runs OnDisable, which
	/// hides the goal-message panel.
	/// </summary>
	public void closeOldEventGUI()
	{
		m_OldGUI.SetActive( false );

		m_NowEventGUI.SetActive( true );
		gameObject.SetActive( false );

		SoundManager.Instance.PlaySE( "seCancel" );
	}

	/// <summary>
	/// Hides only the old-event panel while the ranking is open; this object stays active.
	/// </summary>
	public void openRanking()
	{
		mEventRankingGUI.OpenOldEventRanking();
		m_OldGUI.SetActive( false );
		SoundManager.Instance.PlaySE( "seButton" );
	}

	public void returnMainMenu()
	{
		m_MainMenuGUI.SetActive( true );

		m_OldGUI.SetActive( false );
		gameObject.SetActive( false );
	}

	/// <summary>
	/// Both open methods start the same delayed build in Update. They differ only in where the back
	/// button leads: closeOldEventGUI for the current-event screen, returnMainMenu for the main
	/// menu.
	/// </summary>
	public void openEventGUI()
	{
		mIsLoading = true;
		mBackButton.targetObject = gameObject;
		mBackButton.messageName = "closeOldEventGUI";
		gameObject.SetActive( true );
	}

	public void openEventRewardWindow()
	{
		mIsLoading = true;
		mBackButton.targetObject = gameObject;
		mBackButton.messageName = "returnMainMenu";
		gameObject.SetActive( true );
	}

	// 報酬受け取りウィンドウの表示
	private void OpenEventRewardConfirmation()
	{
		m_EventRewardConfirmation.OpenEventRewardConfirmation( (int)GameManager.Instance.CurrentEventOld );
		SoundManager.Instance.PlaySE( "seButton" );
	}

	private void OpenBingoGUI()
	{
		m_BingoGUI.SetActive( true );
	}
}
