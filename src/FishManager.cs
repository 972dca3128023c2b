/*
 * Keeps a registry of spawned Fish and SchoolChild objects and runs the lure-and-bite selection
 * for them. Each frame, Update refreshes wide-sonar icons while a casting camera is active. It
 * then advances the nearFishSearch phase machine, which calls fishStateCheck on active fish and
 * locks onto the first one that reaches Noticed or Interest. While the stage timer runs, it also
 * ticks every SchoolChild. addAppealPoint raises each active fish's appeal through the shared
 * mDistanceRate and mHeightRangeRate that AppealPointRateSetting writes just before use.
 * ChangeFishActive and InitChangeFishActive switch fish on and off by per-type time probabilities,
 * and the searcher methods place the nearest matching fish on minimap icons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 指定階層内のオブジェクトをコントロールするクラス
/// </summary>
public class FishManager : Singleton<FishManager>
{
	/// <summary>
	/// GameObject of the fish picked by nearFishSearch; it is cleared in the Init phase and set in
	/// CheckAppealPoint.
	/// </summary>
	private GameObject mFishTarget;
	/// <summary>
	/// Scratch list that SonarIconUpdate fills, sorts and clears within a single call, so it is
	/// empty between calls.
	/// </summary>
	private List<FishDistInfo> mFishDistInfoList = new List<FishDistInfo>();

	/// <summary>
	/// Values are cast to int to index FishGenerationInfo.TimeGenerationList, so the order must
	/// match that data. SonarIconUpdate uses Num as the type of placeholder entries for destroyed
	/// fish.
	/// </summary>
	public enum FishType : int 
	{
		GiantTrevally = 0,
		BluefinTrevally,
		BlackJack,
		MahiMahi,
		WhiteTrevally,
		BluefinTuna,
		YellowfinTuna,
		BigeyeTuna,
		BlueMarlin,
		SwordFish,
		StripedMarlin,
		SailFish,
		BlackMarlin,
		GreaterAmberjack,
		AmberJack,
		SkipJackTuna,
		Barracuda,
		NapoleonFish,
		RedEmperor,
		BluestripeSnapper,
		Tarpon,
		GiantGrouper,
		Grouper,
		SpangledEmperor,
		BlacktipGrouper,
		BatFish,
		ReefShark,
		BlueShark,
		HammerHead,
		BullShark,
		GreatWhiteShark,
		TigerShark,
		Num,
	    Any,
	}

	/// <summary>
	/// Phases of nearFishSearch. No case handles Fight, so the machine stays there until
	/// resetAppealPoint or a loss of interest sets Init again.
	/// </summary>
	public enum FishSelectPhase : int
	{
		Wait = 0,
		Init,
		CheckAppealPoint,
		FishSetting,
		CheckFishState,
		Fight,
	}

	const float FishViewAngle = 15.0f;	// 仮のサカナが向いているものから調べる範囲

	// 仮の仕様
	const int MonsterCorrection = 3;
	const int BigCorrection		= 2;
	const int MiddleCorrection	= 1;
	private bool mIsLargeJump = false;


	/// <summary>
	/// The ordinal of each value is used as a bit position in the masks below, so inserting values
	/// before LineBreak would shift which states the masks match.
	/// </summary>
	public enum HookOffState : int
	{
		None = 0,
		HookOff,
		HookOffRetry,
		LineBreak,
		LineBreakImpossible,
		LineBreakSizeOver,
		Num
	}

	/// <summary>
	/// Bits 3, 4 and 5 give 8|16|32 = 56. The result is stored as a HookOffState even though it is
	/// no enum member, and LineBreakActive tests against it. For example, LineBreakSizeOver (5)
	/// gives 1&lt;&lt;5 = 32 and 56&amp;32 != 0, so it counts as a line break; HookOff (1) gives 2
	/// and 56&amp;2 = 0.
	/// </summary>
	const HookOffState LineBreakMask = (HookOffState)( ( 1 << (int)HookOffState.LineBreak ) | ( 1 << (int)HookOffState.LineBreakImpossible ) | ( 1 << (int)HookOffState.LineBreakSizeOver ) );
	/// <summary>
	/// Bits 4 and 5 give 16|32 = 48, the line-break states without plain LineBreak;
	/// IsNotReturnLineBreak tests against this mask.
	/// </summary>
	const HookOffState NotReturnLineBreakMask = (HookOffState)( ( 1 << (int)HookOffState.LineBreakImpossible ) | ( 1 << (int)HookOffState.LineBreakSizeOver ) );
	FishRangeBox mFishRangeBox;

	/// <summary>
	/// Read only through the two mask checks in this class; its ordinal must stay below 32 for the
	/// shift in those checks.
	/// </summary>
	public HookOffState HookOffStatus;

	[SerializeField] private HitBoxCollision m_HitBoxCollision = null;
	[SerializeField] private LureAction m_LureAction = null;
	[SerializeField] private tk2dSprite m_MiniMapSprite = null;
	/// <summary>
	/// Minimap icons for the searcher. BigBassSearcherEffectOut indexes one per randomIndex slot,
	/// so the array needs at least 10 entries.
	/// </summary>
	[SerializeField] private GameObject[] m_MoreBigSizeIcon = null;

	/// <summary>
	/// Quarter counter for ChangeFishActive. Start sets it to 1, and it cycles 1, 2, 3, 4, then
	/// back to 1.
	/// </summary>
	private int mFishChangeCount = 0;
	/// <summary>
	/// Keep this equal to randomIndex.Length, since the icon loops use both bounds on the same
	/// slots.
	/// </summary>
	const int BigSearcherIconMax = 10;	// バスサーチャー発動時における、ビッグサイズ最大表示数
	/// <summary>
	/// Value to which Update reloads mFishActiveTimer once that timer reaches zero or below.
	/// </summary>
	const float FishActiveCheckTime = 0.5f;
	const float SonarUpdateTime = 1.5f;

	// クラス外からルアー取得必要なため、ゲッター、セッタを使用
	public GameObject Summary
	{
		get{return m_Summary;}
		set{m_Summary = value;}
	}
	/// <summary>
	/// Parent of the placed fish. Its child count becomes TotalFishNum, so it must be assigned
	/// before ChangeFishActive or InitChangeFishActive runs.
	/// </summary>
	private GameObject m_Summary = null;
	/// <summary>
	/// Fish being fought, set through FightFish. The life and tension getters return -1 when it is
	/// missing or has no Fish component.
	/// </summary>
	private GameObject m_FightFish = null;
	private bool mIsFighting = false;					// 魚とファイト中:true, 魚とファイト中でない:false
	private bool mIsJump = false;						// ジャンプ中:true, ジャンプ中でない:false
	private bool mIsJumpLookAt = true;					// ジャンプ中に視点切り替え
	private bool mBiteDownWaitFlag = false;
	private bool mIsDebugTensionGauge = true;
	private bool mIsDebugSearch = false;
	private float m_ReelOutSpd;
	/// <summary>
	/// Set true by the first successful notice roll in fishStateCheck. While it is true, further
	/// rolls neither change any fish's state nor decay its appeal; it is cleared when a fish loses
	/// interest from over-appeal.
	/// </summary>
	private bool m_NoticeProbabilityFlag = false;
	/// <summary>
	/// Registry of fish; the position in this list is the fish index used by the sonar, the
	/// searcher icons and the player's TargetFishNum. Entries can turn null when a Fish is
	/// destroyed, hence the checks, and NoneFishClear compacts the list, which shifts later
	/// indices.
	/// </summary>
	private List<Fish> mFishList = new List<Fish>();
	/// <summary>
	/// Every index that matched the searcher type, unsorted and untrimmed, unlike mMoreBig.
	/// </summary>
	private List<int>	mMoreBigSizeFishIndex;
	/// <summary>
	/// Per-fish distance coefficient written by AppealPointRateSetting and read by addAppealPoint
	/// straight afterwards; fishStateCheck also zeroes it.
	/// </summary>
	private float mDistanceRate = 1.0f;
	/// <summary>
	/// Height factor multiplied into each appeal gain; AppealPointRateSetting sets it to 3.0.
	/// </summary>
	private float mHeightRangeRate = 1.0f;
	public bool BiteDownWaitFlag
	{
		get{return mBiteDownWaitFlag;}
		set{mBiteDownWaitFlag = value;}
	}
	public bool NoticeProbabilityFlag	{
		get{return m_NoticeProbabilityFlag;}
		set{m_NoticeProbabilityFlag = value;}
	}
	private RodButtonGUI mRodButtonGUI = null;
	private List<SchoolChild> mSchoolChild = new List<SchoolChild>();
	/// <summary>
	/// Gate for target selection: only while it is true does CheckAppealPoint store a new target,
	/// and a loss of interest from over-appeal sets it back to true.
	/// </summary>
	private	bool mIsFishSearch = true;					// 魚特定の処理をする間はfalse, 終了したらtrue

	/// <summary>
	/// One slot per minimap icon, holding an mFishList index or -255 to mark an empty slot; the
	/// length must match BigSearcherIconMax.
	/// </summary>
	private int[] randomIndex = { -255, -255, -255, -255, -255,-255, -255, -255, -255, -255};

	[System.Serializable]
	public class BigSizeFishList
	{
		public int index;
		public float len;
	}
	private List<BigSizeFishList>	mMoreBig;

	/// <summary>
	/// Sonar record for one fish; null registry entries use placeholder values instead.
	/// </summary>
	public struct FishDistInfo
	{
		/// <summary>
		/// Distance from the cast point, truncated to int; placeholders use 9999 so that sorting
		/// puts them after real fish.
		/// </summary>
		public int dist;
		public int index;
		public FishType type;
		public SchoolChild.SizeType sizeType;
		public bool isBoss;
	}

// ▲ここまでメンバ変数

	void Awake()
	{
		// 魚ターゲットのアピール度表示
		if( Singleton<DebugManager>.Instance.DebugParams.isDebuglureFishPointrDisp )
		{
			// The debug parent is created only if the flag is on at Awake; addAppealPoint later
			// looks for its "Canvas" child when the same flag is on.
			m_ApeealFishPointInstanti = (GameObject)Instantiate( m_ApeealFishPointParent );
		}

		// The as-cast yields null if an asset is missing or of another type; the FishExcelData and
		// FishGenerationInfo properties then return null.
		m_FishExcelData = Resources.Load( "Data/FishInfo" ) as FishExcelData;
		mFishGenerationInfo = Resources.Load("Data/FishGenerationInfo") as FishGenerationExcelData;
	}

	void Start()
	{
		// These lists are built in Start, not at declaration, so ItemBassSearcher and
		// BigBassSearcherEffectOut must not run before Start.
		mMoreBigSizeFishIndex = new List<int>();
		mMoreBig = new List<BigSizeFishList>();
		// Starting at 1 makes the first ChangeFishActive pass cover the first quarter of the list.
		mFishChangeCount = 1;
	}

	/// <summary>
	/// Count of active fish per map slot, matched by FishGenerationInfo type against
	/// GetFreeMapInfoPoint().FishType[slot]; it is updated only in debug mode.
	/// </summary>
	[System.NonSerialized]
	public int[] FishActiveNum = new int[8];

	/// <summary>
	/// Elapsed-minute threshold for ChangeFishActive; each pass that gets through moves it 15
	/// beyond the current time.
	/// </summary>
	private int mFishTimeMinutes = 15;

	void Update()
	{
		// The timer is reloaded here and counted down below.
		if( mFishActiveTimer <= 0.0f )
		{
			mFishActiveTimer = FishActiveCheckTime;
		}

		// Sonar icons refresh only while the casting or cast-point camera is active.
		if( Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.CastingCamera) ||
			Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.CastPointCamera) )
		{
			// ソナーアイコン更新
			SonarIconUpdate();
		}
		mSonarTimer = SonarUpdateTime;

		// Target selection runs every frame, even when the early return below stops the stage
		// timer work.
		nearFishSearch();

		mFishActiveTimer -= Time.deltaTime;
		mSonarTimer-=Time.deltaTime;

		// ターゲットのアピール度をデバッグ表示
		if( Singleton<DebugManager>.Instance.DebugParams.isDebuglureFishPointrDisp )
		{
			for( int i=0; i<mFishList.Count; i++ )
			{
				if( mFishList[i] )
				{
					Fish temp = mFishList[i].GetComponent<Fish>();
					if( temp.AppealPoint != 0.0f )
					{
						Text appeal = temp.FishPointDebug.GetComponent<Text>();

						Vector3 pos = Singleton<PlayerManager>.Instance.CurrentEquipLure.transform.position;
						pos.y = 0.0f;
						Vector3 fishPos = temp.gameObject.transform.position;
						fishPos.y = 0.0f;
						// Flattens both positions to y = 0 so the label shows horizontal distance,
						// the same measure fishStateCheck uses.
						appeal.text = "距離:"+(pos - fishPos).magnitude.ToString("F2")+"\nアピール:"+temp.AppealPoint.ToString("F2");

						// 位置をルアーから少し上に。
						appeal.rectTransform.gameObject.transform.position = temp.gameObject.transform.position;
						float posY = appeal.rectTransform.gameObject.transform.position.y;
						appeal.rectTransform.gameObject.transform.SetPositionY( posY + 0.15f);
						appeal.rectTransform.gameObject.transform.SetLocalScaleX(0.3f);
						appeal.rectTransform.gameObject.transform.SetLocalScaleY(0.3f);
						appeal.rectTransform.gameObject.transform.SetLocalScaleZ(0.3f );
						// mUnderFightCamera here still holds the value fetched on the previous
						// frame, because it is refreshed further down in this method.
						if(Singleton<PlayerManager>.Instance.Player.CurrentPhase == Player.Phase.WaitRitriave &&
							mUnderFightCamera != null && mUnderFightCamera.gameObject.activeSelf && IsFighting == false)
						{
							appeal.gameObject.SetActive(true);
						}
						else
						{
							appeal.gameObject.SetActive(false);
						}
					}
				}
			}
		}

		// Looked up again every frame; it is null when that camera type is not available.
		mUnderFightCamera = (UnderwaterFightCamera)Singleton<StageCameraManager>.Instance.GetCameraBase(StageCameraManager.CameraType.UnderwaterFightCamera);
		if(mUnderFightCamera != null && mUnderFightCamera.gameObject.activeSelf)
		{
			// The label is created once, under mTargetFishCanvas, and reused on later frames.
			if(mTargetFishLabel == null)
			{
				string path = "NPC/ItemEffectText";
				mTargetFishLabel = Instantiate(Resources.Load<GameObject>(path), mTargetFishCanvas.position, mTargetFishCanvas.rotation);
				mTargetFishLabel.transform.parent = mTargetFishCanvas;
				mTargetFishLabel.transform.SetLocalScaleX(0.1f);
				mTargetFishLabel.transform.SetLocalScaleY(0.1f);
				mTargetFishLabel.transform.SetLocalScaleZ(0.1f);
				mTargetFishLabel.GetComponent<Text>().text = "Target";
			}
		}

		// The target label follows the player's target fish only while ItemManager reports
		// ItemFlag02 and the player is waiting to retrieve under the fight camera; otherwise it is
		// hidden.
		if(Singleton<ItemManager>.Instance.FlagCheck(ItemManager.ItemFlag02) &&
			mTargetFishLabel != null)
		{
			if(Singleton<PlayerManager>.Instance.Player.CurrentPhase == Player.Phase.WaitRitriave &&
				mUnderFightCamera != null && mUnderFightCamera.gameObject.activeSelf && IsFighting == false
				&& Singleton<StageCameraManager>.Instance.RewardsUnderwaterFightCamera.GetPhase() != UnderwaterFightCamera.Phase.HookOffMove)
			{
				int index = Singleton<PlayerManager>.Instance.Player.TargetFishNum;
				// -1 means no target, and the label then keeps its previous position and
				// visibility.
				if(index != -1)
				{
					var pos = getFishGameObject(index).gameObject.transform.position;
					mTargetFishLabel.transform.SetPositionX(pos.x);
					mTargetFishLabel.transform.SetPositionY(pos.y + 0.15f);
					mTargetFishLabel.transform.SetPositionZ(pos.z);
					mTargetFishLabel.SetActive(true);
				}
			}
			else if(mTargetFishLabel != null)
			{
				mTargetFishLabel.SetActive(false);
			}
		}
		else if(mTargetFishLabel != null)
		{
			mTargetFishLabel.SetActive(false);
		}

		// SchoolChild updates pause whenever the stage timer is not running.
		if( !Singleton<StageFlow>.Instance.IsTimeTimer )
		{
			return;
		}

		for (int i = 0; i < mSchoolChild.Count; i++)
		{
			// The implicit bool of a UnityEngine.Object is false for destroyed objects, so this
			// skips dead entries as well as nulls.
			if (mSchoolChild[i] == false) continue;
			if (mSchoolChild[i].enabled == false) continue;
			if (mSchoolChild[i].gameObject.activeInHierarchy == false) continue;
			mSchoolChild[i].GameUpdate();
		}
	}

	// アクティブ設定の判定時間が15分区切りで一度だけ呼ばれる
	public void ChangeFishActive()
	{
		// Algebraically currentTime = getTimeIndex() + 5 - GetStartTime(). Multiplying it by 60
		// and adding the timer count gives elapsed minutes; for example, currentTime 1 and a count
		// of 20 give temp = 80.
		int initTime	= Singleton<GameManager>.Instance.GetMissionInformation.startTimeHour - 5;
		int currentTime = Singleton<GameManager>.Instance.GetMissionInformation.startTimeHour + (Singleton<StageFlow>.Instance.getTimeIndex() - initTime) - Singleton<GameManager>.Instance.GetStartTime();
		int temp = (int)Singleton<StageFlow>.Instance.getTimesCountTimer();
		temp += currentTime * 60;

		// 15分たったら魚のアクティブ状態を更新する
		if( temp <= mFishTimeMinutes )
		{
			return;
		}
		TotalFishNum = m_Summary.transform.childCount;
		// インスペクタからすべてのアクティブ状態にできる場合はすべて有効化する
		if( Singleton<DebugManager>.Instance.DebugParams.IsAllFishActive )
		{
			for( int index=0; index<mFishList.Count; index++ )
			{
				if( mFishList[index] == null ) continue;
				mFishList[index].gameObject.SetActive( true );
			}
		}
		// アクティブ時間の処理
		else
		{
			mFishTimeMinutes = temp + 15;
			// The range runs from Count*0.25*(1-c) to Count*0.25*c. With 40 fish, c = 1 covers
			// 0..9; c = 2 covers -10..19, so in effect 0..19; c = 3 covers 0..29; and c = 4 covers
			// 0..39. Each pass therefore re-rolls every fish from the start of the list up to the
			// current quarter.
			for( int index=  (int)((float)mFishList.Count  * (0.25f  * (1-mFishChangeCount)));
				 index < (int)((float)mFishList.Count  * (0.25f  * mFishChangeCount)); 
				 index++ )
			{
				// Skips the negative indices that the start formula gives once the counter is 2 or
				// more.
				if(mFishList.Count <= index || 0 > index)
				{
					continue;
				}
				else if( mFishList[index] == null ) continue;

				// The state before the re-roll, which the debug counters need in order to see a
				// change.
				bool preActive = false;
				preActive = mFishList[index].gameObject.activeInHierarchy;

				if( mFishList[ index ] )
				{
					// Fish being wound in, bosses and fish being pulled in keep whatever state
					// they have.
					if( mFishList[ index ].isBaitWinding ||
						mFishList[ index ].IsBoss ||
		                mFishList[ index ].IsPullIn )
					{
						continue;
					}
					int activeProbability;

					int rndResult = Utility.Random( 0, 100 );

					// The appearance rate is looked up by fish type against the end time; the fish
					// becomes active when the roll is below it.
					activeProbability = FishGenerationInfo.TimeGenerationList[(int)mFishList[index].getFishType()].GetTimeProbability(Singleton<GameManager>.Instance.GetEndTime());

					// Fish flagged for size correction use the mission-assist probability instead
					// of the time table.
					if(mFishList[ index ].IsSizeCorrection)
					{
						activeProbability = Singleton<DefineTable>.Instance.FishParame.MissionAssist_AssistAppearanceProbability;
					}

					mFishList[ index ].gameObject.SetActive( rndResult < activeProbability );

					// 生成数更新
					if( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode )
					{
						// プレイヤーがいる時は生成数のカウントさせない
						if( mFishList[index].gameObject.activeInHierarchy == false )
						{
							// 有効状態からアクティブ状態に変わった場合のみカウント
							if( preActive )
							{
								for( int mapNum=0; mapNum<FishActiveNum.Length; ++mapNum )
								{
									if( mFishList[index].getFishType() == Singleton<GameManager>.Instance.GetFreeMapInfoPoint().FishType[mapNum] )
									{
										FishActiveNum[mapNum]--;
										break;
									}
								}
							}
						}
						else
						{
							for( int mapNum=0; mapNum<FishActiveNum.Length; ++mapNum )
							{
								// アクティブ10匹しか出現していなかったため、if文の条件にpreActiveの反対verを入れる
								if( mFishList[index].getFishType() == Singleton<GameManager>.Instance.GetFreeMapInfoPoint().FishType[mapNum] && !preActive )
								{
									FishActiveNum[mapNum]++;
									break;
								}
							}
						}
					}
				}
			}
			// After 4 the counter wraps to 1, so the next pass covers only the first quarter
			// again.
			mFishChangeCount++;
			if(mFishChangeCount >= 5 )
			{
				mFishChangeCount = 1;
			}
		}

	}

	// ステージ開始時の各魚OBJのアクティブ判定処理(ステージ起動時だけ呼ばれる)
	public void InitChangeFishActive()
	{
		// Unlike ChangeFishActive, this rolls every fish once, without any time gate or quarter
		// range.
		TotalFishNum = m_Summary.transform.childCount;
		// インスペクタからすべてのアクティブ状態にできる場合はすべて有効化する
		if( Singleton<DebugManager>.Instance.DebugParams.IsAllFishActive )
		{
			for( int index=0; index<mFishList.Count; index++ )
			{
				mFishList[index].gameObject.SetActive( true );
			}
		}
		// アクティブ時間の処理
		else
		{
			// Bosses and fish being wound in or pulled in are skipped here as well.
			for( int index=0; index<mFishList.Count; index++ )
			{
				if(mFishList.Count <= index || 0 > index)
				{
					continue;
				}

				bool preActive = false;
				preActive = mFishList[index].gameObject.activeInHierarchy;

				if( mFishList[ index ] )
				{
					if( mFishList[ index ].isBaitWinding ||
						mFishList[ index ].IsBoss ||
		                mFishList[ index ].IsPullIn )
					{
						continue;
					}
					int activeProbability;

					int rndResult = Utility.Random( 0, 100 );

					activeProbability = FishGenerationInfo.TimeGenerationList[(int)mFishList[index].getFishType()].GetTimeProbability(Singleton<GameManager>.Instance.GetEndTime());

					if(mFishList[ index ].IsSizeCorrection)
					{
						activeProbability = Singleton<DefineTable>.Instance.FishParame.MissionAssist_AssistAppearanceProbability;
					}

					mFishList[ index ].gameObject.SetActive( rndResult < activeProbability );

					// 生成数更新
					if( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode )
					{
						// プレイヤーがいる時は生成数のカウントさせない
						if( mFishList[index].gameObject.activeInHierarchy == false )
						{
							// Only activations are counted. FishActiveNum is not reset here, so
							// the counts add to any values already stored.
							continue;
						}
						else
						{
							for( int mapNum=0; mapNum<FishActiveNum.Length; ++mapNum )
							{
								if( mFishList[index].getFishType() == Singleton<GameManager>.Instance.GetFreeMapInfoPoint().FishType[mapNum] )
								{
									FishActiveNum[mapNum]++;
									break;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Linear scan that returns true on the first non-null fish of the given type.
	/// </summary>
	public bool checkFindFish( FishType type )
	{
		bool ret = false;

		for( int index=0; index<mFishList.Count; index++ )
		{
			FishType temp = type;
			if( mFishList[index] == null ) continue;
			if( mFishList[index].getFishType() == temp )
			{
				ret = true;
				break;
			}
		}

		return ret;
	}

	/// <summary>
	/// Returns the first index in list order, not the nearest, of an uncaught fish within len of
	/// m_CastPoint, or -1 if there is none.
	/// </summary>
	public int checkLenghFindFish( float len )
	{
		int ret = -1;

		for( int index=0; index<mFishList.Count; index++ )
		{
			if( mFishList[index] != null && 
			   !mFishList[index].GetComponent<Fish>().IsFished )
			{
				float distance = Vector3.Distance( m_CastPoint.transform.position, mFishList[index].transform.position );
				if( distance <= len )
				{
					ret = index;
					break;
				}
			}
		}

		return ret;
	}

	/// <summary>
	/// With no break, the last fish whose forward ray hits the FishBox layer within rayDist wins; a
	/// debug ray is drawn for every fish checked.
	/// </summary>
	public int checkRayFindFish( float rayDist )
	{
		int ret = -1;
		for( int index=0; index<mFishList.Count; index++ )
		{
			if( mFishList[index] != null && 
			   !mFishList[index].GetComponent<Fish>().IsFished )
			{
				Vector3 forward = mFishList[index].transform.forward;
				Ray ray = new Ray( mFishList[index].transform.position, forward );
				RaycastHit hit;
				if( Physics.Raycast( ray, out hit, rayDist, 1<<LayerMask.NameToLayer( "FishBox" ) ) )
				{
					ret = index;
				}

				Debug.DrawRay( ray.origin, ray.direction, Color.blue );
			}
		}

		return ret;
	}

	/// <summary>
	/// First uncaught fish flagged as a box fish, or -1.
	/// </summary>
	public int checkFishBox()
	{
		int ret = -1;

		for( int index=0; index<mFishList.Count; index++ )
		{
			if( mFishList[index] != null && 
				!mFishList[index].IsFished &&
				mFishList[index].IsBoxFish )
			{
				ret = index;
				break;
			}
		}

		return ret;
	}

	/// <summary>
	/// Only the first uncaught box fish is examined because of the break below. It is returned only
	/// if it lies farther than MinTargetRange from the boat; otherwise the result is -1, even if
	/// later fish would qualify.
	/// </summary>
	public int checkFishBoxRange()
	{
		int ret = -1;

		for( int index = 0; index < mFishList.Count; index++ )
		{
			if( mFishList[ index ] != null &&
				!mFishList[ index ].IsFished &&
				mFishList[ index ].IsBoxFish )
			{
				Vector3 vLen = mFishList[ index ].transform.position - Singleton<PlayerManager>.Instance.Player.GetBoatPos();
				float len = vLen.magnitude;
				if( len > Bass3Define.MinTargetRange )
				{
					ret = index;
				}
				break;
			}
		}

		return ret;
	}

	/// <summary>
	/// -1 gives false; any other index is not bounds-checked, so callers must pass a valid index or
	/// -1.
	/// </summary>
	public bool checkFishBox( int index )
	{
		bool ret = false;

		if( index != -1 )
		{
			if( mFishList[ index ] != null )
			{
				if( mFishList[ index ].IsBoxFish )
				{
					ret = true;
				}
			}
		}

		return ret;
	}

	public void ItemBassSearcher()
	{
		// 関数の最初で初期化処理
		BigBassSearcherEffectOut();

		// Entries are used without null checks, which relies on NoneFishClear having just removed
		// the nulls.
		for( int i=0; i<mFishList.Count; i++ )
		{
			// サカナのサイズを調べる
			SchoolChild.SizeType sizeType = mFishList[i].GetComponent<Fish>().SizeType;
			// ビックサイズかどうか
			FishType type = (FishType)Singleton<ItemManager>.Instance.BigFishSearcherTargetIndex;
			// playerとの距離を調べる
			float dist = Vector3.Distance( mFishList[i].gameObject.transform.position, Singleton<PlayerManager>.Instance.Player.gameObject.transform.position );
			// Every fish of the searcher's target type matches, whatever its size.
			if( mFishList[i].getFishType() == type )
			{
				BigSizeFishList temp = new BigSizeFishList();
				temp.index = i;
				temp.len = dist;
				mMoreBig.Add(temp);

				mMoreBigSizeFishIndex.Add(i);

			}
		}

		// プレイヤー位置から近い順に記憶する
		sortFishLen();

		// 最大まで絞って描画する
		if( mMoreBig.Count >= BigSearcherIconMax)
		{
			for( int i = mMoreBig.Count - 1; i>=BigSearcherIconMax; i-- )
			{
				mMoreBig.RemoveAt(i);
			}
		}

		// Slots beyond the match count keep the -255 written during the reset, so their icons stay
		// hidden.
		for(int i = 0; i< mMoreBig.Count; i++)
		{
			randomIndex[i]  = mMoreBig[i].index;
		}

		// ミニマップUI表示位置更新
		Vector2 mapSize = m_MiniMapSprite.GetBounds().size;
		Vector2 rsl = Singleton<AppInfo>.Instance.NativeResolution;
		// The ratio is the sprite size over the native resolution, times the sprite scale; for
		// example, 200 / 1000 * 1 = 0.2. World x maps to icon x and world z to icon y, each scaled
		// by the per-course rate and negated, so world x 50 with rate 1 lands at -10.
		float mapRatioX = mapSize.x / rsl.x * m_MiniMapSprite.scale.x;
		float mapRatioY = mapSize.y / rsl.y * m_MiniMapSprite.scale.y;
		for( int i=0; i<BigSearcherIconMax; i++ )
		{
			if(randomIndex[ i ] != -255)
			{
				m_MoreBigSizeIcon[i].transform.localPosition = new Vector3(
					mFishList[ randomIndex[ i ] ].transform.position.x * Bass3Define.MapAdjustRate[(int)Singleton<GameManager>.Instance.getCourseType(), 0] * -mapRatioX,
					mFishList[ randomIndex[ i ] ].transform.position.z * Bass3Define.MapAdjustRate[(int)Singleton<GameManager>.Instance.getCourseType(), 1] * -mapRatioY,
					m_MoreBigSizeIcon[ i ].transform.localPosition.z );
					// Only slots holding a fish are shown; the reset at the start hid all the
					// others.
					m_MoreBigSizeIcon[ i ].SetActive( true );
			}
		}
	}

	private void sortFishLen()
	{
		// 距離の近い順に並び替え
		mMoreBig.Sort( ( a, b ) =>
		{
			// Lengths are truncated before subtracting, so 3.2 and 3.9 compare as equal, and
			// List.Sort does not keep the order of equal keys.
			return (int)a.len - (int)b.len;
		} );
	}

	/// <summary>
	/// Resets every searcher slot and hides its icon, then compacts the registries, so later
	/// searches index the compacted list.
	/// </summary>
	public void BigBassSearcherEffectOut()
	{
		mMoreBigSizeFishIndex.Clear();
		mMoreBig.Clear();
		for( int i=0; i<randomIndex.Length; i++ )
		{
			randomIndex[i] = -255;
			m_MoreBigSizeIcon[i].SetActive( false );
		}

		FishManager.Instance.NoneFishClear();
	}

	/// <summary>
	/// Hides an icon once its fish is destroyed; Unity's == null is true for destroyed objects.
	/// </summary>
	public void BigBassSearcherHideIcon()
	{
		for( int i=0; i<BigSearcherIconMax; i++ )
		{
			if(randomIndex[ i ] != -255 && mFishList[ randomIndex[ i ] ] == null)
			{
				m_MoreBigSizeIcon[i].SetActive( false );
			}
		}
	}

	/// <summary>
	/// プレイヤーから距離が近いサカナはアクティブに切る（毎フレーム呼びたい）
	/// </summary>
	public void fishActiveConfig()
	{
		// Distance is measured from the boat, and the fish being fought and fish already caught
		// are left as they are.
		Vector3 playerPos = BoatManager.Instance.getPosition();

		for( int index=0; index<mFishList.Count; index++ )
		{
			if( mFishList[index] != null )
			{
				// すでにヒットしてファイトしているサカナの場合はスキップする
				if( m_FightFishGameObject == mFishList[index] ) continue;

				if( mFishList[index].GetComponent<Fish>().IsFished == false )
				{
					float dist = Vector3.Distance( playerPos, mFishList[index].transform.position );

					// デバッグ時は閾値が変更される
					float activeDistance = Bass3Define.FishActiveDistance + Singleton<DebugManager>.Instance.DebugParams.isDebugFishingPointActiveDistance;
					if( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode ) {
						if( dist <= activeDistance )
						{
							mFishList[index].gameObject.SetActive( true );
						}
						else
						{
							mFishList[index].gameObject.SetActive( false );
						}
					}
					else
					{
						if( dist <= Bass3Define.FishActiveDistance )
						{
							mFishList[index].gameObject.SetActive( true );
						}
						else
						{
							mFishList[index].gameObject.SetActive( false );
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// ソナー用アイコン更新
	/// </summary>
	public void SonarIconUpdate()
	{
		// Nothing is recorded or shown in preview.
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Preview)
		{
			return;
		}

		Vector3	castPointPosition = Singleton<PlayerManager>.Instance.Player.Cast_Point.transform.position;		

		// new FishDistInfo() zeroes every field, so when no boss exists, bossDistInfo points at
		// index 0 with type GiantTrevally.
		FishDistInfo fishDistInfo, bossDistInfo;		//そのまま記録しておく構造体
		bossDistInfo = new FishDistInfo();

		var fishListCount = mFishList.Count;
		for( int index=0; index < fishListCount ; index++ )
		{
			if( mFishList[index] != null )
			{
				if( mFishList[index].GetComponent<Fish>().IsFished == false )
				{
					float distBoatAndFish = Vector3.Distance(castPointPosition, mFishList[index].transform.position);					
					fishDistInfo.dist		= (int)distBoatAndFish;
					fishDistInfo.index		= index;
					fishDistInfo.sizeType	= mFishList[index].SizeType;
					fishDistInfo.type		= mFishList[index].getFishType();
					fishDistInfo.isBoss		= mFishList[index].IsBoss;

					// アイコン表示用のインフォメーションリストに記憶する(ボスフィッシュ以外)
					if( fishDistInfo.isBoss )
					{
						bossDistInfo.dist		= fishDistInfo.dist;
						bossDistInfo.index		= fishDistInfo.index;
						bossDistInfo.sizeType	= fishDistInfo.sizeType;
						bossDistInfo.type		= fishDistInfo.type;
						bossDistInfo.isBoss		= mFishList[ index ].IsBoss;
					}
					else
					{
						mFishDistInfoList.Add( fishDistInfo );
					}
				}
			}
			else
			{
				// Destroyed entries still take a placeholder record, so they can fill sonar slots
				// when fewer than 40 live fish exist.
				fishDistInfo.dist = 9999;
				fishDistInfo.index = -1;
				fishDistInfo.sizeType = SchoolChild.SizeType.Small;
				fishDistInfo.type = FishType.Num;
				fishDistInfo.isBoss = false;
				mFishDistInfoList.Add( fishDistInfo );
			}
		}

		// 距離の小さい順に並び替え
		if( !Singleton<WideSonarManager>.IsCreateAlive )
		{
			mFishDistInfoList.Clear();
			return;
		}
		mFishDistInfoList.Sort( ( a, b ) =>
		{
			return a.dist - b.dist;
		} );

		m_WideSonarGUI.SetActive( true );

		// 距離の近いアイコンから表示する
		for( int i = 0; i < 40; i++ )
		{
			// クエスト時の処理
			if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ||
				Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)
			{
				// 手動かBossなクエスト時のみ
				if(Singleton<GameManager>.Instance.GetMissionInformation.conditionType == GameManager.ConditionType.BossMission)
				{
					if(i == 39)
					{
						// ボスクエストだった場合
						// 39番だけ固定でボス表示する
						Singleton<WideSonarManager>.Instance.setTargetFishIndex(i,bossDistInfo.index,bossDistInfo.type,bossDistInfo.sizeType);
					}
					else
					{
						if( mFishDistInfoList.Count > i )
						{
							Singleton<WideSonarManager>.Instance.setTargetFishIndex(i,mFishDistInfoList[i].index, mFishDistInfoList[i].type, mFishDistInfoList[i].sizeType);
						}
					}
				}
				else
				{
					if( mFishDistInfoList.Count > i )
					{
						Singleton<WideSonarManager>.Instance.setTargetFishIndex(i,mFishDistInfoList[i].index, mFishDistInfoList[i].type, mFishDistInfoList[i].sizeType);
					}
				}
			}
			else
			{
				if( mFishDistInfoList.Count > i )
				{
					Singleton<WideSonarManager>.Instance.setTargetFishIndex(i,mFishDistInfoList[i].index, mFishDistInfoList[i].type, mFishDistInfoList[i].sizeType);
				}
			}
		}

		// The member list is cleared so the next call starts empty.
		mFishDistInfoList.Clear();
	}

	/// <summary>
	/// FishStateの数値を更新する
	/// </summary>
	/// <param name="mFishTarget">魚OBJ</param>
	private void fishStateCheck( Fish mFishTarget )
	{
		// プレビュー画面では更新しない
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Preview )
		{
			return;
		}
		// 非アクティブの場合は更新しない
		if( mFishTarget.gameObject.activeInHierarchy == false ) return;
		// アピールポイントの加算
		BassLure.LureType lureType			= m_LureAction.BassLureType;
		
		// The index pair walks the bands (0,1), (1,2) and (2,3) of AppealRange, so each action's
		// AppealRange needs at least 4 entries.
		int rangeMinIndex					= 0;
		int rangeMaxIndex					= 1;
		// Zeroes the shared field; addAppealPoint sets it again through AppealPointRateSetting
		// before reading it.
		mDistanceRate						= 0.0f;
		int index 							= (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		LureAction.LureShapeStatus lureShape				= Singleton<PlayerManager>.Instance.getLureAction.LureShapeState;
		
		// The lure level is 1-based, so subtracting 1 gives the level index passed to the range
		// and power lookups.
		float rangeRate						= Singleton<PlayerManager>.Instance.LureInfoData.GetRangeLevel(index, Singleton<GameManager>.Instance.PlayerData.getLureLv(index) - 1);
		LureAppealPoint lureAppealPoint		= Singleton<PlayerManager>.Instance.LureInfoData.pLureAppealPoint[index];
		int actionIndex						= 0;
		
		BassLure.ActionType m_ActionType	= m_LureAction.getCurrentLureAction();
		// ルアーのアピール度レベルを加算計算
		float rangeRateIndex				= Singleton<PlayerManager>.Instance.LureInfoData.GetPowerLevel(index, Singleton<GameManager>.Instance.PlayerData.getLureLv(index) - 1);
		GameObject lurePos					= Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;
		if( mFishTarget != null )
		{
			if( mFishTarget.FishStateType != Fish.FishState.LossInterest )
			{
				// 確定時にはフラッグを立ち上げ、一気に加算増加しないようにする
				if( mFishTarget.AppealPoint >= mFishTarget.InterestDecisionValue && Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial )
				{
					if( mFishTarget.gameObject.activeSelf && mFishTarget.TutorialForcedFishFlag )
					{
						mFishTarget.FishStateType = Fish.FishState.Interest;
						return;
					}
				}
				else if( mFishTarget.AppealPoint > mFishTarget.NoticedValue && mFishTarget.AppealPoint < mFishTarget.InterestDecisionValue )
				{
					// In debug mode with FishEatFast on, this roll is skipped entirely.
					if( !Singleton<DebugManager>.Instance.DebugParams.IsDebugMode || !Singleton<DebugManager>.Instance.DebugParams.FishEatFast )
					{
						Vector3 pos = lurePos.transform.position;
						pos.y = 0.0f;
						Vector3 fishPos = mFishTarget.gameObject.transform.position;
						fishPos.y = 0.0f;
						float distance = Vector3.Distance( pos, fishPos );
						bool isEat = false;
						// Uses the first band that contains the horizontal distance. For example,
						// with AppealRange {0, 2, 5, 9}, rangeRate 1.0 and distance 3, band 1
						// (2..5) matches; if no band matches, isEat stays false.
						for( int i = 0; i < 3; ++i )
						{
							float appealRangeMin = lureAppealPoint.GetAppealStatusByAction( m_ActionType ).AppealRange[rangeMinIndex];
							float appealRangeMax = lureAppealPoint.GetAppealStatusByAction( m_ActionType ).AppealRange[rangeMaxIndex];
							// 一定の処理を初速処理の間だけ行う
							if( appealRangeMin * rangeRate <= distance &&
							    appealRangeMax * rangeRate >= distance )
							{
								// 現在適用されているルアーの振り幅がどの距離比の一定の範囲内なのか探して適用する
								float fishNoticeProbability = FishExcelData.GetFishNoticeProbability( distance, mFishTarget.SizeType, mFishTarget.getFishType(), lureShape );
								fishNoticeProbability *= Singleton<DefineTable>.Instance.LureParame.GetLureNoticedCorrection( Singleton<PlayerManager>.Instance.getLureAction.TopShallowActive,
								                                                                                          mFishTarget.gameObject.transform.position.y );
								fishNoticeProbability *= Singleton<DefineTable>.Instance.LureParame.GetLureShapeCorrection( lureShape, mFishTarget.getFishType(), mFishTarget.SizeType );
								float rand = UnityEngine.Random.Range( 0.0f, 100.0f );
								if( fishNoticeProbability > rand )
								{
									isEat = true;
								}
								else
								{
									isEat = false;
								}
								break;
							}
							rangeMinIndex++;
							rangeMaxIndex++;
						}
						
						// A failed roll multiplies the appeal by NotNoticeRate; for example, 50
						// with a rate of 0.8 becomes 40, which can fall below NoticedValue.
						if( !m_NoticeProbabilityFlag )
						{
							if( isEat )
							{
								m_NoticeProbabilityFlag = true;
								mFishTarget.FishStateType = Fish.FishState.Noticed;
							}
							else
							{
								
								float temp = mFishTarget.AppealPoint;
								mFishTarget.AppealPoint = temp *= Singleton<DefineTable>.Instance.FishParame.NotNoticeRate;
							}
						}
					}
				}
				else if( mFishTarget.AppealPoint >= mFishTarget.InterestDecisionValue && mFishTarget.AppealPoint < mFishTarget.OverAppealValue )
				{
					Vector3 noticePos = lurePos.transform.position;
					noticePos.y = 0.0f;
					Vector3 noticefishPos = mFishTarget.gameObject.transform.position;
					noticefishPos.y = 0.0f;
					float noticedistance = Vector3.Distance( noticePos, noticefishPos );
					bool isNoticeEat = false;
					for( int i = 0; i < 3; ++i )
					{
						float noticeAppealRangeMin = lureAppealPoint.GetAppealStatusByAction( m_ActionType ).AppealRange[rangeMinIndex];
						float noticeAppealRangeMax = lureAppealPoint.GetAppealStatusByAction( m_ActionType ).AppealRange[rangeMaxIndex];
						// 一定の処理を初速処理の間だけ行う
						if( noticeAppealRangeMin * rangeRate <= noticedistance &&
						   noticeAppealRangeMax * rangeRate >= noticedistance )
						{
							// 現在適用されているルアーの振り幅がどの距離比の一定の範囲内なのか探して適用する
							float noticeFishNoticeProbability = FishExcelData.GetFishNoticeProbability( noticedistance, mFishTarget.SizeType, mFishTarget.getFishType(), lureShape );
							noticeFishNoticeProbability *= Singleton<DefineTable>.Instance.LureParame.GetLureNoticedCorrection( Singleton<PlayerManager>.Instance.getLureAction.TopShallowActive,
							                                                                                                  mFishTarget.gameObject.transform.position.y );
							noticeFishNoticeProbability *= Singleton<DefineTable>.Instance.LureParame.GetLureShapeCorrection( lureShape, mFishTarget.getFishType(), mFishTarget.SizeType );
							float noticeRand = UnityEngine.Random.Range( 0.0f, 100.0f );
							if( noticeFishNoticeProbability > noticeRand )
							{
								isNoticeEat = true;
							}
							else
							{
								isNoticeEat = false;
							}
							break;
						}
						rangeMinIndex++;
						rangeMaxIndex++;
					}
					
					if( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.DebugParams.FishEatFast )
					{
						isNoticeEat = true;
					}

					if( !m_NoticeProbabilityFlag )
					{
						if( isNoticeEat )
						{
							m_NoticeProbabilityFlag = true;
							mFishTarget.FishStateType = Fish.FishState.Noticed;
						}
						else
						{
							
							float noticeTemp = mFishTarget.AppealPoint;
							mFishTarget.AppealPoint = noticeTemp *= Singleton<DefineTable>.Instance.FishParame.NotNoticeRate;
						}
					}
				}
				else if( mFishTarget.AppealPoint >= mFishTarget.OverAppealValue * rangeRateIndex )
				{
					int ranNum = Utility.Random(0, 101);
					// Fish of the appeal booster's target type, or any fish when FishEatFast is
					// on, never lose interest here; other fish do when the roll is below the
					// weight-based over-appeal probability.
					if( (int)mFishTarget.getFishType() != Singleton<ItemManager>.Instance.AppealBoosterTargetIndex &&
					    !Singleton<DebugManager>.Instance.DebugParams.FishEatFast &&
					    ranNum < FishExcelData.GetOverAppealProbability(mFishTarget.Weight))
					{
						// Reopens selection: the flag lets a new target be stored, and the Init
						// phase clears the current one.
						mIsFishSearch = true;
						mFishSelectPhase = FishSelectPhase.Init;
						// 5 plus 1..3 gives a loss time of 6 to 8 seconds.
						mFishTarget.LossTime = 5.0f + UnityEngine.Random.Range( 1.0f, 3.0f );

						mFishTarget.FishStateType = Fish.FishState.LossInterest;
						m_NoticeProbabilityFlag = false;
					}
				}
			}
			else
			{
				// The timer is compared before it is incremented, so on the frame it resets it
				// also restarts from one frame's deltaTime.
				if( mFishTarget.LossCountTimer > mFishTarget.LossTime )
				{
					mFishTarget.LossCountTimer		= 0.0f;
					mFishTarget.AppealPoint			= 0.0f;
					mFishTarget.FishStateType		= Fish.FishState.Normal;
				}

				mFishTarget.LossCountTimer += Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// サカナのサイズによって判定（モンスター由来のとり方）
	/// </summary>
	/// <returns>The byte probability.</returns>
	/// <param name="mFishTarget">M fish target.</param>
	private bool MonsterByteProbability( Fish mFishTarget )
	{
		float fishRange				= mFishTarget.WeightRange;
		float fishAverage			= mFishTarget.AverageWeight;

		float fishRangeMin			= fishAverage - fishRange;
		float fishRangeMax			= fishAverage + fishRange;
		// Despite its name this holds max - min, twice WeightRange. For example, average 10 and
		// range 4 give 6..14 and a span of 8; rates of 0.3 and 0.7 then give S below 8.4 and M up
		// to 11.6, so a weight of 12 falls in L.
		float fishRangeHalf			= fishRangeMax - fishRangeMin;
		float fishS					= fishRangeHalf * Bass3Define.SelectionMonsterMinRate + fishRangeMin;
		float fishM					= fishRangeHalf * Bass3Define.SelectionMonsterMaxRate + fishRangeMin;
		float fish					= mFishTarget.Weight;
		int fishSize				= Bass3Define.MonsterS;
		if( fish < fishS )
		{
			fishSize = Bass3Define.MonsterS;
		}
		else if( fish >= fishS && fish <= fishM )
		{
			fishSize = Bass3Define.MonsterM;
		}
		else
		{
			fishSize = Bass3Define.MonsterL;
		}

		int colum						= (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		int row							= Singleton<GameManager>.Instance.PlayerData.getLureLv(colum) - 1;
		// The column cycles with lure level: levels 1 and 4 give 0, 2 and 5 give 1, 3 and 6 give
		// 2.
		int column						= row % 3;
		float resultByte				= Bass3Define.MonsterByteProbability[fishSize, column];
		float rand						= UnityEngine.Random.Range( 0.0f, 100.0f );
		// resultByte is a percentage: a value of 40 succeeds when the 0..100 roll is 40 or less.
		if( resultByte >= rand ) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// 近くの魚を見つける処理。
	/// </summary>
	// Update内で呼ばれる
	private void nearFishSearch()
	{
		switch( mFishSelectPhase ) {
		case FishSelectPhase.Wait:		// 待ち
			break;
			
		case FishSelectPhase.Init:		// 初期化処理
			// Init only clears the target; scanning starts on the next frame.
			mFishTarget = null;
			mFishSelectPhase = FishSelectPhase.CheckAppealPoint;
			break;
			
		case FishSelectPhase.CheckAppealPoint:
			
			// Each active fish gets fishStateCheck until the first Noticed or Interest fish is
			// found; fish after it are not checked on that frame.
			for( int index = 0; index < mFishList.Count; index++ ) 
			{
				if( mFishList[index] ) {					
					if( mFishList[index].gameObject.activeInHierarchy == false ) continue;
					if( mFishList[index] )
					{
						fishStateCheck( mFishList[index] );
					}

					if( mFishList[index].FishStateType == Fish.FishState.Noticed ||
					    mFishList[index].FishStateType == Fish.FishState.Interest )
					{
						// Only while mIsFishSearch is true is a new target stored; otherwise the
						// phase still advances with the old target. m_FightFishGameObject is what
						// fishActiveConfig later skips.
						if( mIsFishSearch )
						{
							mIsFishSearch=false;
							mFishTarget  = mFishList[index].gameObject;
							m_FightFishGameObject = mFishList[index];
						}
						
						mFishSelectPhase = FishSelectPhase.FishSetting;
						break;
					}
				}
			}
			break;
			
		case FishSelectPhase.FishSetting:

			// Hands the target from SchoolChild flocking to its own Fish behaviour and resets that
			// fish's state.
			if( mFishTarget )
			{
				if( mFishTarget.GetComponent<SchoolChild>() )
				{
					mFishTarget.GetComponent<SchoolChild>().enabled = false;
				}
				
				if( mFishTarget.GetComponent<Fish>() )
				{
					mFishTarget.GetComponent<Fish>().enabled = true;
					mFishTarget.GetComponent<Fish>().setFishStateInit();
				}
			}
			
			// Advances even with no target; CheckFishState then just waits for IsFighting.
			mFishSelectPhase = FishSelectPhase.CheckFishState;
			break;
			
		case FishSelectPhase.CheckFishState:
			
			// Once fighting, the machine parks in Fight; until then only the target keeps getting
			// fishStateCheck each frame.
			if( IsFighting )
			{
				mFishSelectPhase = FishSelectPhase.Fight;
			}
			else if( mFishTarget )
			{
				fishStateCheck( mFishTarget.GetComponent<Fish>() );
			}
			
			break;
		}
	}

	/// <summary>
	/// No duplicate check; the fish's index is its position at the time of this call.
	/// </summary>
	public void addFishList( Fish obj )
	{
		mFishList.Add( obj );
	}
	
	public void addSchoolChild( SchoolChild obj )
	{
		mSchoolChild.Add( obj );
	}
	
	/// <summary>
	/// エコーサウンダー使用時に、近くの魚情報が取得する
	/// この関数から毎フレーム取得する
	/// </summary>
	/// <returns>The fish game object.</returns>
	/// <param name="index">Index.</param>
	public GameObject getFishGameObject( int index )
	{
		if( index < 0 )
		{
			return null;
		}
		
		if( mFishList.Count > index )
		{
			if( mFishList[index] != null )
			{
				return mFishList[index].gameObject;
			}
			else
			{
				return null;
			}
		}
		else
		{
			return null;
		}
	}

	public Fish getFish( int index )
	{
		if( index < 0 )
		{
			return null;
		}
		
		if( mFishList.Count > index )
		{
			if( mFishList[index] != null )
			{
				return mFishList[index];
			}
			else
			{
				return null;
			}
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// The count includes null entries until NoneFishClear runs.
	/// </summary>
	public int getRegisterFishCount()
	{
		return mFishList.Count;
	}

	/// <summary>
	/// 現在無い魚情報はクリアする。
	/// </summary>
	public void NoneFishClear()
	{
		for( int i=0; i<mFishList.Count; i++ )
		{
			if( mFishList[i] == null )
			{
				mFishList.RemoveAt( i );
				i--;
			}
		}
		
		for( int i=0; i<mSchoolChild.Count; i++ )
		{
			if( mSchoolChild[i] == null )
			{
				mSchoolChild.RemoveAt( i );
				i--;
			}
		}
	}

	/// <summary>
	/// アピールポイント増減に対する距離による加算倍率設定
	/// </summary>
	/// <param name="fish">Fish.</param>
	/// <param name="distance">Distance.</param>
	public void AppealPointRateSetting( GameObject fish, float distance  )
	{
		BassLure.LureType lureType = m_LureAction.BassLureType;
		// 初期化
		BassLure.ActionType m_ActionType		= m_LureAction.getCurrentLureAction();
		int rangeMinIndex						= 0;
		int rangeMaxIndex						= 1;
		mDistanceRate							= 0.0f;
		int index 								= (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		float rangeRate							= Singleton<PlayerManager>.Instance.LureInfoData.GetRangeLevel(index, Singleton<GameManager>.Instance.PlayerData.getLureLv(index) - 1);
		LureAppealPoint lureAppealPoint			= Singleton<PlayerManager>.Instance.LureInfoData.pLureAppealPoint[ (int)lureType ];
		int actionIndex							= 0;
		// actionIndex stays 0 when no entry matches the current action.
		for( int i = 0; i < lureAppealPoint.LureActionTypeInfo.Length; ++i )
		{
			if( lureAppealPoint.LureActionTypeInfo[i].ActionType == m_ActionType )
			{
				actionIndex = i;
				break;
			}
		}
		
		// Bands as in fishStateCheck; the band that contains the distance selects a coefficient
		// per lure type. Outside every band the rate stays 0, so the fish gains no appeal.
		for( int i = 0; i < 3; ++i )
		{
			float appealRangeMin = lureAppealPoint.AppealState[actionIndex].AppealRange[rangeMinIndex];
			float appealRangeMax = lureAppealPoint.AppealState[actionIndex].AppealRange[rangeMaxIndex];
			// 一定の処理を初速処理の間だけ行う
			if( appealRangeMin * rangeRate <= distance &&
				appealRangeMax * rangeRate >= distance )
			{
				// 現在適用されているルアーの振り幅がどの時間比の一定の範囲内なのか探して適用する
				mDistanceRate = Bass3Define.DistanceCoefficient[(int)lureType, i];
				break;
			}
			rangeMinIndex++;
			rangeMaxIndex++;
		}

		// The tutorial overrides the distance rate, so every fish gains appeal at 100 times the
		// base.
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial )
		{
			mDistanceRate = 100.0f;
		}

		// 高さ制限
		GameObject lurePos		= Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;
		float y					= Mathf.Abs( fish.transform.position.y - lurePos.transform.position.y );
		// The height factor is 3.0 for every fish, whatever its vertical distance from the lure.
		mHeightRangeRate = 3.0f;
	}

	/// <summary>
	/// ゲーム開始から、リール巻く時間に応じて
	/// プレイヤーのレベルによる補正をかける。
	/// (レベル相対)
	/// 1レベルごとに魚がルアーの誘いにのるスピードがわずかに速くなるような加算式を追加。
	/// </summary>
	/// <returns>The point player lv correction.</returns>
	/// <param name="fishSizeType">Fish size type.</param>
	public float AppealPointPlayerLvCorrection( int fishSizeType )
	{
		// One level per step above 1: at level 11, Small gives 1.30, Medium 1.20 and Big 1.10;
		// Boss and unknown sizes stay at 1.0.
		int playerLv	= Singleton<GameManager>.Instance.PlayerLV - 1;
		float rate		= 1.0f;
		switch( fishSizeType )
		{
		case (int)SchoolChild.SizeType.Small:
			rate += playerLv * 3 * 0.01f;
			break;
		case (int)SchoolChild.SizeType.Medium:
			rate += playerLv * 2 * 0.01f;
			break;
		case (int)SchoolChild.SizeType.Big:
			rate += playerLv * 0.01f;
			break;
		case (int)SchoolChild.SizeType.Boss:
			rate = 1.0f;
			break;
		default:
			rate = 1.0f;
			break;
		}
		return rate;
	}

	/// <summary>
	/// アピールポイントの増減処理(Playerを中心に加算させる)
	/// </summary>
	/// <param name="appealPoint">Appeal point.</param>
	public void addAppealPoint( float appealPoint )
	{			
		// Appeal accrues only while not fighting and while the stage timer runs.
		if( IsFighting == false && Singleton<StageFlow>.Instance.IsTimeTimer )
		{
			Singleton<PlayerManager>.Instance.Player.AppealPoint += appealPoint;
			// 魚の初期化
			GameObject lurePos = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;			

			int index = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
			float rangeRateIndex = Singleton<PlayerManager>.Instance.LureInfoData.GetPowerLevel(index, Singleton<GameManager>.Instance.PlayerData.getLureLv(index) - 1);
			
			// playerからフィッシュまでの近さに応じた加算
			for( int i = 0; i < mFishList.Count; i++ ) 
			{
				if( mFishList[i] )
				{
					if( mFishList[i].gameObject.activeInHierarchy == false ) continue;
					
					Vector3 pos = lurePos.transform.position;
					pos.y = 0.0f;
					Vector3 fishPos = mFishList[i].gameObject.transform.position;
					fishPos.y = 0.0f;					
					
					float distance = Vector3.Distance( pos, fishPos );
					
					// アピールポイントに対する距離の倍率設定
					AppealPointRateSetting( mFishList[i].gameObject, distance  );

					float playerLvCorrection = 1.0f;
					
					// ゲーム進行とプレイヤーレベルの補正
					playerLvCorrection = AppealPointPlayerLvCorrection((int)mFishList[ i ].GetComponent<Fish>().SizeType);
					float rate = Singleton<ItemManager>.Instance.AppealUpBoosterCoefficient;
					if( Singleton<DebugManager>.Instance.DebugParams.FishEatFast ) {
						rate *= 10.0f;	
					}
					
					// チュートリアル時は高速でアピール度を溜める
					if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial )
					{
						rate *= 100.0f;
					}
					
					// FishParam設定
					mFishList[ i ].GetComponent<Fish>().AppealPoint += ( appealPoint * mDistanceRate * playerLvCorrection * mHeightRangeRate * rate * rangeRateIndex );
					
					// アピールポイントデバッグ表示
					if( Singleton<DebugManager>.Instance.DebugParams.isDebuglureFishPointrDisp )
					{
						if( mFishList[ i ].GetComponent<Fish>().AppealPoint != 0.0f )
						{
							// The debug label is created once per fish under the Canvas child of
							// the debug parent, which exists only if the flag was on at Awake.
							GameObject ApeealFishPoint			= Singleton<FishManager>.Instance.ApeealFishPoint;
							Fish fish = mFishList[ i ].GetComponent<Fish>();
							
							if( fish.FishPointDebug == null )
							{
								fish.FishPointDebug								= (GameObject)Instantiate( ApeealFishPoint );
								Text appeal									= fish.FishPointDebug.GetComponent<Text>();
								GameObject child							= m_ApeealFishPointInstanti.transform.Find("Canvas").gameObject;
								
								fish.FishPointDebug.transform.parent		= child.transform;
								appeal.text									= "距離:" + (Singleton<PlayerManager>.Instance.CurrentEquipLure.transform.position - fish.transform.position).magnitude +
									"\nアピール:" + fish.AppealPoint;
								// Placed at this manager's position for now; Update moves it above
								// the fish on each frame.
								appeal.rectTransform.gameObject.transform.position	= gameObject.transform.position;
							}
							else
							{								
								Text appeal						= fish.FishPointDebug.GetComponent<Text>();
								appeal.text						= "距離:" + (Singleton<PlayerManager>.Instance.CurrentEquipLure.transform.position - fish.transform.position).magnitude +
									"\nアピール:" + fish.AppealPoint;
								appeal.rectTransform.gameObject.transform.position	= gameObject.transform.position;
							}
						}
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// カメラの切り替えで魚のスケールを変更する処理
	/// </summary>
	/// <param name="cameraType">Camera type.</param>
	public void ChangeFishScale( StageCameraManager.CameraType cameraType )
	{
		for( int i = 0; i < mSchoolChild.Count; i++ )
		{
			if( mSchoolChild[i] == false ) continue;
			if( mSchoolChild[i].enabled == false ) continue;
			mSchoolChild[i].ChangeScaling( cameraType );
		}
	}
	
	public bool LineBreakActive()
	{
		// Shifts 1 by the current status ordinal and tests that bit against the mask; None (0)
		// gives 1, which no mask contains.
		return ( ( LineBreakMask & (HookOffState)( 1 << (int)HookOffStatus ) ) != 0 );
	}
	
	public bool IsNotReturnLineBreak()
	{
		return ( ( NotReturnLineBreakMask & (HookOffState)( 1 << (int)HookOffStatus ) ) != 0 );
	}

	/// <summary>
	/// リール巻き終了時にアピールポイントを初期化
	/// これを通ることでアピール度が０になる
	/// </summary>
	public void resetAppealPoint()
	{
		for( int i = 0; i < mFishList.Count; ++i )
		{
			if( mFishList[i] )
			{
				mFishList[ i ].AppealPoint = 0;
				mFishList[ i ].FishStateType = Fish.FishState.Normal;
			}
			mFishSelectPhase = FishSelectPhase.Init;
		}
	}
	
	/// <summary>
	/// True as soon as any live fish reports the rampage flag.
	/// </summary>
	public bool IsRampageFlag()
	{
		for( int i = 0; i < mFishList.Count; ++i )
		{
			if( mFishList[i] )
			{
				if( mFishList[ i ].IsRampageFlag )
				{
					return true;	
				}
			}
		}
		return false;
	}

	/// <summary>
	/// ファイトが開始したらボックスあたり判定をチェック対象から外す。
	/// </summary>
	public void StartFightFlagDownHitBox()
	{
		for( int i = 0; i < mFishList.Count; ++i )
		{
			if( mFishList[ i ] )
			{
				mFishList[ i ].IsBoxFish = false;
			}
		}
	}
	
	/// <summary>
	/// Returns -1 and logs when there is no fight fish or it lacks a Fish component; the same holds
	/// for the other two getters.
	/// </summary>
	public float getFightFishCurrentLife()
	{
		if(m_FightFish && m_FightFish.GetComponent<Fish>())
		{
			return m_FightFish.GetComponent<Fish>().FishCurrentLife;
		}
		
		Singleton<DebugManager>.Instance.DebugLog("魚の体力を取得できませんでした");
		
		return -1.0f;
	}
	
	public float getFightFishMaxLife()
	{
		if(m_FightFish && m_FightFish.GetComponent<Fish>())
		{
			return m_FightFish.GetComponent<Fish>().FishMaxtLife;
		}
		
		Singleton<DebugManager>.Instance.DebugLog("魚の最大体力を取得できませんでした");
		
		return -1.0f;
	}
	
	public float getTensionGaugeValue()
	{
		if(m_FightFish && m_FightFish.GetComponent<Fish>()) {
			return m_FightFish.GetComponent<Fish>().TensionGaugeValue;
		}
		
		Singleton<DebugManager>.Instance.DebugLog("テンションゲージ値を取得できませんでした");
		
		return -1.0f;
	}
	
	/// <summary>
	/// テンションゲージ値の更新。
	/// </summary>
	/// <param name="value"></param>
	public void setTensionGaugeValue( float value )
	{
		if(m_FightFish && m_FightFish.GetComponent<Fish>()) {
			m_FightFish.GetComponent<Fish>().TensionGaugeValue = value;
		}
		else {
			Singleton<DebugManager>.Instance.DebugLog("テンションゲージ値を取得できませんでした");
		}
	}
	
	public void setRegisterRodButtonGUI( RodButtonGUI rodButtonGUI )
	{
		mRodButtonGUI = rodButtonGUI;
	}
	
	public RodButtonGUI getRodButtonGUI()
	{
		return mRodButtonGUI;
	}


	public GameObject FightFish
	{
		set{m_FightFish = value;}
		get{return m_FightFish;}
	}
	
	/// <summary>
	/// Returns the fight fish's "Model/Root" child object, or null when there is no fight fish.
	/// </summary>
	public GameObject getFightFishRoot()
	{
		if( m_FightFish && m_FightFish.transform.Find("Model/Root").gameObject ){
			return m_FightFish.transform.Find("Model/Root").gameObject;
		}
		
		return null;
	}
	
	/// <summary>
	/// ファイト中の魚にアクアチックマテリアルを適応させる
	/// </summary>
	public void ChangeFightFishAquaticMaterial()
	{
		if( m_FightFish != null )
		{
			Fish fish = m_FightFish.GetComponent<Fish>();
			if( fish != null )
			{
				fish.ChangeAquaticMaterial();
			}
		}
	}
	
	/// <summary>
	/// ファイト中の魚にアンダーウォーターマテリアルを適応させる
	/// </summary>
	public void ChangeFightFishUnderWaterMaterial()
	{
		if( m_FightFish != null )
		{
			Fish fish = m_FightFish.GetComponent<Fish>();
			if( fish != null )
			{
				fish.ChangeUnderWaterMaterial();
			}
		}
	}
	
	/// <summary>
	/// 水面上に登場するサカナにアクアチックマテリアルを適応する
	/// </summary>
	public void ChangeFishAquaticMaterial()
	{
		for( int i = 0; i < mFishList.Count; i++ )
		{
			if( mFishList[ i ] != null )
			{
				mFishList[ i ].ChangeAquaticMaterial();
			}
		}
	}
	
	/// <summary>
	/// 水面下に登場するサカナにアンダーウォーターマテリアルを適応する
	/// </summary>
	public void ChangeFishUnderWaterMaterial()
	{
		for( int i = 0; i < mFishList.Count; i++ )
		{
			if( mFishList[ i ] != null )
			{
				mFishList[ i ].ChangeUnderWaterMaterial();
			}
		}
	}

	/// <summary>
	/// タイムアップ時に魚をアンフックする。
	/// 一部によるタイムアップ成功はリザルトで成功判定
	/// </summary>
	public void timeUpInit( bool flag )
	{
		if( IsFighting )
		{
			for( int i = 0; i < mFishList.Count; ++i )
			{

				if( mFishList[i] == null ) continue;
				// ファイト中の魚はすべてアンフック
				if( mFishList[ i ].IsFight )
				{
					// リザルトへ進む処理でタイムアップ失敗の場合は魚をアンフックしない（魚が逃げていくと豪快演出を一瞬邪魔してしまうため）
					if( Singleton<StageFlow>.Instance.IsContinue || flag )
					{
						mFishList[ i ].timeUpHookOff();
					}
				}
				
				// ファイト中は魚の探す処理を中断
				if( mFishList[ i ].FishPhase == Fish.Phase.LureSearch )
				{
					mFishList[ i ].searchSuspended();
				}
			}
		}

		// ファイト中以外はアピールポイントをリセット
		resetAppealPoint();
	}

	/// <summary>
	/// チュートリアルの魚を強制的に移動させる。
	/// 着水位置よりも下にY座標を座標を下げる。
	/// </summary>
	public void TutorialForcedMoveFish()
	{
		// 魚のスピードを下げるか初期化しないと全然速さが変わらない
		for( int i=0; i<mFishList.Count; i++ )
		{
			// ごり押し措置
			if( mFishList[ i ].TutorialForcedFishFlag )
			{
				Vector3 pos = Singleton<PlayerManager>.Instance.CastingInfo.castPoint;
				pos.x += UnityEngine.Random.Range( 0.0f, 1.0f ) - 1.0f;
				pos.y  = -0.5f;
				pos.z += UnityEngine.Random.Range( 0.0f, 1.0f ) - 1.0f;
				mFishList[ i ].transform.position = pos;
			}
		}
	}

	/// <summary>
	/// Started by name so that DefenseDisplayStop can stop it by the same name; calling this again
	/// starts a second coroutine.
	/// </summary>
	public void DefenseDisplay()
	{
		StartCoroutine( "DefenseWait" );
	}

	public void DefenseDisplayStop()
	{
		StopCoroutine( "DefenseWait" );
	}

	/// <summary>
	/// Holds IsDefenseSucces true for the configured UI time; if the coroutine is stopped early,
	/// the line that clears the flag does not run.
	/// </summary>
	private IEnumerator DefenseWait()
	{
		IsDefenseSucces = true;
		float time = 0;
		while( time < Singleton<DefineTable>.Instance.GameParame.FightControl_DefenseSuccesUITime )
		{
			time += Time.deltaTime;
			yield return null;
		}
		IsDefenseSucces = false;
	}

	/// <summary>
	/// Starting in Init makes the first frame clear any target before scanning.
	/// </summary>
	private FishSelectPhase mFishSelectPhase = FishSelectPhase.Init;
	public bool IsFishSearch
	{
		get{ return mIsFishSearch;}
		set{mIsFishSearch = value;}
	}
	public bool IsFighting
	{
		get{return mIsFighting;}
		set{mIsFighting = value;}
	}
	
	public bool IsJump
	{
		get{return mIsJump;}
		set{mIsJump = value;}
	}

	public bool LargeJump
	{
		get { return mIsLargeJump; }
		set { mIsLargeJump = value; }
	}
	
	public bool IsJumpLookAt
	{
		get{return mIsJumpLookAt;}
		set{mIsJumpLookAt = value;}
	}
	
	public bool IsDebugTensionGauge
	{
		get{return mIsDebugTensionGauge;}
		set{mIsDebugTensionGauge = value;}
	}

	public float ReelBoxRangeRate = 1.0f;

	public float ReelBoxRate = 1.0f;

	public HitBoxCollision hitBoxCollision { get { return m_HitBoxCollision; } }

	public FishRangeBox fishRangeBox 
	{
		get{ return mFishRangeBox; }
		set{ mFishRangeBox = value; }
	}

	public float ReelOutSpd
	{
		get { return m_ReelOutSpd; }
		set { m_ReelOutSpd = value; }
	}

	/// <summary>
	/// Refreshed from m_Summary's child count by both activation passes.
	/// </summary>
	[System.NonSerialized]
	public int TotalFishNum = 0;	// アクティブからを含めたすべての魚の数

	[System.NonSerialized]
	public bool IsDefenseSucces = false;

	/// <summary>
	/// Countdown reloaded in Update once it reaches zero.
	/// </summary>
	private float mFishActiveTimer = 0.0f;
	private float mSonarTimer = 0.0f;

	/// <summary>
	/// アピールポイント確認用FISHデバッグ用
	/// </summary>
	public GameObject ApeealFishPoint
	{
		get{return m_ApeealFishPoint;}
		set{m_ApeealFishPoint = value;}
	}

	/// <summary>
	/// アピールポイント確認用FISHデバッグ用
	/// </summary>
	public GameObject ApeealFishPointParent
	{
		get{return m_ApeealFishPointParent;}
		set{m_ApeealFishPointParent = value;}
	}

	[SerializeField]
	private GameObject m_SonarGUI = null;				// ノーマルエコー・サウンドGUI

	[SerializeField]
	private GameObject m_WideSonarGUI = null;				// ワイドエコー・サウンドGUI

	[SerializeField]
	private GameObject m_CastPoint = null;				// 座標取得用
	
	[SerializeField]
	private GameObject m_ApeealFishPoint = null;		// アピールポイント確認用

	[SerializeField]
	private GameObject m_ApeealFishPointParent = null;	// アピールポイント確認用

	private GameObject m_ApeealFishPointInstanti = null;	// アピールポイント確認用

	/// <summary>
	/// 魚のサイズ別の挙動グラフExcelData情報
	/// </summary>
	private FishExcelData m_FishExcelData = null;
	public FishExcelData FishExcelData
	{
		get{ return m_FishExcelData; }
	}

	/// <summary>
	/// Set when nearFishSearch stores a target and kept until another pick replaces it;
	/// fishActiveConfig skips this fish.
	/// </summary>
	private Fish m_FightFishGameObject = null;		// ファイト中の魚Obj
	public Fish FightFishGameObject
	{
		get { return m_FightFishGameObject; }
	}
	
	
	/// <summary>
	/// Scales the debug label against a 960x640 reference; on a 1920x1280 screen, for example, y
	/// 180 becomes 360.
	/// </summary>
	void OnGUI()
	{
		if(m_Summary && Singleton<DebugManager>.Instance.DebugParams.IsDebugMode){
			float sclX = (float)Screen.width/960.0f;
			float sclY = (float)Screen.height/640.0f;
			
			GUI.Label(new Rect(0.0f*sclX, 180.0f*sclY, 500.0f*sclX, 100.0f*sclY), "魚配置総数:"+m_Summary.transform.childCount);
		}
	}

	/// <summary>
	/// Parent for the target label that Update creates.
	/// </summary>
	[SerializeField]
	private Transform mTargetFishCanvas;

	private GameObject mTargetFishLabel = null;
	private UnderwaterFightCamera mUnderFightCamera;

	/// <summary>
	/// 魚の配置別時間設定情報
	/// </summary>
	private FishGenerationExcelData mFishGenerationInfo = null;
	public FishGenerationExcelData FishGenerationInfo{ get{ return mFishGenerationInfo; } }
}
