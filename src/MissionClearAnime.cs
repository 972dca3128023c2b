/*
 * Runs the mission-clear screen as a state machine that Update advances one step per frame. After
 * mStartWaitTime, Init rates the result at up to three stars from the time left or the lead over
 * the top-ranked NPC. It saves that rating, updates mission totals and, on a first clear, releases
 * the first unreleased course slot. The clear image then bounces and the three stars spin, but the
 * Now and End states are idle in Update: they move on only when ScaleAnimeEnd or the
 * StarRotationChange and StarRotationEnd methods are invoked from elsewhere. After mWaitTime the
 * OK button appears, and the OK and share handlers end in CloseMissionClearAnime.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;










public class MissionClearAnime : MonoBehaviour {
	/// <summary>
	/// Minutes per hour, used in Init to turn the hour difference of the mission window into
	/// minutes.
	/// </summary>
	private const float Hour = 60f;
	private const int starNum3 = 3;
	private const int starNum2 = 2;
	private const int starNum1 = 1;
	/// <summary>
	/// Opponent fish count for the VS_FishNum rating; SetNpcData(int) can set it, and Init either
	/// overwrites it or adds to its current value.
	/// </summary>
	private int fishNum;
	/// <summary>
	/// Opponent weight or length for the VS_MaxWeight and VS_MaxLength ratings; SetNpcData(float)
	/// can set it, and Init overwrites it.
	/// </summary>
	private float fishWeight;

	
	[SerializeField]
	private GameObject filter;

	
	
	
	
	/// <summary>
	/// Steps of the sequence in the order they are taken; only the states that Update maps to a
	/// method advance by themselves.
	/// </summary>
	public enum StateType {
		StartWait				, //!< 開始待ち.
		Init					, //!< 初期化.
		StartScaleAnime			, //!< スケールアニメ開始.
		ScaleAnimeNow			, //!< スケールアニメ中.
		ScaleAnimeEnd			, //!< スケールアニメ終了.
		StarRotation00			, //!< 星の回転開始.
		StarRotationNow00		, //!< 星の回転中.
		StarRotationEnd00		, //!< 星の回転終了.
		StarRotation01			, //!< 星の回転開始.
		StarRotationNow01		, //!< 星の回転中.
		StarRotationEnd01		, //!< 星の回転終了.
		StarRotation02			, //!< 星の回転開始.
		StarRotationNow02		, //!< 星の回転中.
		StarRotationEnd02		, //!< 星の回転終了.
		Wait					, //!< 画面表示ウェイト.
		MoveFishingLog			, //!< フィッシュログへ移動.
	}
	/// <summary>
	/// Current step, read by Update each frame and changed only by the step methods.
	/// </summary>
	private StateType mState;
	//! ミッションクリア画像.
	[SerializeField]
	private tk2dSprite mMissionClear;
	//! ミッション達成星
	[SerializeField]
	private GameObject[] mMissionStar;
	/// <summary>
	/// Seconds spent in Wait after the third star before MoveFishingLog shows the OK button.
	/// </summary>
	[SerializeField]
	[Tooltip("フィッシュログへ移動するまでのウェイト時間(秒)")]
	public float mWaitTime;
	/// <summary>
	/// Seconds spent in StartWait before Init rates the mission and starts the animation.
	/// </summary>
	[SerializeField]
	[Tooltip("アニメーション開始ウェイト時間(秒)")]
	public float mStartWaitTime;
	//! フィッシュログ
	[SerializeField]
	private FishLogGUI m_FishLogGUI;
	//! バトルミッションログ.
	[SerializeField]
	private BattleMissionLogGUI m_BattleMissionLogGUI;
	//! 着水画面.
	[SerializeField]
	private GameObject m_LandingGUI;

	///
	/// 汎用時間
	/// 
	private float mTime;
	///
	/// 獲得した星の数
	/// 
	private int mStarNum;
	private const int starNum = 3;
	///
	/// ミッション失敗星のファイル名
	/// 
	private const string offStarFileName = "e_star_off";
	///
	/// 星の開始回転の値
	/// 
	private const float startRotationVectorY = 450f;
	///
	/// 星の開始回転時間
	/// 
	private const float startRotationTime = 0.25f;
	///
	/// ミッション達成星のファイル名
	/// 
	private const string onStarFileName = "e_star_on";
	///
	/// 星の回転の値
	/// 
	private const float rotationVectorY = 90f;
	///
	/// 星の回転時間
	/// 
	private const float rotationTime = 0.05f;

	/// <summary>
	/// Buttons and share-only objects are hidden in Start; TouchShareButton swaps them in for the
	/// share screen and back.
	/// </summary>
	[SerializeField]
	private GameObject mShareButton;
	[SerializeField]
	private GameObject mOkButton;
	[SerializeField]
	private GameObject mShareLogo;
	[SerializeField]
	private GameObject mTimeParent;
	[SerializeField]
	private GameObject mShareMissionClear;
	/// <summary>
	/// Share-screen stars; Init sets the first mStarNum of them to the lit sprite, so the array
	/// needs at least as many entries as stars earned.
	/// </summary>
	[SerializeField]
	private tk2dSprite[] mShareMissionClearStar;
	///
	/// 保存するクリア時のスター数
	/// 
	private int mSaveClearStarNum;
	/// <summary>
	/// Shown by StarRotationEnd02 only when the mission had no stars before this clear.
	/// </summary>
	[SerializeField]
	private GameObject[] mFastClearBonus;
	/// <summary>
	/// Shows the first-clear coin count, which CloseMissionClearAnime later adds to the player's
	/// money.
	/// </summary>
	[SerializeField]
	private Text mCoinNum;
	///
	/// スターを獲得する前のスター数
	/// 
	private int mBeforeStar;


	
	
	
	/// <summary>
	/// Starts the clear image enlarged to 1.5 and fully transparent, so the bounce animations have
	/// a start pose to animate from.
	/// </summary>
	void Start() {
		for( int i = 0; i < mFastClearBonus.Length; i++ ) {
			mFastClearBonus[ i ].SetActive( false );
		}
		mState = StateType.StartWait;
		mMissionClear.transform.localScale = new Vector3( 1.5f, 1.5f, 1f );
		Color color = mMissionClear.color;
		mMissionClear.color = new Color( color.r, color.g, color.b, 0f );
		mShareButton.SetActive( false );
		mShareLogo.SetActive( false );
		mOkButton.SetActive( false );
		mShareMissionClear.SetActive( false );
		for( int i = 0; i < mShareMissionClearStar.Length; i++ ) {
			mShareMissionClearStar[ i ].gameObject.SetActive( false );
		}

		// 解析
		string challengeName = Singleton<GameManager>.Instance.getCourseType().ToString();
		// Analytics label is the course name plus a 1-based level, e.g. MissionNum 0 gives "...
		// Lv1".
		challengeName += " Lv";
		challengeName += ( Singleton<GameManager>.Instance.MissionNum + 1 ).ToString();
		// Any status other than Mission, such as VS, is logged as VS_CLEAR.
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ) {
			GoogleAnalyticsV3.instance.LogEvent( "MISSION_CLEAR", challengeName, "Label", 0 );
		} else {
			GoogleAnalyticsV3.instance.LogEvent( "VS_CLEAR", challengeName, "Label", 0 );
		}
	}

	
	
	
	
	/// <summary>
	/// Calls at most one step method per frame; each step sets mState itself, so StartScaleAnime
	/// and the StarRotation methods run once and Wait keeps running until its timer passes.
	/// </summary>
	void Update() {
		switch( mState ) {
		case StateType.StartWait:			StartWait();			break;
		case StateType.Init:				Init();					break;
		case StateType.StartScaleAnime:		StartScaleAnime();		break;
		case StateType.ScaleAnimeNow:															break;
		case StateType.ScaleAnimeEnd:															break;
		case StateType.StarRotation00:		StarRotation00();		break;
		case StateType.StarRotationNow00:														break;
		case StateType.StarRotationEnd00:														break;
		case StateType.StarRotation01:		StarRotation01();		break;
		case StateType.StarRotationNow01:														break;
		case StateType.StarRotationEnd01:														break;
		case StateType.StarRotation02:		StarRotation02();		break;
		case StateType.StarRotationNow02:														break;
		case StateType.StarRotationEnd02:														break;
		case StateType.Wait:				Wait();					break;
		case StateType.MoveFishingLog:		MoveFishingLog();		break;
		}
	}

	/// <summary>
	/// 開始待ち.
	/// </summary>
	private void StartWait() {
		// The strict comparison means the state changes on the first frame where the summed delta
		// time exceeds mStartWaitTime.
		mTime += Time.deltaTime;
		if( mTime > mStartWaitTime ) {
			mTime = 0f;
			mState = StateType.Init;
		}
	}

	//!< 初期化.
	private void Init() {
		// 本日の時刻取得
		if( Singleton<GameManager>.Instance.IsGetNiftyTimeFlag || Singleton<DebugManager>.Instance.DebugParams.IsDebugMode) {
			// Requests the current time only when the flag is set or debug mode is on.
			Singleton<NCMBEventManager>.Instance.GetNiftyTime();
		}
		// Brings up the dimming filter behind the result before any rating work.
		FadeOut();
		// 変数リセット.
		mTime = 0f;
		// Stays 0 when a VS branch finds no top-ranked NPC or the condition type matches no
		// branch, which also skips the point totals below.
		mStarNum = 0;

		// ミッション情報取得.
		MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
		// 現在時間取得.
		float gameTime = Singleton<StageFlow>.Instance.getGameTime();
		// ミッション終了時間取得.
		int endHour 	= missionInfo.endTimeHour;
		// The minute part may be negative; the hour part absorbs it, e.g. 6:30 to 9:00 gives (9 -
		// 6) * 60 + (0 - 30) = 150.
		int endMinute 	= missionInfo.endTimeMinute;
		// ミッション開始時間取得.
		int startHour 	= missionInfo.startTimeHour;
		int startMinute	= missionInfo.startTimeMinute;
		// ミッション可能時間取得.
		float missionTime	= ( ( endHour - startHour ) * Hour ) + ( endMinute - startMinute );

		// ミッション残り時間取得.
		float nokoriTime = missionTime - gameTime;
		// ミッション.
		if( missionInfo.missionType == GameManager.MissionType.Solo_Mission ) {
			// ３スター条件適用ギリギリか.
			if( nokoriTime >= missionInfo.checkStarTime0 ) {
				// 最大星数.
				mStarNum = starNum3;
			}
			// ２スター条件適用ギリギリか.
			else if( nokoriTime >= missionInfo.checkStarTime1 ) {
				// Solo rating compares the time left against two thresholds with >=, e.g. 150 -
				// 100 = 50 left with checkStarTime0 40 gives 3 stars, with checkStarTime0 60 and
				// checkStarTime1 30 gives 2.
				mStarNum = starNum2;
			}
			// １スター条件適用ギリギリか.
			else {
				mStarNum = starNum1;
			}
		}
		// バトルミッション.
		else {
			// 釣った魚の数.
			if( missionInfo.conditionType == GameManager.ConditionType.VS_FishNum ) {
				// getRanking(1) of 0 leaves the rating at 0; otherwise that value minus one is
				// used as the NPC index.
				if( Singleton<GameManager>.Instance.getRanking( 1 ) != 0 ) {
					// Holds the player's lead in fish count over that NPC, e.g. 7 against 4 gives
					// 3, then rated with >= like the solo case.
					int time = 0;
					// 任意の魚の場合.
					if( missionInfo.targetFishName[ 0 ] == FishManager.FishType.Any ) {
						fishNum = Singleton<NPCManager>.Instance.getFishNum( Singleton<GameManager>.Instance.getRanking( 1 ) - 1 );
						time = Singleton<PlayerManager>.Instance.getFishNum() - fishNum;
					}
					// 任意の魚以外の場合.
					else {
						// Sums both sides over every target fish type, with the NPC total added on
						// top of fishNum's current value.
						for( int count = 0; count < missionInfo.targetFishName.Length; count++ ) {
							fishNum += Singleton<NPCManager>.Instance.getFishNum( Singleton<GameManager>.Instance.getRanking( 1 ) - 1, missionInfo.targetFishName[ count ] );
							time += Singleton<PlayerManager>.Instance.getFishNum( missionInfo.targetFishName[ count ] );
						}
						time -= fishNum;
					}
					// ３スター条件適用ギリギリか.
					if( time >= missionInfo.checkStarTime0 ) {
						// 最大星数.
						mStarNum = starNum3;
					}
					// ２スター条件適用ギリギリか.
					else if( time >= missionInfo.checkStarTime1 ) {
						mStarNum = starNum2;
					}
					// １スター条件適用ギリギリか.
					else {
						mStarNum = starNum1;
					}
				}
			}
			// タイム.
			else if( missionInfo.conditionType == GameManager.ConditionType.VS_SpeedFishingWeight ||
				missionInfo.conditionType == GameManager.ConditionType.VS_SpeedFishingNum ||
				missionInfo.conditionType == GameManager.ConditionType.VS_SpeedFishingLength ) {
				// ３スター条件適用ギリギリか.
				if( Singleton<StageFlow>.Instance.getGameTime() <= missionInfo.checkStarTime0 ) {
					// 最大星数.
					mStarNum = starNum3;
				}
				// ２スター条件適用ギリギリか.
				else if( Singleton<StageFlow>.Instance.getGameTime() <= missionInfo.checkStarTime1 ) {
					// Speed conditions rate on elapsed game time, so less time scores higher: time
					// <= checkStarTime0 gives 3 stars.
					mStarNum = starNum2;
				}
				// １スター条件適用ギリギリか.
				else {
					mStarNum = starNum1;
				}
			}
			// 最高金額.
			else if( missionInfo.conditionType == GameManager.ConditionType.VS_MaxWeight ) {
				if( Singleton<GameManager>.Instance.getRanking( 1 ) != 0 ) {
					// Lead in weight over the top-ranked NPC; here a tie with a threshold falls to
					// the lower star count because the comparisons are strict.
					float time = 0f;
					// 任意の魚の場合.
					if( missionInfo.targetFishName[ 0 ] == FishManager.FishType.Any ) {
						fishWeight = Singleton<NPCManager>.Instance.getTotalWeight( Singleton<GameManager>.Instance.getRanking( 1 ) - 1 );
						time = Singleton<PlayerManager>.Instance.getTotalWeight() - fishWeight;
					}
					// 任意の魚以外の場合.
					else {
						for( int count = 0; count < missionInfo.targetFishName.Length; count++ ) {
							// Each pass overwrites both values, so only the last target fish type
							// in the list decides the lead.
							fishWeight = Singleton<NPCManager>.Instance.getTotalWeight( Singleton<GameManager>.Instance.getRanking( 1 ) - 1, missionInfo.targetFishName[ count ] );
							time = Singleton<PlayerManager>.Instance.getTotalWeight( missionInfo.targetFishName[ count ] );
						}
						time -= fishWeight;
					}
					// ３スター条件適用ギリギリか.
					if( time > missionInfo.checkStarTime0 ) {
						// 最大星数.
						mStarNum = starNum3;
					}
					// ２スター条件適用ギリギリか.
					else if( time > missionInfo.checkStarTime1 ) {
						mStarNum = starNum2;
					}
					// １スター条件適用ギリギリか.
					else {
						mStarNum = starNum1;
					}
				}
			}
			// 最大長さ.
			else if( missionInfo.conditionType == GameManager.ConditionType.VS_MaxLength ) {
				// Same rating as weight but on maximum length, reusing fishWeight for the NPC's
				// length.
				if( Singleton<GameManager>.Instance.getRanking( 1 ) != 0 ) {
					float time = 0f;
					// 任意の魚の場合.
					if( missionInfo.targetFishName[ 0 ] == FishManager.FishType.Any ) {
						fishWeight = Singleton<NPCManager>.Instance.getMaxLength( Singleton<GameManager>.Instance.getRanking( 1 ) - 1 );
						time = Singleton<PlayerManager>.Instance.getMaxLength() - fishWeight;
					}
					// 任意の魚以外の場合.
					else {
						for( int count = 0; count < missionInfo.targetFishName.Length; count++ ) {
							fishWeight = Singleton<NPCManager>.Instance.getMaxLength( Singleton<GameManager>.Instance.getRanking( 1 ) - 1, missionInfo.targetFishName[ count ] );
							time = Singleton<PlayerManager>.Instance.getMaxLength( missionInfo.targetFishName[ count ] );
						}
						time -= fishWeight;
					}
					// ３スター条件適用ギリギリか.
					if( time > missionInfo.checkStarTime0 ) {
						// 最大星数.
						mStarNum = starNum3;
					}
					// ２スター条件適用ギリギリか.
					else if( time > missionInfo.checkStarTime1 ) {
						mStarNum = starNum2;
					}
					// １スター条件適用ギリギリか.
					else {
						mStarNum = starNum1;
					}
				}
			}
		}

		// コース種類取得.
		GameManager.CourseType courseType = Singleton<GameManager>.Instance.getCourseType();
		// 選択しているミッション数.
		int missionNum = Singleton<GameManager>.Instance.MissionNum;
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ) {
			// Previous star count is read before it is replaced; a value of 0 marks a first clear
			// and drives slot release, the coin bonus and the coin payout.
			mBeforeStar = Singleton<GameManager>.Instance.getStarNum( courseType, missionNum );
			// ミッション星取得.
			Singleton<GameManager>.Instance.setStarNum( courseType, missionNum, mStarNum );
		} else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) {
			mBeforeStar = Singleton<GameManager>.Instance.getVSStarNum( courseType, missionNum );
			// ミッション星取得.
			Singleton<GameManager>.Instance.setVSStarNum( courseType, missionNum, mStarNum );
		}

		// Lights the share-screen stars now, while mStarNum still holds the full count.
		for( int i = 0; i < mStarNum; i++ ) {
			mShareMissionClearStar[i].SetSprite( onStarFileName );
		}

		// Kept because the StarRotationChange methods count mStarNum down to 0 while lighting
		// stars.
		mSaveClearStarNum = mStarNum;
		
		// ミッションのスター累計を獲得していたら.
		if( mStarNum != 0 && Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ) {
			// ミッションの累計点を加算.
			int total = Singleton<GameManager>.Instance.GetMissionTotalPoint() + ( Bass3Define.MissionClearPointBase[mStarNum-1] + missionNum / 2 );
			int clear = Singleton<GameManager>.Instance.GetMissionTotalClear() + 1;
			Singleton<GameManager>.Instance.SetMissionTotalPoint( total );
			Singleton<GameManager>.Instance.SetMissionTotalClear( clear );
		}
		
		// Persists the new star count and totals before the animation starts.
		Singleton<GameManager>.Instance.Save();
		
		// アニメ開始.
		mState = StateType.StartScaleAnime;
		
		// ゲーム時間停止.
		Singleton<StageFlow>.Instance.IsTimeTimer = false;
		// NPC停止.
		Singleton<GameManager>.Instance.NpcPauseFlag = false;
		
		// === NCMB ===
		// イベント用プロフィールデータ送信.
		Singleton<NCMBEventManager>.Instance.SetProfileData( false );
		
		// Reset to -1 and set to the released slot number plus one only when a slot is released
		// below.
		Singleton<GameManager>.Instance.ClearMissionNum = -1;
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ) {
			// 1回クリアした時、次のミッションを解放.
			if( mBeforeStar == 0 ) {
				// Releases only the first unreleased slot, 10 for missions and 5 for VS, e.g.
				// slots 0 to 2 released releases slot 3 and sets ClearMissionNum to 4.
				for( int i = 0; i < 10; i++ ) {
					if( !Singleton<GameManager>.Instance.isCourseRelease( Singleton<GameManager>.Instance.getCourseType(), i ) ) {
						Singleton<GameManager>.Instance.setCourseRelease( Singleton<GameManager>.Instance.getCourseType(), i );
						Singleton<GameManager>.Instance.ClearMissionNum = i + 1;
						break;
					}
				}
			}
		} else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) {
			if( mBeforeStar == 0 ) {
				for( int i = 0; i < 5; i++ ) {
					if( !Singleton<GameManager>.Instance.isCourseRelease_VS( Singleton<GameManager>.Instance.getCourseType(), i ) ) {
						Singleton<GameManager>.Instance.setCourseRelease_VS( Singleton<GameManager>.Instance.getCourseType(), i );
						Singleton<GameManager>.Instance.ClearMissionNum = i + 1;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// スケールアニメ開始.
	/// </summary>
	private void StartScaleAnime() {
		// Starts the scale and alpha bounces together and parks the state in ScaleAnimeNow, which
		// Update does not advance.
		mMissionClear.GetComponent<ScaleBouncingAnimation>().StartAnimation();
		mMissionClear.GetComponent<SpriteAlphaBouncingAnimation>().StartAnimation();
		mState = StateType.ScaleAnimeNow;
		Singleton<SoundManager>.Instance.PlaySE( "jingSucceed" );
	}

	/// <summary>
	/// スケールアニメ終了.
	/// </summary>
	private void ScaleAnimeEnd() {
		// Activates the first three star objects, so mMissionStar needs at least three entries.
		for( int i = 0; i < starNum3; i++ ) {
			mMissionStar[ i ].SetActive( true );
		}
		mState = StateType.StarRotation00;
	}

	/// <summary>
	/// 星の回転開始00.
	/// </summary>
	private void StarRotation00() {
		// First spin uses the rotation settings already on the component; the StarRotationChange
		// method then reconfigures it.
		mMissionStar[ 0 ].GetComponent<RotationBouncingAnimation>().StartAnimation();
		mState = StateType.StarRotationNow00;
		mTime = 0f;
	}

	/// <summary>
	/// 星を回転させる前に画像を切り替え00.
	/// </summary>
	private void StarRotationChange00() {
		// Lights this star only while stars remain and counts one off, e.g. 2 stars lights stars 0
		// and 1 and leaves star 2 off.
		if( mStarNum > 0 ) {
			mMissionStar[ 0 ].GetComponent<tk2dSprite>().SetSprite( onStarFileName );
			mStarNum--;
		}
		// Second spin is 90 degrees in 0.05 seconds and names StarRotationEnd00 as its MethodName,
		// which is the step that moves on to the next star.
		mMissionStar[ 0 ].GetComponent<RotationBouncingAnimation>().RotationVector = new Vector3( 0, rotationVectorY, 0 );
		mMissionStar[ 0 ].GetComponent<RotationBouncingAnimation>().RotationTime = rotationTime;
		mMissionStar[ 0 ].GetComponent<RotationBouncingAnimation>().MethodName = "StarRotationEnd00";
		mMissionStar[ 0 ].GetComponent<RotationBouncingAnimation>().StartAnimation();
		mState = StateType.StarRotationNow00;
	}

	/// <summary>
	/// 星の回転終了00.
	/// </summary>
	private void StarRotationEnd00() {
		// Hands off to StarRotation01, which Update runs on the next frame.
		mState = StateType.StarRotation01;
	}

	/// <summary>
	/// 星の回転開始01.
	/// </summary>
	private void StarRotation01() {
		// Second star's spin; its change and end steps mirror star 0.
		mMissionStar[ 1 ].GetComponent<RotationBouncingAnimation>().StartAnimation();
		mState = StateType.StarRotationNow01;
	}

	/// <summary>
	/// 星を回転開始前に画像を切り替え01.
	/// </summary>
	private void StarRotationChange01() {
		// Lights star 1 only if a star is left after star 0 took one.
		if( mStarNum > 0 ) {
			mMissionStar[ 1 ].GetComponent<tk2dSprite>().SetSprite( onStarFileName );
			mStarNum--;
		}
		// Same 90 degree, 0.05 second spin, ending in StarRotationEnd01.
		mMissionStar[ 1 ].GetComponent<RotationBouncingAnimation>().RotationVector = new Vector3( 0, rotationVectorY, 0 );
		mMissionStar[ 1 ].GetComponent<RotationBouncingAnimation>().RotationTime = rotationTime;
		mMissionStar[ 1 ].GetComponent<RotationBouncingAnimation>().MethodName = "StarRotationEnd01";
		mMissionStar[ 1 ].GetComponent<RotationBouncingAnimation>().StartAnimation();
		mState = StateType.StarRotationNow01;
	}
	
	/// <summary>
	/// 星の回転終了01.
	/// </summary>
	private void StarRotationEnd01() {
		// Hands off to the third star.
		mState = StateType.StarRotation02;
	}

	/// <summary>
	/// 星の回転開始02.
	/// </summary>
	private void StarRotation02() {
		// Third star's spin; its change and end steps mirror star 0.
		mMissionStar[ 2 ].GetComponent<RotationBouncingAnimation>().StartAnimation();
		mState = StateType.StarRotationNow02;
	}
	
	/// <summary>
	/// 星を回転する前に画像を切り替え02.
	/// </summary>
	private void StarRotationChange02() {
		// Lights star 2 only for a three-star result.
		if( mStarNum > 0 ) {
			mMissionStar[ 2 ].GetComponent<tk2dSprite>().SetSprite( onStarFileName );
			mStarNum--;
		}
		// Same short spin, ending in StarRotationEnd02, which finishes the star sequence.
		mMissionStar[ 2 ].GetComponent<RotationBouncingAnimation>().RotationVector = new Vector3( 0, rotationVectorY, 0 );
		mMissionStar[ 2 ].GetComponent<RotationBouncingAnimation>().RotationTime = rotationTime;
		mMissionStar[ 2 ].GetComponent<RotationBouncingAnimation>().MethodName = "StarRotationEnd02";
		mMissionStar[ 2 ].GetComponent<RotationBouncingAnimation>().StartAnimation();
		mState = StateType.StarRotationNow02;
	}
	
	/// <summary>
	/// 星の回転終了02.
	/// </summary>
	private void StarRotationEnd02() {
		// Starts the Wait timer from 0 so mWaitTime is measured from the last star.
		mTime = 0f;
		mState = StateType.Wait;

		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ) {
			if( Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.MissionClearChallenge ) {
				// Event progress: MissionClearChallenge adds 1 per clear, VSMissionChallenge adds
				// vsPoint for VS missions only, and MissionEvaluationChallenge adds
				// evaluationPoint times the saved stars, e.g. 10 * 3 = 30.
				Singleton<GameManager>.Instance.AddEventData00( 1 );
			}
			if( Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.VSMissionChallenge ) {
				if( Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission ) {
					Singleton<GameManager>.Instance.AddEventData00( Singleton<GameManager>.Instance.GetMissionInformation.vsPoint );
				}
			}

			if( Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.MissionEvaluationChallenge ) {
				// Uses mSaveClearStarNum because mStarNum has been counted down by the star steps.
				Singleton<GameManager>.Instance.AddEventData00( Singleton<GameManager>.Instance.GetMissionInformation.evaluationPoint * mSaveClearStarNum);
			}
		}
		else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing ) {
		}
		
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ) {
			if( Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.VSMissionChallenge ) {
				if( Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission ) {
					// Sends event data only for the two events whose progress depends on mission
					// details.
					Singleton<NCMBEventManager>.Instance.SendEventData();
				}
			}
			
			if( Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.MissionEvaluationChallenge ) {
				Singleton<NCMBEventManager>.Instance.SendEventData();
			}
		}

		int num = Singleton<GameManager>.Instance.MissionNum;
		// First clear shows the bonus and coin count; the coins themselves are added in
		// CloseMissionClearAnime.
		if( mBeforeStar == 0 ) {
			for( int i = 0; i < mFastClearBonus.Length; i++ ) {
				mFastClearBonus[i].SetActive( true );
			}
			int number = Singleton<GameManager>.Instance.getMissionFastClearCoinNum( num );
			mCoinNum.text = number.ToString();
			Vector2 scale = Singleton<AppInfo>.Instance.ResolutionScale;
			// Places the coin label at -76 scaled by the vertical resolution factor.
			mCoinNum.transform.SetLocalPositionY( -76f * scale.y );
			if( Singleton<GameManager>.Instance.CurrentEvent == GameManager.EventType.AcquisitionCoinRace ) {
				// During AcquisitionCoinRace the first-clear coins also count toward the event.
				Singleton<GameManager>.Instance.AddEventData00( number );
			}
		} else {
			for( int i = 0; i < mFastClearBonus.Length; i++ ) {
				mFastClearBonus[ i ].SetActive( false );
			}
		}
	}

	/// <summary>
	/// 表示待ち.
	/// </summary>
	private void Wait() {
		// Same timer pattern as StartWait; the state changes once the summed time exceeds
		// mWaitTime.
		mTime += Time.deltaTime;
		if( mTime > mWaitTime ) {
			mTime = 0f;
			mState = StateType.MoveFishingLog;
		}
	}
	
	/// <summary>
	/// フィッシュログ画面へ移動.
	/// </summary>
	private void MoveFishingLog() {
		// The state is not changed here, so this runs every frame until the screen closes.
		float scaleX = Singleton<AppInfo>.Instance.ResolutionScale.x;

		// 一度クリア時の挙動.
		if( Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.Solo_Mission ) {
			mOkButton.SetActive( true );
		}
		// バトルミッション.
		else {
			// For non-solo missions the saved star count is published through ClearStarNum.
			Singleton<GameManager>.Instance.ClearStarNum = mSaveClearStarNum;
			mOkButton.SetActive( true );
		}
	}

	/// <summary>
	/// シェアボタンを押したとき.
	/// </summary>
	/// <returns>アニメーション.</returns>
	private IEnumerator TouchShareButton() {
		// テクスチャなどを非表示.
		mMissionClear.gameObject.SetActive( false );
		// Coroutine: hides the result view, shows the share view, shares, waits, then restores the
		// share objects and closes the screen.
		for( int i = 0; i < mMissionStar.Length; i++ ) {
			mMissionStar[i].gameObject.SetActive( false );
		}
		for( int i = 0; i < mFastClearBonus.Length; i++ ) {
			mFastClearBonus[i].SetActive( false );
		}

		mShareMissionClear.SetActive( true );

		for( int i = 0; i < mShareMissionClearStar.Length; i++ ) {
			mShareMissionClearStar[i].gameObject.SetActive( true );
		}

		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		mShareLogo.SetActive( true );
		mOkButton.SetActive( false );

		mTimeParent.SetActive( false );

		// フィルター非表示.
		filter.SetActive( false );

		// シェアする.
		Singleton<GameManager>.Instance.ShareAction();

		// WaitForSeconds uses scaled time, so the 2 second pause stretches or shrinks with
		// Time.timeScale.
		yield return new WaitForSeconds( 2f );

		// テクスチャなどを表示.
		mShareLogo.SetActive( false );
		// The OK button stays hidden because the screen closes right after.
		mOkButton.SetActive( false );

		mTimeParent.SetActive( true );

		mShareMissionClear.SetActive( false );

		for( int i = 0; i < mShareMissionClearStar.Length; i++ ) {
			mShareMissionClearStar[i].gameObject.SetActive( false );
		}

		CloseMissionClearAnime();
	}

	/// <summary>
	/// OKボタンを押したとき.
	/// </summary>
	private void TouchOkButton() {
		// Plays the button sound and then closes the screen.
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		CloseMissionClearAnime();
	}

	/// <summary>
	/// ミッションクリアの一連アニメを終了する.
	/// </summary>
	public void CloseMissionClearAnime() {
		// Coins are paid only when the mission had no stars before this clear, matching the bonus
		// shown in StarRotationEnd02.
		if( mBeforeStar == 0 ) {
			int num = Singleton<GameManager>.Instance.MissionNum;
			int number = Singleton<GameManager>.Instance.getMissionFastClearCoinNum( num );
			// お金追加.
			Singleton<GameManager>.Instance.AddPlayerMoney( number );
		}
		// ミッションログを開く.
		if( Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.Solo_Mission ) {
			// Solo missions and any type other than VS_Mission open the fish log; VS missions open
			// the battle log.
			m_FishLogGUI.OpenFishLog( FishLogGUI.OpenType.LandingState );
		} else if( Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission ) {
			m_BattleMissionLogGUI.OpenBattleMissionLog( BattleMissionLogGUI.OpenType.LandingState );
		} else {
			m_FishLogGUI.OpenFishLog( FishLogGUI.OpenType.LandingState );
		}
		// 魚の抵抗演出を消したいから.
		if( Singleton<FishManager>.Instance.FightFish ) {
			// The Unity object null check lets a destroyed FightFish count as absent.
			Singleton<FishManager>.Instance.FightFish.SetActive( false );
		}
		// 演出待ち画面を閉じる.
		m_LandingGUI.SetActive( false );
		// i_time_stop_note_00を非表示になるとプログレスバーが非表示になるので親を非表示に.
		gameObject.SetActive( false );
	}

	/// <summary>
	/// フィルターをフェードアウト.
	/// </summary>
	public void FadeOut() {
		// Tweens the filter alpha from 0 up to FilterAlphaRate with time 0, so it reaches the
		// target at once; ignoretimescale keeps it running when time is scaled.
		Hashtable ht = new Hashtable();
		ht.Add( "from", 0.0f );
		ht.Add( "to", Bass3Define.FilterAlphaRate );
		ht.Add( "time", 0.0f );
		ht.Add( "ignoretimescale", true );
		ht.Add( "oncompletetarget", gameObject );
		ht.Add( "onupdate", "UpdateFade" );
		ht.Add( "oncomplete", "CompleteFadeOut" );
		iTween.ValueTo( gameObject, ht );

		// Shows the filter object the tween is applied to.
		filter.SetActive( true );
	}
	
	/// <summary>
	/// フィルターを更新.
	/// </summary>
	/// <param name="alpha">An 値.</param>
	private void UpdateFade( float alpha ) {
		// Color is a struct, so the alpha is changed on a copy and the whole color is written
		// back.
		Color c = filter.GetComponent<Renderer>().material.color;
		c.a = alpha;

		filter.GetComponent<Renderer>().material.color = c;
	}

	/// <summary>
	/// NPC用データを保存.
	/// </summary>
	/// <param name="data">データ.</param>
	public void SetNpcData(int data){
		// Lets other code set the opponent fish count; Init's VS_FishNum branch may add to or
		// replace it.
		fishNum = data;
	}

	/// <summary>
	/// NPC用データを保存.
	/// </summary>
	/// <param name="data">データ.</param>
	public void SetNpcData(float data){
		// Lets other code set the opponent weight or length; Init's weight and length branches
		// replace it.
		fishWeight = data;
	}
}
