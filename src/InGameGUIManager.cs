/*
 * Runs the in-game HUD of a fishing stage. It switches between screen panels (boat move, casting,
 * retrieve, fight, landing, result, game menu) held in guiArray, passes many small requests on to
 * the common GUI and the message GUI, and drives the tutorial as a two-level state machine.
 * Startup depends on the game manager's fish-placement flag. If placement is already done,
 * WaitStart fades in at once; otherwise Update polls each frame and finishes the same setup later,
 * and both paths end in castingCoroutine. In tutorial mode, Update calls TutorialUpDate every
 * frame; each main state moves through Init, Update and Next substates and advances when the
 * progress counter mTutorialStateNum differs from the snapshot taken at Init. The rest handles the
 * reward-video flows after a hook-off, the time-up extension and the coin reward, plus a debug
 * overlay drawn in OnGUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// インゲーム画面を管理するマネージャークラス
/// </summary>
public class InGameGUIManager : Singleton<InGameGUIManager>{
	
	// ----------------------------------------
	// 列挙子
	// ----------------------------------------
	public enum RodEffectFlag
	{
		/// <summary>
		/// Stored as an int in mRodEffectFlag and read by other code through GetRodEffectFlag. The
		/// tutorial sets Off at FishOn and at the jump step, On while the rod is being explained,
		/// and Default once free fishing starts.
		/// </summary>
		RodEffectOff     = 0,
		RodEffectOn      = 1,
		RodEffectDefault = 2,
	}

	/// <summary>
	/// Tags which reward video a pending reward refers to. DrawHookOffReward sets HookOff itself;
	/// any other value reaches mRewardState only through the SetGetRewardState setter.
	/// </summary>
	public enum RewardState{
		HookOff, // バレ時
		TimeUp,  //タイムアップ時
	}
	
	/// <summary>
	/// 言語の列挙子
	/// </summary>
	public enum LanguageType{
		
		Japanese,	///< 日本語
		English,	///< 英語
		
	}
	
	/// <summary>
	/// ローカライズ可能な言語の列挙子
	/// </summary>
	public enum LimitLanguage{
		
		Japanese,	///< 日本語
		English,	///< 英語
		
	}
	
	/// <summary>
	/// チュートリアルの各段階を表す列挙子
	/// </summary>
	public enum TutorialMainState
	{
		/// <summary>
		/// The declaration order is the tutorial sequence. Every Next substate advances with
		/// mTutorialMainState + 1, and Update compares with &gt;= TutorialSonarActive, so inserting
		/// or reordering a value changes which step follows which and when sonar icons start
		/// updating.
		/// </summary>
		TutorialStart,                     ///< チュートルアル開始
		TutorialHandleActive,              ///< ゲームの説明ウィンドウ
		TutorialSonarActive,               ///< ソナーの説明ウィンドウ
		TutorialMoveStart,                 ///< 移動先指定開始
		TutorialTouchFishing,              ///< フィッシングボタン説明
		TutorialUnderwaterCamera,          ///< 水中カメラ説明
		TutorialLureSelect,                ///< ルアー選択説明
		TutorialCastingPointSelect,        ///< 投げるポイント説明
		TutorialCastingPoint,              ///< キャストボタン説明
		TutorialCastingStandby,            ///< キャスト待機
		TutorialCastingEnd,                ///< キャスト終了
		TutorialLureActionStandby,         ///< ルアーアクション選択説明
		TutorialLureActionStart,           ///< ルアーアクション開始
		TutorialLureActionEnd,             ///< ルアーアクション終了
		TutorialLureActioLevel,            ///< ルアーアクションゲージ説明
		TutorialLureActionStandby2,        ///< ルアーアクション選択終了説明
		TutorialLureActionStart2,          ///< ルアーアクション開始説明
		TutorialFishOn,                    ///< フィッシュオン
		TutorialTouchReelStandby,          ///< リールをタッチ待機
		TutorialTouchReel,                 ///< リールをタッチ
		TutorialTouchReelPerfect,          ///< リールをタッチ終了
		TutorialHook,                      ///< フックについて
		TutorialHook2,                     ///< フックについて２回目
		TutorialRod,                       ///< ロッドについて
		TutorialJanp,                      ///< ジャンプ検知
		TutorialJanpPause,                 ///< ジャンプ中説明
		TutorialFishingStandby,            ///< 釣り開始待機
		TutorialFishingFree,               ///< 釣り開始
		TutorialFishing,                   ///< 該当ステージで魚釣る
		TutorialLanding,                   ///< ランディング説明開始
		TutorialEnd,                       ///< チュートリアル終了
	}

	/// <summary>
	/// チュートリアルの段階区分
	/// </summary>
	public enum TutorialSubState
	{
		/// <summary>
		/// Each main step starts in Init, which builds the step and moves to Update through
		/// SubInitializeUpWindow or SubInitializeUnderWindow. Update polls for the step's
		/// completion each frame and sets Next. Next advances the main state and returns to Init.
		/// </summary>
		TutorialSubInit,       ///< 初期化   
		TutorialSubUpdate,     ///< 進捗中   
		TutorialSubNext,       ///< 実行変更 
	}

	// ----------------------------------------
	// シリアライズ属性
	// ----------------------------------------
	[SerializeField] private GUIBase[] guiArray;
	[SerializeField] private GameObject[] LimitNum;
	/// <summary>
	/// Hidden by ChangeRetrieveGUI each time the retrieve panel is opened.
	/// </summary>
	[SerializeField] private GameObject m_ReelButtonEmission;
	/// <summary>
	/// hideRitriaveGameObject deactivates every element by index without a null check, so each slot
	/// must be assigned in the inspector.
	/// </summary>
	public GameObject[] m_HideRetriaveGUI;
	[SerializeField] private GameObject m_BoatMoveGUI;
	[SerializeField] private GameObject m_CastingGUI;
	/// <summary>
	/// Shown by castingCoroutine, either after a 0.05 second delay via changeCastingCamera or
	/// immediately when this object is inactive and cannot run coroutines.
	/// </summary>
	[SerializeField] private GameObject m_CastingPoint;
	public GameObject m_FightGUI;
	public GameObject m_Line;
	public GameObject m_TensionGauge;
	/// <summary>
	/// Most of the thin wrappers below (changeButton, hideButton, line and cast length, pause
	/// button, target item cancel) forward straight to this component.
	/// </summary>
	[SerializeField] public CommonGUI m_CommonGUI;
	[SerializeField] private MessageGUI m_MessageGUI;
	[SerializeField] private EquipWindow m_LureEquipWindow;
	[SerializeField] private GameObject m_RodEvaluation;
	[SerializeField] private Transform m_NpcNameLabelCanvas;
	[SerializeField] private GameObject m_PauseButton;
	[SerializeField] private GameObject m_MissionStartGUI; //!<ミッション開始ホップアップ
	[SerializeField] private GameObject m_VSStartGUI; //!<vs開始ポップアップ
	[SerializeField] private GameObject m_MissionStartFilter;

	/// <summary>
	/// Set by WaitStart when fish placement had not finished yet. While true, Update polls the
	/// placement flag each frame, completes the deferred startup once, and clears it.
	/// </summary>
	private bool mNotEndLoading;

	//----------------------------------------
	//表示情報を変数化
	//----------------------------------------
	private bool mIsOpenLureEquipWindow = false;          ///< ルアーエクイップウインドウを開いているかどうか
	/// <summary>
	/// Its text file is chosen from mTouchTutorialTextNum in SubInitializeUpWindow; the lower text
	/// works the same way in SubInitializeUnderWindow.
	/// </summary>
	[SerializeField] private AutoTextSetter mTutorialUpText; ///< 上のチュートリアルテキスト
	[SerializeField] private AutoTextSetter mTutorialUnderText; ///< 下のチュートリアルテキスト
	[SerializeField] private GameObject mTextUpWindow;         ///< 説明ウインドウ（上）
	[SerializeField] private GameObject mTextUnderWindow;      ///< 説明ウインドウ（下）
	[SerializeField] private GameObject mTouchFilter;          ///< タッチフィルター   
	[SerializeField] private tk2dSprite mTitle;                ///< タイトルスプライト
	[SerializeField] private tk2dSprite mTitleFream;           ///< タイトルフレームスプライト
	[SerializeField] private tk2dSprite mArrow0;               ///< 矢印左
	[SerializeField] private tk2dSprite mArrow1;               ///< 矢印右
	[SerializeField] private tk2dSprite mFingerIcon;           ///< 指アイコンスプライト
	[SerializeField] private tk2dSprite mUpTextFishIcon;       ///< 上の説明の魚アイコン
	[SerializeField] private tk2dSprite mUnderTextFishIcon;    ///< 下の説明の魚アイコン
	[SerializeField] private tk2dSprite mSkipButton;           ///< スキップボタン
	/// <summary>
	/// Index of the tutorial text file, formatted as two digits (for example 7 gives
	/// tutorial/tutorial07). It is incremented once per step, at the moment the step completes, so
	/// the next step's Init loads the next file.
	/// </summary>
	[SerializeField] private int mTouchTutorialTextNum = 0;    ///< タッチでチュートリアルテキスト切り替えの素数用ナンバー
	/// <summary>
	/// Tutorial progress counter. It selects upper or lower window through
	/// Bass3Define.IsTutorialActiveWindow, and most Update substates advance when it no longer
	/// equals mTutorialStateNumOld. TouchFilter, castingCoroutine and several steps increment it.
	/// </summary>
	[SerializeField] private int mTutorialStateNum = 0;        ///< チュートリアルの各状態の細分化した素数用ナンバー
	/// <summary>
	/// Current main tutorial step; serialized, so the inspector value sets where the tutorial
	/// begins.
	/// </summary>
	[SerializeField] private TutorialMainState mTutorialMainState;    ///< チュートリアルの状態

	// ---------------------------------------------
	// チュートリアル用
	// ---------------------------------------------
	private bool mTutorialStopBoatFlag = false;   ///< ボート停止チュートリアルフラグ
	/// <summary>
	/// Grows by 30 per second once the boat is slow; the fishing button appears when it reaches 15,
	/// which takes about half a second of game time regardless of frame rate.
	/// </summary>
	private float mTutorialStopBoatTime = 0;      ///< ボートを止める時間
	private bool mTutorialStopBoatEnd = false;    ///< 停止終了フラグ
	/// <summary>
	/// Substate within the current main step; see TutorialSubState for the Init, Update, Next
	/// cycle.
	/// </summary>
	[SerializeField] private TutorialSubState mTutorialSubState;      ///< チュートリアルのサブ状態
	[SerializeField] private GameObject mVirtualPad;                 ///< バーチャルパッドVirtualPadオブジェクト
	[SerializeField] private tk2dSprite mPauseButton;                ///< ポーズボタン
	[SerializeField] private GameObject mItemEffectEnd;              ///< 連続使用ボタン完成表示
	[SerializeField] private tk2dSprite mFishingButton;              ///< フィッシングボタン
	[SerializeField] private tk2dSprite mCastingButton;              ///< 投げるボタン
	[SerializeField] private GameObject mMinMap;                     ///< ミニマップ
	[SerializeField] private GameObject mSonar;                      ///< ソナー
	[SerializeField] private tk2dSprite mItemButton;                 ///< アイテムボタン
	[SerializeField] private tk2dSprite mCastingItemButton;          ///< キャスト品選び投げる
	[SerializeField] private tk2dSprite mBackBoatButton;             ///< 戻るボタン
	[SerializeField] private GameObject mTime;                       ///< ゲーム開始までの時間
	[SerializeField] private tk2dSprite mBackCastingButton;          ///< 戻るキャストボタン
	[SerializeField] private GameObject mActionButton;               ///< ルアーアクションボタン
	[SerializeField] private GameObject mAppealFream;                ///< アピールフレームスプライト
	[SerializeField] private GameObject mCameraController;           ///< 水中カメラボタン
	[SerializeField] private GameObject mLineLength;                 ///< 糸の長さ
	[SerializeField] private Boat mBoat;                             ///< ボート
	[SerializeField] private GameObject mAutoMoveTestCube;           ///< 自動移動確認用キューブ
	/// <summary>
	/// Enabled when the cast lure splashes down in the TutorialCastingStandby step.
	/// </summary>
	[SerializeField] private GameObject m_TutorialGUI;               ///<チュートリアルを始めてから2部穴目のみ呼び出す

	[SerializeField] private tk2dSprite mReelButton;                 ///< リールボタン
	[SerializeField] private tk2dSprite mReelButtonEmissionIcon;     ///< リールボタンアイコン
	[SerializeField] private tk2dSprite mReelButtonEmission;         ///< リールボタン

	[SerializeField] private tk2dSprite mFishLifeGaugeFrame;         ///< 体力ゲージフレームスプライト
	[SerializeField] private tk2dSprite mFishLifeGauge;              ///< 体力ゲージスプライト
	[SerializeField] private tk2dSprite mFishLifeGaugeIcon;          ///< 体力ゲージアイコンスプライト
	[SerializeField] private tk2dSprite mTensionGaugeFream;          ///< テンションゲージフレームスプライト
	[SerializeField] private tk2dSprite mTensionGauge;               ///< テンションゲージスプライト
	[SerializeField] private tk2dSprite mTensionGaugeHook;           ///< テンションゲージハックスプライト
	[SerializeField] private tk2dSprite mTensionGaugeOverLay;        ///< テンションゲージオーバーレイスプライト
	[SerializeField] private RodButtonGUI mRodButton;                ///< ロッドボタンRodButtonGUIスクリプト
	[SerializeField] private tk2dSprite mEvaluation;                 ///< 評価スプライト

	/// <summary>
	/// Steering values read by other code through TutorialAnalogKeyPositionX and Y. AutoMove writes
	/// X as -0.25, 0 or 0.25 and Y as 1.5; AutoMoveCastingPoint writes X as plus or minus 0.35
	/// times the resolution scale; the step exits reset both to 0.
	/// </summary>
	[SerializeField] private float mTutorialAnalogKeyPositionX = 0; ///< アナログキー位置Ｘ
	[SerializeField] private float mTutorialAnalogKeyPositionY = 0; ///< アナログキー位置Ｙ

	[SerializeField] private UnityEngine.UI.Text mExpText;             ///< 評価レーティングの獲得経験値

	[SerializeField] private UnityEngine.UI.Text mExpNum;            ///< 経験値の数値を表示
	[SerializeField] private tk2dSprite mExpLine;                    ///< 経験値ゲージ

	[SerializeField] private tk2dSprite mCoinIcon;                   ///< コインアイコンスプライト
	[SerializeField] private UnityEngine.UI.Text mCoinNum;             ///< コインの数を表示
	[SerializeField] private tk2dSprite mCoinLine;                   ///< コインゲージ

	[SerializeField] private tk2dSprite mNextButton;                 ///< 次へボタン

	[SerializeField] private tk2dSprite mTwitchButton;               ///< 合わせのボタン

	[SerializeField] private GameObject ArrowParent0;                ///< アローアニメーション左
	[SerializeField] private GameObject ArrowParent1;                ///< アローアニメーション右
	[SerializeField] private Animator mAnimatorArrowParent0;         ///< アローアニメーター左
	[SerializeField] private Animator mAnimatorArrowParent1;         ///< アローアニメーター右
	[SerializeField] private tk2dSprite mInstructionFream;           ///< 操作説明のフレーム
	[SerializeField] private AutoTextSetter mInstructionText;        ///< 操作説明のテキスト
	[SerializeField] private GameObject mSkipConfirmationGUI;        ///< スキップ確認のGUI
	[SerializeField] private ItemIconGUI mItemIconGUI;               ///< アイテムアイコン

	/// <summary>
	/// Index into the tutorial RoutePoint array. TutorialMoveStart advances it each time the boat
	/// comes within NextStateLength of the current point.
	/// </summary>
	private int mCountCheckPoint = 0;                                ///< チェックポイント
	/// <summary>
	/// Cached in the TutorialTouchFishing Init. Until then it is null, which is what keeps
	/// castingCoroutine from restoring the collider or bumping tutorial progress on earlier calls.
	/// </summary>
	private BoxCollider mFishingButtonBoxCollider;                   ///< フィッシングボタンにアタッチされているBoxColliderのハンドル
	/// <summary>
	/// Saved size and center are the values castingCoroutine writes back after the collider was
	/// enlarged to cover the whole screen.
	/// </summary>
	private Vector3 mFishingButtonInitialColliderSize;               ///< フィッシングボタンにアタッチされているBoxColliderサイズの初期値
	private Vector3 mFishingButtonInitialColliderCenter;             ///< フィッシングボタンにアタッチされているBoxColliderセンターの初期値
	private BoxCollider mTwitchButtonBoxCollider;                    ///< 合わせボタンにアタッチされているBoxColliderのハンドル
	private Vector3 mTwitchButtonInitialColliderSize;                ///< 合わせボタンにアタッチされているBoxColliderサイズの初期値
	private Vector3 mTwitchButtonInitialColliderCenter;              ///< 合わせボタンにアタッチされているBoxColliderセンターの初期値
	private BoxCollider mReelButtonBoxCollider;                      ///< リールボタンにアタッチされているBoxColliderのハンドル
	private Vector3 mReelButtonInitialColliderSize;                  ///< リールボタンにアタッチされているBoxColliderサイズの初期値
	private Vector3 mReelButtonInitialColliderCenter;                ///< リールボタンにアタッチされているBoxColliderセンターの初期値

	/// <summary>
	/// Yaw recorded when a checkpoint is chosen; AutoMove compares its freshly computed yaw
	/// (nowAngle) against this to decide which way to steer.
	/// </summary>
	private float nextAngle;                                         ///< 次の位置
	private float nowAngle;                                          ///< 今いる位置
	/// <summary>
	/// Float accumulator for the lure carousel. Its integer part modulo 5 picks the lure slot
	/// shown, while countChangeLureNum holds the slot last applied so a change is detected.
	/// </summary>
	private float countChangeLureTime = 0;                           ///< ルアーを切り替えタイムカウンター
	private int countChangeLureNum = 0;                              ///< ルアーを切り替えるタイム素数カウンター
	/// <summary>
	/// Set from outside through IsActionStart1; TutorialLureActionStandby waits for it to become
	/// true, and TutorialFishingFree forces it true.
	/// </summary>
	private bool mIsActionStart1 = false;                            ///< アクションボタンを押しているか
	private bool mIsFishOnMessageEnd;                                ///< フィッシュ表示が終わったか
	private bool mIsTutorialFishing = false;                         ///< チュートリアルの魚釣り
	private bool mIsPerfect = false;                                 ///< パーフェクトしているか
	/// <summary>
	/// Set by endScaleAnimation; TutorialTouchReel waits for it before ending and re-arming the
	/// pause.
	/// </summary>
	private bool mEndScaleAnimation = false;                         ///< スケールアニメーション終わったか
	private bool mIsReelIn = false;                                  ///< リールを巻いているか
	private bool mTutorialJump = false;                              ///< チュートリアル時ジャンプしているか
	private bool mTutorialJumpPause = false;                         ///< チュートリアル時のジャンプポーズ
	private bool mTutorialJumpEnd = false;                           ///< チュートリアル時のジャンプの終え
	private bool mTutorialLanding = false;                           ///< チュートリアル時のランディングポーズ

	/// <summary>
	/// Starts as Off and is changed only by the tutorial steps; see RodEffectFlag.
	/// </summary>
	private int mRodEffectFlag = ( int )RodEffectFlag.RodEffectOff;  ///< ロッドが引っ張られているオンオフ
	/// <summary>
	/// True from the TutorialCastingStandby Init until the lure splashes down; exposed read-only as
	/// TutorialCastingFlag.
	/// </summary>
	private bool mTutorialCastingFlag = false;                       ///< ロッドが帰っているかのフラグ


	private Vector3 mDebugMouseButtonDownPosition = Vector3.zero;    ///< デバック時のタッチ位置記憶用
	[SerializeField] GameObject    mFightGUI;
	[SerializeField] GameObject    mHookOffReward; //!<動画報酬のUI
	[SerializeField] AutoTextSetter mHookOffFishName; //!<魚種動画報酬GUIよう
	[SerializeField] UnityEngine.UI.Text      mHookOffFishSize; //!<魚サイズ動画報酬GUIよう
	[SerializeField] tk2dSprite    mHookOffFishSizeImage; //!<魚サイズ画像動画報酬GUI用
	/// <summary>
	/// Gates both LookMovieReward and DecideLookTimeUpMovie: without it set through RewardIsReady,
	/// neither shows a video.
	/// </summary>
	[SerializeField] bool mRewardIsReadyFlag = false;
	RewardState mRewardState;

	[SerializeField] tk2dSprite     mTimeUpLookButton;//! <タイムアップ動画報酬GUI 見るボタン
	[SerializeField] tk2dSprite     mNotTimeUpLookButton;//! <タイムアップ動画報酬GUI 見ないボタン
	[SerializeField] GameObject mCoinRewardConfirmationGUI;//! <コインあげる系の確認ウィンドウ
	[SerializeField] GameObject mExtendTimeConfirmationGUI;//! <時間延ばす系の確認ウィンドウ
	[SerializeField] SpriteAlphaBouncingAnimation[] m_ReStartAlphaBouncing;
	/// <summary>
	/// Black overlay whose material alpha FadeOut tweens; HideTimeUpMovieButton deactivates it
	/// again.
	/// </summary>
	[SerializeField] GameObject filter;//! <タイムアップした後の、見ないキャンセルのフィルター
	[SerializeField] TimeUpAlphaAnime mTimeUpAlphaAnime;//! <タイムアップ終了中の
	[SerializeField] FishingEndGUI mFishingEndGUI;//! <フリーフィッシング終了GUI
	[SerializeField] TimeManage     mTimeManage;
	[SerializeField] GameObject     m_LogGUI;
	[SerializeField] GameObject      mComboUI;
	[SerializeField] GameObject      mReelRotation;
	/// <summary>
	/// When set from outside, ReStartAlphaBouncingEnd switches to the retrieve panel once and then
	/// clears it.
	/// </summary>
	bool mRetrieveGUIDrawFlag = false;
	[SerializeField] int            mReStartFightMaxNum;
	/// <summary>
	/// Disabled while the time-extension video runs (DecideLookTimeUpMovie) and re-enabled in
	/// ReStartAlphaBouncingEnd.
	/// </summary>
	[SerializeField] BoxCollider    mPouseButtonBoxCollider; //動画見終わるとタイムアップしてなくてもタッチ出来るように。
	/// <summary>
	/// Incremented once per finished hook-off video in LookEndMovie and exposed with
	/// GetReStartFightMaxNum so other code can compare the two.
	/// </summary>
	int mReStartFightNum = 0;
	bool        mFightEndTouchFlag   = false; //魚を釣りあげてリザルトシーンに行くとき、きえないトリを消すようにに用意。

	[HeaderAttribute("レクタングルを閉じるボタン")][SerializeField] GameObject mBackRectangle;
	bool isPauseMenu = false; //global menuで開いたのか。

	[HeaderAttribute("スタミナGUI")][SerializeField] GameObject m_StaminaGUI;
	[HeaderAttribute("コインをもらった時のウインドウ")][SerializeField] public GameObject m_RewardCoinWindow;
	[HeaderAttribute("コインをもらった時のウインドウ")][SerializeField] public UnityEngine.UI.Text m_RewardCoinText;
	[HeaderAttribute("ミッション用ターゲットGUI")][SerializeField] TargetMissionGUI m_TargetMissionGUI;

	bool mIsStaminaHookOff = false;

	[HeaderAttribute("耐えられないサイズでラインブレイクした時の表示")]
	[SerializeField] GameObject    m_OverSizedLineBreakGUI;
 	
	[HeaderAttribute("餌巻きの時消すUI")]
	[SerializeField] GameObject[] m_BaitWindingHideUI;

	[HeaderAttribute("マッチプレイ時のクリアGUI")][SerializeField] GameObject m_VsClearGUI;

	[HeaderAttribute("ミッション時のクリアGUI")][SerializeField] GameObject m_MissionClearGUI;

	[HeaderAttribute("マッチプレイ時の失敗GUI")][SerializeField] GameObject m_VsFailedGUI;

	[HeaderAttribute("ミッション時の失敗GUI")][SerializeField] GameObject m_MissionFailedGUI;

	/// <summary>
	/// When false, TouchFilter still plays its sound but does not advance the tutorial.
	/// TouchNoButton also uses it to decide whether the filter reappears after the skip dialog
	/// closes.
	/// </summary>
	private bool mTouchFilterFlag = true;                  ///< タッチフィルターで次の状態へ進めるか

	#region mono

	/// <summary>
	/// Shows the fight panel straight away through ChangeFightGUI, which also hides the rod
	/// evaluation object and places the item icon for the fight layout, then stops all sound
	/// effects left over from the previous scene.
	/// </summary>
	private void Awake()
	{		
		Input.multiTouchEnabled=true;
		
		ChangeFightGUI();
		Singleton<SoundManager> .Instance.StopAllSE();
		Input.multiTouchEnabled = true;
	}
	
	/// <summary>
	/// Starts the fishing BGM with a short fade and defers the rest of startup to WaitStart.
	/// </summary>
	private void Start( )
	{
		Input.multiTouchEnabled=true;
		
		Singleton<SoundManager> .Instance.PlayFadeBGM( "bgmFishing", SoundManager.BGMType.Primary, 0.1f );
 
		// WaitStart is called by name, after a delay of twice the current frame time, so renaming
		// the method breaks this call silently.
		Invoke( "WaitStart", Time.deltaTime*2.0f );
	}
	[SerializeField] private int mTutorialStateNumOld = -1;                 ///< チュートリアルの前回状態変数（変更確認用）
	List<GameObject> mArrayAutoMoveTestCube = new List<GameObject>();

	//!魚の配置の後はこの関数に飛ぶ
	private void WaitStart()
	{
		// Two paths. If placement is done, the screen fades in now; in Mission and VS the fade
		// calls GameStartFadeInComp to show the start popup. If placement is not done, the filter
		// stays up and Update finishes the job later.
		if(Singleton<GameManager>.Instance.LoadFishPlacementEnd){
			if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS){
				m_MissionStartFilter.SetActive( true );
				Singleton<Fade>.Instance.FadeIn( Singleton<Fade>.Instance.DefaultFadeTime, gameObject, "GameStartFadeInComp" );
				
			}else{
				Singleton<Fade>.Instance.FadeIn( Singleton<Fade>.Instance.DefaultFadeTime );
			}
			// Assumes guiArray has at least one element; the first entry opens itself before any
			// ChangeXxxGUI call happens.
			guiArray[0].ChangeGUIMySelf();
			
			if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode){
				Singleton<GameManager> .Instance.SetFishCreateAverageProbability();
			}
			
			// Clearing the placement flag here makes this setup run once, and keeps Update's
			// deferred branch from repeating it.
			Singleton<FishManager> .Instance.InitChangeFishActive();
			Singleton<GameManager>.Instance.LoadFishPlacementEnd = false;
			
		}else{
			
			// Placement still pending: the start filter covers the screen, the fade is reset with
			// 0, and mNotEndLoading hands the remaining setup to Update.
			m_MissionStartFilter.SetActive(true);
			mNotEndLoading = true;
			Singleton<Fade>.Instance.InitFade(0.0f);
			
		}

		//デバッグモードのチュートリアルならキューブを生成
		if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial){
				// Debug tutorial only: one marker cube per route point, added in order so index i
				// matches RoutePoint[i]. TutorialUpDate keeps them on their points, and
				// TutorialMoveStart's Next destroys them.
				for(int i = 0; i < Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint.Length; i++){
					GameObject obj = (GameObject)Instantiate(mAutoMoveTestCube, Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint[i], transform.rotation);
					mArrayAutoMoveTestCube.Add(obj);
				}
		}
		// Clears the debug click position shown by OnGUI.
		mDebugMouseButtonDownPosition = Vector3.zero;
		// Runs on both paths, so the player enters casting mode even while placement is pending;
		// the deferred branch in Update calls it again once placement finishes.
		castingCoroutine( );

	}

	/// <summary>
	/// デバッグ用ラベル(表示数値,色)を設定する
	/// </summary>
	private void OnGUI()
	{
		// Debug overlay, drawn only while debug mode is on. Labels are laid out for a 960 by 640
		// reference and stretched by the current screen size.
		if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode){
			// For example, a 1920 by 1280 screen gives both factors 2, so a label placed at y 200
			// is drawn at y 400 with double width and height.
			float wScale = Screen.width/960.0f;
			float hScale = Screen.height/640.0f;
		

			// GUIStyleState をnormalにセットしてから GUIStyle にセット
			GUIStyleState gs1 = new GUIStyleState();
			gs1.textColor = Color.cyan;
			GUIStyle gstyle1 = new GUIStyle();
			gstyle1.normal = gs1;
			// ラベルを設定
			if(Input.GetMouseButtonDown(0)){
				// Remembers the last left-click position so the X, Y and Z labels keep showing it
				// between clicks.
				mDebugMouseButtonDownPosition = Input.mousePosition;
			}
			GUI.Label(new Rect(0f*wScale, 200.0f*hScale, 500.0f*wScale, 100.0f*hScale), "マウスX座標:" + mDebugMouseButtonDownPosition.x, gstyle1);
			GUI.Label(new Rect(0f*wScale, 220.0f*hScale, 500.0f*wScale, 100.0f*hScale), "マウスY座標:" + mDebugMouseButtonDownPosition.y, gstyle1);
			GUI.Label(new Rect(0f*wScale, 240.0f*hScale, 500.0f*wScale, 100.0f*hScale), "マウスZ座標:" + mDebugMouseButtonDownPosition.z, gstyle1);
			GUI.Label(new Rect(0f*wScale, 260.0f*hScale, 500.0f*wScale, 100.0f*hScale), "日付 : " + Singleton<NCMBEventManager> .Instance.EventCourseDay, gstyle1);
				
				// Days since the event started. Integer division by EventsMaxNumDays gives the
				// completed cycle count; if that constant were 7, day 17 would show cycle 2.
				int day = Singleton<NCMBEventManager> .Instance.EventCourseDay; ///< イベントが開始してからの日数
				int fixedDay = day / Bass3Define.EventsMaxNumDays;//現在のイベントは何周目か
				GUI.Label(new Rect(0f*wScale, 280.0f*hScale, 500.0f*wScale, 200.0f*hScale), "イベント周回数 : " + fixedDay, gstyle1);
				GUI.Label(new Rect(0f*wScale, 300.0f*hScale, 500.0f*wScale, 200.0f*hScale), "イベント番号 : " + Singleton<GameManager> .Instance.CurrentEvent, gstyle1);
				GUI.Label(new Rect(0f*wScale, 320.0f*hScale, 500.0f*wScale, 200.0f*hScale), "釣果0 : " + Singleton<GameManager> .Instance.getEventData00(), gstyle1);
				GUI.Label(new Rect(0f*wScale, 340.0f*hScale, 500.0f*wScale, 200.0f*hScale), "釣果1 : " + Singleton<GameManager> .Instance.getEventData01(), gstyle1);
				GUI.Label(new Rect(0f*wScale, 360.0f*hScale, 500.0f*wScale, 200.0f*hScale), "通信フラグ : " + Singleton<NCMBEventManager> .Instance.IsPreparedNetwork(), gstyle1);
				GUI.Label(new Rect(0f*wScale, 380.0f*hScale, 500.0f*wScale, 200.0f*hScale), "フィッシングポイント総数 : " + Singleton<GameManager> .Instance.CountFishingPointNum, gstyle1);
				// Shown range is the base fish activation distance plus the debug extra distance
				// from the debug parameters.
				float fRange = Bass3Define.FishActiveDistance + Singleton<DebugManager> .Instance.DebugParams.isDebugFishingPointActiveDistance;
				GUI.Label( new Rect( 0f * wScale, 400.0f * hScale, 500.0f * wScale, 200.0f * hScale ), "フィッシングポイントRange : " + fRange, gstyle1 );
				
				// 色を変えて GUIStyle にセット
				gs1.textColor = Color.red;
				// The same GUIStyleState object is edited and reassigned, so every label drawn
				// after this point is red.
				gstyle1.normal = gs1;
				
				//サイズ別数量表示
				for(int i = 0; i < 4; i++){
					// Loop index cast directly to the enum, so the first four enum values label
					// the rows at y 420, 440, 460 and 480.
					SchoolChild.SizeType type = (SchoolChild.SizeType)i;
					int num = Singleton<GameManager> .Instance.GetFishSizeNum(i);

					GUI.Label(new Rect(0f*wScale, (420.0f + i * 20.0f)*hScale, 500.0f*wScale, 200.0f*hScale), type.ToString() + " " + num, gstyle1);
				}
				
				//魚の位置種別数表示
				for(int i = 0; i < 4; i++){
					SchoolController.PositionType type = (SchoolController.PositionType)i;
					int num = Singleton<GameManager> .Instance.GetPositionType(i);
					
					GUI.Label(new Rect(0f*wScale, (520.0f + i * 20.0f)*hScale, 500.0f*wScale, 200.0f*hScale), type.ToString() + " " + num, gstyle1);
				}
				
				//魚種ごとの現在数表示
				int countAvrege = 0;
				int countShow = 0;
				int countAll = 0;
				// Eight fish slots from the first map's free-map entry for the current course.
				// Each row shows the stage count, creation average and active count, and the sums
				// feed the All line drawn after the loop.
				for(int i = 0; i < 8; i++){
					FishManager.FishType fishType = Singleton<GameManager> .Instance.MapExcelData.MapInfo[0].FreeMap[( int )Singleton<GameManager>.Instance.getCourseType()].FishType[i];
					int num = Singleton<GameManager> .Instance.GetStageFishNum(i);
					int avrege = Singleton<GameManager> .Instance.GetFishCreateAverage(i);
					int alive = Singleton<FishManager> .Instance.FishActiveNum[i];
						GUI.Label(new Rect(100.0f*wScale, (420.0f + i * 20.0f)*hScale, 500.0f*wScale, 200.0f*hScale), fishType.ToString() + " " + num + " / Average " + avrege + " / Display " + alive, gstyle1);
					countAll += num;
					countAvrege += avrege;
					countShow += alive;
				}
				
				GUI.Label(new Rect(420.0f*wScale, 520.0f*hScale, 500.0f*wScale, 200.0f*hScale), "DeepAddGroupMax " + Singleton<GameManager> .Instance.GetDeepFishGroupAddMax(), gstyle1);
				GUI.Label(new Rect(420.0f*wScale, 540.0f*hScale, 500.0f*wScale, 200.0f*hScale), "DeepAddGroup " + Singleton<GameManager> .Instance.GetDeepFishGroupAddNum(), gstyle1);
				GUI.Label(new Rect(420.0f*wScale, 560.0f*hScale, 500.0f*wScale, 200.0f*hScale), "DeepAddFish " + Singleton<GameManager> .Instance.GetDeepFishAddNum(), gstyle1);
				GUI.Label(new Rect(100.0f*wScale, 580.0f*hScale, 500.0f*wScale, 200.0f*hScale), "All : " + countAll + " / Average " + countAvrege + " / Display " + countShow, gstyle1);
				
				// The pad's analog X is read only when the virtual pad singleton reports that it
				// is alive.
				if(Singleton<VirtualPad>.IsAlive){
					float keyX = Singleton<VirtualPad>.Instance.MoveAnalogKeyPositionX;
					GUI.Label(new Rect(100.0f*wScale, 600.0f*hScale, 500.0f*wScale, 300.0f*hScale), "X :" + keyX.ToString() , gstyle1);
				}
				
				//現在釣ってる魚の重さを表示
				string fishWeight = Singleton<GameManager> .Instance.FightFishWeight.ToString();
				GUI.Label(new Rect(150.0f*wScale, 200.0f*hScale, 500.0f*wScale, 100.0f*hScale), "FishWeight  " + fishWeight, gstyle1);
				
				//現在釣ってる魚の長さを表示
				string fishLength = Singleton<GameManager> .Instance.FightFishLength.ToString();
				GUI.Label(new Rect(150.0f*wScale, 220.0f*hScale, 500.0f*wScale, 100.0f*hScale), "FishLength  " + fishLength, gstyle1);
				
				//必要な体重を表示
				float missionFishWeight = 0.0f;
				// The required weight is read only in Mission and VS; in other modes the label
				// shows 0.
				if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS){
					MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
					if(!LanguageManager.Instance.CheckUSAEnglish()){
						missionFishWeight = info.necessaryFishWeight;
					}else{
						missionFishWeight = info.necessaryFishWeight;
					}
				}
				
				string keepFishWeight = missionFishWeight.ToString();
				GUI.Label(new Rect(150.0f*wScale, 140.0f*hScale, 500.0f*wScale, 100.0f*hScale), "KeepWeight  " + keepFishWeight , gstyle1);
				
				//必要な長さを表示
				string keepFishLength = Singleton<GameManager> .Instance.KeeperSize.ToString();
				GUI.Label(new Rect(150.0f*wScale, 160.0f*hScale, 500.0f*wScale, 100.0f*hScale), "KeepLength  " + keepFishLength, gstyle1);
		}
	}

	/// <summary>
	/// Two jobs per frame: finish the startup deferred by WaitStart, and tick the tutorial when it
	/// is running.
	/// </summary>
	private void Update(){
		
		// The branch finishes inside the same frame that the placement flag turns true, because
		// the flag is cleared and mNotEndLoading is reset at the end of the block.
		if(mNotEndLoading){
	        if(Singleton<GameManager>.Instance.LoadFishPlacementEnd){
				if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS){
					m_MissionStartFilter.SetActive( true );
					// The fade's completion callback goes to StageFlow by name, because this
					// object deactivates itself next.
					Singleton<Fade>.Instance.FadeIn( Singleton<Fade>.Instance.DefaultFadeTime, Singleton<StageFlow>.Instance.gameObject, "CompleteFadeIne_EffectExtra" );
					// Deactivating here stops this Update from running. It also makes
					// castingCoroutine, called later in this block, take its else branch and show
					// the casting point at once, because no coroutine can start on an inactive
					// object.
					this.gameObject.SetActive(false);
					
				}else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Preview){
					// Preview mode hides the filter and hands control to the preview manager
					// without a fade here.
					m_MissionStartFilter.SetActive( false );
					Singleton<PreviewGameManager>.Instance.PreviewStart();
					
				}
			else{
				m_MissionStartFilter.SetActive( false );
				Singleton<Fade>.Instance.FadeIn( Singleton<Fade>.Instance.DefaultFadeTime );
			}
			
			// Debug mode recomputes the fish creation averages, just as WaitStart does on the
			// immediate path.
			if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode){
				Singleton<GameManager> .Instance.SetFishCreateAverageProbability();
			}

			// Mirrors the end of WaitStart's ready path so both routes leave fish activity and the
			// placement flag in the same state.
			Singleton<FishManager> .Instance.InitChangeFishActive();
			Singleton<GameManager>.Instance.LoadFishPlacementEnd = false;
			mNotEndLoading = false;
			// Runs casting setup a second time, now that the stage is ready.
			castingCoroutine();
		}
		
		}
		
		// TutorialUpDate runs only after the game manager raises IsTutorialStartFlag; the
		// TutorialEnd step lowers it again.
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial){
			if(Singleton<GameManager>.Instance.IsTutorialStartFlag == true ){
				TutorialUpDate();
			}
			
			// Relies on enum order: sonar icons update from TutorialSonarActive onward, including
			// every later step.
			if(this.mTutorialMainState >= TutorialMainState.TutorialSonarActive){
				Singleton<FishManager>.Instance.SonarIconUpdate();
			}
		}
	}
	
	
	/// <summary>
	/// Fade completion callback named in WaitStart, so it must stay public under this name. Mission
	/// shows the mission popup and VS the versus popup; other modes show nothing.
	/// </summary>
	public void GameStartFadeInComp(){
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission){
			m_MissionStartGUI.SetActive(true);
		}
		else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS){
			m_VSStartGUI.SetActive( true );
		}
	}

	/// <summary>
	/// ボート移動GUIへチェンジ
	/// </summary>
	public void ChangeBoatMoveGUI()
	{
		// Opens the first guiArray entry that carries a BoatMoveGUI. If none is found, no panel
		// changes, but the pad, pause button and item icon below are still set up.
		foreach(GUIBase gui in guiArray)
		{
			BoatMoveGUI boatMoveGUI = gui.gameObject.GetComponent<BoatMoveGUI>( );
			if(boatMoveGUI != null ){
				CnageGUI( boatMoveGUI );
				break;
			}
		}
		
		/// バーチャルテンキー表示
		VirtualPad.Instance.gameObject.SetActive(true);
		m_PauseButton.SetActive( true );
		// Lure equipment is not offered while moving the boat; ChangeCastingGUI turns it back on.
		m_CommonGUI.IsLureEquipGUI = false;
		mItemIconGUI.gameObject.SetActive( true );
		mItemIconGUI.SetPosBoatMove();
		
	}

	/// <summary>
	/// キャスティングへチェンジ 
	/// </summary>
	public void ChangeCastingGUI()
	{
		// Same lookup pattern as the other ChangeXxxGUI methods, but it searches for CastingGUI.
		foreach(GUIBase gui in guiArray)
		{
			CastingGUI castGUI = gui.gameObject.GetComponent<CastingGUI>( );
			if(castGUI != null ){
				CnageGUI( castGUI );
				break;
			}
		}
		//ルアーがアニメーションしてたらポーズ
		if(PlayerManager.Instance.CurrentEquipLure && PlayerManager.Instance.CurrentEquipLure.GetComponent<LureAnimController>()){
			PlayerManager.Instance.CurrentEquipLure.GetComponent<LureAnimController>().AnimatorEnabled(false);
		}
		// Surface and underwater cameras go back to the configured starting angle so each cast
		// starts from the same view.
		StageCameraManager.Instance.SurfaceAndUnderCameraRotationReset(DefineTable.Instance.CameraParame.InitCameraAngle);
		m_CommonGUI.IsLureEquipGUI = true;
		setActiveCastLengthGUI( true );
		mItemIconGUI.gameObject.SetActive( true );
		mItemIconGUI.SetPosBoatMove();
	}
	
	//!ルアーのエクイップ画面を勝手に開く条件
	public void ConditionsLureEquipOpen(){
		// Prompts the player to pick another lure when the equipped one is finite and none are
		// owned. The lure type is used as an index into the infinite-lure flags and into the
		// ownership lookup, so both must cover every type.
		int lureType = (int)PlayerManager.Instance.getLureAction.BassLureType;
		if( DefineTable.Instance.LureParame.Common_InfiniteLureFlag[ lureType ] == false 
			&& Singleton<GameManager>.Instance.PlayerData.getLureOwned( lureType ) == 0 ){
			// Only plays the equip window's button animation; the window itself decides what the
			// player sees next.
			m_LureEquipWindow.startButtonAnimation();
		}
	}

	/// <summary>
	/// リトリーブGUIへチェンジ 
	/// </summary>
	public void ChangeRetrieveGUI()
	{
		// Opens the retrieve panel and moves the item icon to its fight position.
		foreach(GUIBase gui in guiArray)
		{
			RetrieveGUI retrieveGUI = gui.gameObject.GetComponent<RetrieveGUI>( );
			if(retrieveGUI != null ){
				CnageGUI( retrieveGUI );
				break;
			}
		}
		// The reel emission effect is hidden on entry; other code turns it back on.
		m_ReelButtonEmission.SetActive( false );
		mItemIconGUI.gameObject.SetActive( true );
		mItemIconGUI.SetPosFight();
	}
	
	/// <summary>
	/// ファイトGUIへチェンジ
	/// </summary>
	public void ChangeFightGUI()
	{
		// The fight root object is activated first, so the FightGUI found under it can open.
		if(mFightGUI.activeSelf == false ){
			mFightGUI.SetActive( true );
		}
		foreach(GUIBase gui in guiArray)
		{
			FightGUI fightGUI = gui.gameObject.GetComponent<FightGUI>( );
			if(fightGUI != null ){
				CnageGUI( fightGUI );
				break;
			}
		}
		
		// The rod evaluation object is optional, hence the null check before hiding it.
		if(m_RodEvaluation){
			m_RodEvaluation.SetActive(false);
		}
		
		mItemIconGUI.gameObject.SetActive( true );
		mItemIconGUI.SetPosFight();
	}
	
	/// <summary>
	/// ゲームメニュー系へチェンジ
	/// </summary>
	public void ChangeGameMenuGUI()
	{
		foreach(GUIBase gui in guiArray)
		{
			GameMenuGUI gameMenuGUI = gui.gameObject.GetComponent<GameMenuGUI>( );
			if(gameMenuGUI != null ){
				CnageGUI( gameMenuGUI );
				break;
			}
		}
	}
	
	
	/// <summary>
	/// ランディング系へチェンジ
	/// </summary>
	public void ChangeLandingGUI()
	{
		foreach(GUIBase gui in guiArray)
		{
			LandingGUI landingGUI = gui.gameObject.GetComponent<LandingGUI>( );
			if(landingGUI != null ){
				CnageGUI( landingGUI );
				break;
			}
		}
		mItemIconGUI.gameObject.SetActive( false );
	}
	
	/// <summary>
	/// Returns the first entry with a LandingGUI, or null when none has one; callers must handle
	/// null.
	/// </summary>
	public LandingGUI GetLandingGUI()
	{
		foreach(GUIBase gui in guiArray)
		{
			LandingGUI landingGUI = gui.gameObject.GetComponent<LandingGUI>( );
			if(landingGUI != null ){
				return landingGUI;
			}
		}
		return null;
	}
 
	/// <summary>
	/// リザルト系へチェンジ
	/// </summary>
	public void ChangeResultGUI()
	{
		// Switches to the result panel and hides the item icon, which has no place on the result
		// screen.
		foreach(GUIBase gui in guiArray)
		{
			ResultGUI resultGUI = gui.gameObject.GetComponent<ResultGUI>( );
			if(resultGUI != null ){
				CnageGUI( resultGUI );
				break;
			}
		}
		mItemIconGUI.gameObject.SetActive( false );
	}
	
	
	/// <summary>
	/// GUIのチェンジ
	/// </summary>
	public void CnageGUI(GUIBase gui)
	{
		// Closes every assigned panel, the target included, then opens the target, so at most one
		// panel from guiArray stays open. Calling it for the panel already open closes and reopens
		// it. The search loops above read gui.gameObject on each entry without a null check, so
		// they need every slot filled.
		foreach(GUIBase g in guiArray)
		{
			if(g != null){
				g.Close();
			}
		}
		
		// gui is dereferenced without a check, so passing null throws after all panels have
		// already been closed.
		gui.Open();
	}

	/// <summary>
	/// 全てのGUIを閉じる
	/// </summary>
	public void CloseGUI()
	{
		foreach(GUIBase g in guiArray)
		{
			if(g != null){
				g.Close();
			}
		}
	}

	/// <summary>
	/// Retrive時に非表示にするものをすべて非表示にする
	/// </summary>
	public void hideRitriaveGameObject()
	{
		// See m_HideRetriaveGUI for the non-null requirement.
		for ( int i=0; i < m_HideRetriaveGUI.Length; ++i ) m_HideRetriaveGUI[ i ].SetActive( false );
		mItemIconGUI.gameObject.SetActive( false );

	}
	/// <summary>
	/// キャスティングのタイミングコルーチン
	/// </summary>
	public void castingCoroutine()
	{	
		// Despite its name this is a plain method that puts the stage back into casting mode:
		// player pose, camera, boat, GUI, virtual pad layout and target mode. It is called at
		// startup and presumably after each retrieve ends.
		Singleton<SoundManager> .Instance.StopSE( "seBoatmove" );
	
		Player player = PlayerManager .Instance.Player;
		// Player setup is skipped in Preview and when there is no player.
		if(Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Preview && player){
			player .startAnimation( "Wait" );
			player .setLocalPosition( "Wait" );
			player .setActiveFishingRod( true );
			player.StartCastPoint( true );
			// -1 clears the fish the player was aiming at, so the next cast starts without a
			// target.
			player.TargetFishNum = -1; //釣ろうとしてる魚を-1に
		}
		
		// Camera, boat and GUI changes follow one another in this order; ChangeCastingGUI also
		// resets the camera angle and shows the cast length display.
		StageCameraManager .Instance.ChangeCamera( StageCameraManager .CameraType .CastingCamera ); //!キャスティングビューにカメラ切り替え
		BoatManager .Instance.setCasting( true );
		BoatManager .Instance.resetParam();
		ChangeCastingGUI(); //!キャスティングGUI更新
		VirtualPad .Instance.setVirtualPadGUI( "g_casting_area" );

 		PlayerManager.Instance.Player.CastPointSetUp();

		/// チュートリアル時はフィッシングボタンのコライダーを元に戻す
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial && mFishingButtonBoxCollider){
			mFishingButtonBoxCollider.size = mFishingButtonInitialColliderSize;
			mFishingButtonBoxCollider.center = mFishingButtonInitialColliderCenter;
			// This increment completes the TutorialTouchFishing step: its Update waits for
			// mTutorialStateNum to differ from the snapshot.
			mTutorialStateNum++;
		}

		StageCameraManager .Instance .ChangePlayerCameraState( PlayerCamera .StateType .Casting );

		// Coroutines need an active object. When inactive, for example after Update deactivated it
		// for Mission or VS, the casting point appears with no delay.
		if ( gameObject.activeInHierarchy )
		{
			StartCoroutine( "changeCastingCamera" );
		}else{
			m_CastingPoint .SetActive( true );
		}
		// Target mode starts and probability notices are cleared each time casting begins.
		m_CommonGUI .startTargetMode();
		Singleton<FishManager> .Instance.NoticeProbabilityFlag = false;
		Singleton<InGameGUIManager> .Instance .ConditionsLureEquipOpen();
	}

	/// <summary>
	/// キャスティングのキャンセル
	/// </summary>
	public void closeCastingCancel()
	{
		// Forwards a cast cancel to the first retrieve panel found; does nothing when none exists.
		foreach(GUIBase gui in guiArray)
		{
			RetrieveGUI retrieveGUI = gui.gameObject.GetComponent<RetrieveGUI>( );
			if(retrieveGUI != null ){
				retrieveGUI.castingCancel();
				break;
			}
		}
	}

	/// <summary>
	/// 少し待ってからキャスティングポイントを表示
	/// </summary>
	private IEnumerator changeCastingCamera()
	{
		// The short delay gives the camera switch to the casting view time to take effect before
		// the marker appears.
		yield return new WaitForSeconds( 0.05f );
		m_CastingPoint.SetActive( true );
	}

	/// <summary>
	/// テンションゲージの表示切り替え
	/// </summary>
	public void setVisibleTensionGauge( bool isVisible )
	{
		// Hiding also zeroes the slider, so the gauge starts empty the next time it is shown. The
		// tension object must carry a UI Slider.
		if( !isVisible ){
			m_TensionGauge.GetComponent<UnityEngine.UI.Slider>( ).value = 0.0f;
		}
		m_TensionGauge.SetActive( isVisible );
	}

	/// <summary>
	/// Fetches the Slider component on each call; nothing is cached.
	/// </summary>
	public UnityEngine.UI.Slider getTensionGaugeSlider()
	{
		return m_TensionGauge.GetComponent<UnityEngine.UI.Slider>( );
	}

	public void changeButton( CommonGUI.ButtonType buttonType )
	{
		m_CommonGUI.changeButton( buttonType );
	}

	public void hideButton()
	{
		m_CommonGUI.hideButton();
	}

	public void setActiveLineLengthGUI( bool isActive )
	{
		m_CommonGUI.setActiveLineLengthGUI( isActive );
	}

	public void setActiveCastLengthGUI( bool isActive )
	{
		m_CommonGUI.setActiveCastLengthGUI( isActive );
	}

	public void startFishOnMessage()
	{
		m_MessageGUI.startFishOnMessage();
	}

	public void startHookOffMessage()
	{
		m_MessageGUI.startHookOffMessage();
	}

	public void startContinueMessage()
	{
		m_MessageGUI.startContinueMessage();
	}

	public void setPauseButtonActive( bool isActive )
	{
		m_CommonGUI.setActivePauseButton( isActive );
	}

	public Transform NpcNameLabelCanvas
	{
		get
		{
			return m_NpcNameLabelCanvas;
		}
	}

	public void TargetItemCancel()
	{
		m_CommonGUI.TargetItemCancel();
	}

	public CastingGUI CastGUI
	{
		get
		{
			return m_CastingGUI.GetComponent<CastingGUI>( );
		}
	}

	/// <summary>
	/// タッチフィルタータッチ
	/// </summary>
	private void TouchFilter()
	{
		// Taps on the full-screen filter advance the tutorial only when mTouchFilterFlag allows
		// it; the button sound plays either way.
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		// Any change in mTutorialStateNum is what the polling Update substates react to.
		if(mTouchFilterFlag){
			mTutorialStateNum++;
		}
		// The counter never goes past the length of the window table.
		if(mTutorialStateNum > Bass3Define.IsTutorialActiveWindow.Length){
			mTutorialStateNum = Bass3Define.IsTutorialActiveWindow.Length;
		}
	}

	public void SetActiveTextUpWindow(bool flag)
	{
		mTextUpWindow.SetActive(flag);
	}

	public void SetActiveTextUnderWindow(bool flag)
	{
		mTextUnderWindow.SetActive(flag);
	}

	/// <summary>
	/// 上の説明ウィンドウの初期化
	/// </summary>
	private void SubInitializeUpWindow(bool flag)
	{
		// Shows or hides the upper text window as a whole. With flag false the text and the touch
		// filter are hidden too, so touches reach the game while the step waits for a game event.
		SetActiveTextUpWindow(flag);
		// The upper window loads text for indices 0 up to and including TutorialTextNumMax; the
		// lower window stops one short of it.
		if(mTouchTutorialTextNum >= 0 && mTouchTutorialTextNum <= Bass3Define.TutorialTextNumMax){
			// The file name uses two digits, so index 3 loads tutorial/tutorial03.
			mTutorialUpText.setTextFileName("tutorial/tutorial" + mTouchTutorialTextNum.ToString("D2"), 5);
		}
		mTutorialUpText.gameObject.SetActive(flag);
		mTextUpWindow.SetActive(flag);
		// Snapshot for change detection: the step's Update advances as soon as mTutorialStateNum
		// moves away from this value.
		mTutorialStateNumOld = mTutorialStateNum;
		// Filter visibility follows the window flag here; several steps then override it.
		mTouchFilter.SetActive(flag);
		// Moves the caller's step out of Init, so callers must call one of the two window
		// initializers in every Init.
		mTutorialSubState = TutorialSubState.TutorialSubUpdate;
	}

	/// <summary>
	/// 下の説明ウィンドウの初期化
	/// </summary>
	private void SubInitializeUnderWindow(bool flag)
	{
		SetActiveTextUnderWindow(flag);
		// Same as the upper window but with the lower text objects; see the upper initializer for
		// range and snapshot rules.
		if(mTouchTutorialTextNum >= 0 && mTouchTutorialTextNum < Bass3Define.TutorialTextNumMax){
			mTutorialUnderText.setTextFileName("tutorial/tutorial" + mTouchTutorialTextNum.ToString("D2"), 5);
		}
		mTutorialUnderText.gameObject.SetActive(flag);
		mTextUnderWindow.SetActive(flag);
		mTutorialStateNumOld = mTutorialStateNum;
		mTouchFilter.SetActive(flag);
		mTutorialSubState = TutorialSubState.TutorialSubUpdate;
	}

	/// <summary>
	/// 移動画面の表示物を隠す
	/// </summary>
	private void InitializeFishWindow()
	{
		// Hides the boat-move HUD (pad, pause, item, fishing and cast buttons, map, sonar, timer,
		// back button) so the first explanations appear on a bare screen; later steps turn parts
		// back on one at a time.
		mVirtualPad.SetActive(false);
		mPauseButton.gameObject.SetActive(false);
		mItemEffectEnd.SetActive(false);
		mFishingButton.gameObject.SetActive(false);
		mCastingButton.gameObject.SetActive(false);
		mMinMap.SetActive(false);
		mSonar.SetActive(false);
		mItemButton.gameObject.SetActive(false);
		mTime.SetActive(false);
		mBackBoatButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// リトリーブ画面の表示物を隠す
	/// </summary>
	private void InitializeRetrieveWindow()
	{
		// Hides the retrieve HUD pieces; the steps that call this turn some of them back on right
		// after.
		mTime.SetActive(false);
		mBackCastingButton.gameObject.SetActive(false);
		mActionButton.SetActive(false);
		mAppealFream.SetActive(false);
		mCameraController.SetActive(false);
		mLineLength.SetActive(false);
	}

	/// <summary>
	/// 次のチェックポイントへ向けたアナログキー位置を決め、到着したかを返す
	/// </summary>
	private bool AutoMove(Vector3 boatPos, Vector3 boatForward, Vector3 nextPos, float length)
	{
		// Steers the tutorial boat. nowAngle is the yaw of the direction toward nextPos plus 180,
		// which is compared with nextAngle. A difference beyond the configured limit sets X to
		// 0.25 or -0.25, otherwise 0; Y is fixed at 1.5. Returns true once the boat is within
		// length of the point.
		Quaternion target = Quaternion.LookRotation(nextPos - boatPos);
		// The +180 matches the angle computed when a new checkpoint is chosen in
		// TutorialMoveStart, so both sides of the comparison use the same convention.
		float angle = target.eulerAngles.y + 180.0f;
		nowAngle = angle;
		float limitAngle = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().angle;
		// Example with limit 10 and nextAngle 190: nowAngle 205 gives 15 > 10 and X 0.25; nowAngle
		// 175 gives -15 and X -0.25; nowAngle 195 gives 5 and X 0.
		if(nowAngle - nextAngle > limitAngle){
			mTutorialAnalogKeyPositionX = 0.25f;
		}else if(nowAngle - nextAngle < -limitAngle){
			mTutorialAnalogKeyPositionX = -0.25f;
		}else{
			mTutorialAnalogKeyPositionX = 0.0f;
		}
		// Forward input is constant, so the boat never stops on its own; arrival is decided only
		// by the distance test.
		mTutorialAnalogKeyPositionY = 1.5f;
		// Arrival is a straight distance check against length, the NextStateLength from the
		// tutorial settings.
		if(Vector3.Distance(nextPos, boatPos) < length){
			return true;
		}
		return false;
	}

	/// <summary>
	/// キャストポイントの自動移動
	/// </summary>
	private void AutoMoveCastingPoint()
	{
		// Sweeps the cast point sideways: the pad's AutoMoveCastAngleFlag picks the direction and
		// the 0.35 step is scaled by the horizontal resolution factor.
		float scaleX = Singleton<AppInfo>.Instance.ResolutionScale.x;
		if(Singleton<VirtualPad>.Instance.AutoMoveCastAngleFlag){
			mTutorialAnalogKeyPositionX = 0.35f * scaleX;
		}else{
			mTutorialAnalogKeyPositionX = -0.35f * scaleX;
		}
	}

	/// <summary>
	/// 矢印の位置を設定(右が0なら右矢印は非表示)
	/// </summary>
	private void ArrowPositionSet(Vector2 LeftArrow, Vector2 RightArrow)
	{
		// Positions are given at reference resolution and scaled per axis. The left arrow is
		// always moved; activating it is left to the caller.
		float scaleX = Singleton<AppInfo>.Instance.ResolutionScale.x;
		float scaleY = Singleton<AppInfo>.Instance.ResolutionScale.y;
		ArrowParent0.transform.SetLocalPositionX(LeftArrow.x * scaleX);
		ArrowParent0.transform.SetLocalPositionY(LeftArrow.y * scaleY);
		// A zero-length right position means the step uses one arrow only.
		if(RightArrow.magnitude != 0.0f){
			ArrowParent1.transform.SetLocalPositionX(RightArrow.x * scaleX);
			ArrowParent1.transform.SetLocalPositionY(RightArrow.y * scaleY);
		}else{
			// Only the right arrow sprite is hidden; its parent keeps its last position.
			mArrow1.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// チュートリアルUpDateメソッド
	/// </summary>
	public void TutorialUpDate(){

		// Debug tutorial only: markers are moved back onto the current route points each frame, so
		// edits made to RoutePoint at run time show up. The list is null after TutorialMoveStart's
		// Next, and the null check skips the loop body from then on.
		if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial){
				for(int i = 0; i < Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint.Length; i++){
					if(mArrayAutoMoveTestCube != null && mArrayAutoMoveTestCube[i] != null){
					mArrayAutoMoveTestCube[i].transform.localPosition = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint[i];
					}
				}
				
		}


		// Each case is one tutorial step with its own Init, Update and Next substates; Init and
		// Next run for one frame each, while Update repeats until its condition is met.
		switch(mTutorialMainState){
			case TutorialMainState.TutorialStart:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						// The window table, indexed by the progress counter, picks the upper or
						// lower text window for this step.
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
						}
						else{
							SubInitializeUnderWindow(true);
						}
						// The opening step starts from a bare screen with the skip button shown
						// and the game manager marked as in tutorial.
						InitializeFishWindow();
						mSkipButton.gameObject.SetActive(true);
						// Tells the game manager the tutorial has begun; TutorialEnd clears it
						// again when the start place is the tutorial.
						Singleton<GameManager>.Instance.StartTutorialFlag = true;
						
						break;

					}
					
					
					
					case TutorialSubState.TutorialSubUpdate:
					{						

						// Advances after a filter tap (TouchFilter) changes the counter; the text
						// index moves on in the same frame.
						if(mTutorialStateNum != mTutorialStateNumOld){
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							// The next step's Init loads the next text file from this index.
							mTouchTutorialTextNum++;
						}
						// Fishing button and sonar are hidden again every frame while this step is
						// shown.
						mFishingButton.gameObject.SetActive(false);
						mSonar.SetActive(false);
						break;
					}
					
					
					case TutorialSubState.TutorialSubNext:
					{
						// Enum arithmetic: the next declared step follows.
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						break;
					}
					
					default:
						break;
				}
				break;
			}
			//------------------------
			// ゲームの説明
			//------------------------
			case TutorialMainState.TutorialHandleActive:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
						}
						else{
							SubInitializeUnderWindow(true);
						}
						
						/// ゲームの説明
						mTitleFream.gameObject.SetActive(true);
					
						// Skip button height follows the device: for example, if the native height
						// is twice OriginalHeight, the configured position is doubled.
						Vector2 vec = Singleton<AppInfo>.Instance.NativeResolution;
						float scaleY = vec.y / Bass3Define.OriginalHeight;
						// Slot 1 of SkipButtonPosY is the normal position; steps that show the
						// instruction frame move the button to slot 2 and restore slot 1
						// afterwards.
						mSkipButton.gameObject.transform.SetLocalPositionY(Bass3Define.SkipButtonPosY[1] * scaleY);
						
						mVirtualPad.SetActive(true);
						mArrow0.gameObject.SetActive(true);
						
						Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Handle;
						Vector2 vec1 = Vector2.zero;
						// A zero right position hides the right arrow; see ArrowPositionSet.
						ArrowPositionSet(vec0, vec1);
						
						// Arrow animation states are chosen by name: default here and for most
						// steps, sonar for the sonar step.
						mAnimatorArrowParent0.Play("default");

						//共通タイトル
						mTitle.gameObject.SetActive(true);

						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{			
						
						// Debug option to re-apply arrow positions every frame, so tuned values
						// show up live; the same pattern recurs in later steps.
						if(Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet){
							Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Handle;
							Vector2 vec1 = Vector2.zero;
						    ArrowPositionSet(vec0, vec1);
						}
						
						if(mTutorialStateNum != mTutorialStateNumOld){
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						
						mSonar.SetActive(false);
						
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mArrow0.gameObject.SetActive(false);
						
						break;
					}
					
					default:
						break;
				}
				break;
			}			
		
			//------------------------
			// ソナーの説明
			//------------------------
			case TutorialMainState.TutorialSonarActive:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
						}
						else{
							SubInitializeUnderWindow(true);
						}
					
						/// ソナー
						mSonar.SetActive(true);
						mArrow0.gameObject.SetActive(true);
						
						Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Sonar;
						Vector2 vec1 = Vector2.zero;
						ArrowPositionSet(vec0, vec1);
						
						mAnimatorArrowParent0.Play("sonar");
						// Negating the y scale flips the arrow vertically for the sonar.
						// TutorialTouchFishing's Init flips it again, so the arrow is upright from
						// that step on.
						mArrow0.scale = new Vector3(mArrow0.scale.x, mArrow0.scale.y*-1, mArrow0.scale.z);
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						
						if(Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet){
							Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Sonar;
							Vector2 vec1 = Vector2.zero;
						    ArrowPositionSet(vec0, vec1);
						}						
					
						/// 最後タッチで次状態へ
						if(mTutorialStateNum != mTutorialStateNumOld){
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mArrow0.gameObject.SetActive(false);
						break;
					}
					
					default:
						break;
				}
				break;
			}					

			//------------------------
			// 船をタッチで移動
			//------------------------
			case TutorialMainState.TutorialMoveStart:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{

						// Progress here comes from reaching checkpoints, not from taps, so both
						// window variants first hide their fish icon until the route is finished.
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
							
							mUpTextFishIcon.gameObject.SetActive(false);
						}
						else{
							SubInitializeUnderWindow(true);
									
							mUnderTextFishIcon.gameObject.SetActive(false);
					
						}
						
						mFingerIcon.gameObject.SetActive(true);
						mTitle.gameObject.SetActive(true);
						/// 船へのタッチ操作を防止
						mTouchFilterFlag = false;
						// Filter hidden and mTouchFilterFlag false, so taps can neither reach the
						// boat through the filter nor advance the step.
						mTouchFilter.SetActive(false);
						/// 初めの指定方向を確認
						Vector3 point = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint[mCountCheckPoint];
						Quaternion target = Quaternion.LookRotation(point - mBoat.transform.position);
						float angle = mBoat.transform.eulerAngles.y;
						// The first target angle is the boat's current yaw; later checkpoints use
						// the point direction plus 180.
						nextAngle = angle;
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						
						// Auto movement is restarted every frame; the finger icon follows the
						// pad's analog key, offset by the configured finger offset scaled to
						// resolution.
						Singleton<VirtualPad>.Instance.AutoMoveStart();
						Vector3 analogKey = Singleton<VirtualPad> .Instance.getAnalogKeyPoint();
						float scaleX = Singleton<AppInfo>.Instance.ResolutionScale.x;
						float scaleY = Singleton<AppInfo>.Instance.ResolutionScale.y;
						float offsetX = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().FingerOffsetX * scaleX;
						float offsetY = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().FingerOffsetY * scaleY;
						float pointZ = mFingerIcon.transform.position.z;
						// Z is taken from the icon's world position, while x and y are written
						// into its local position.
						Vector3 offset = new Vector3(analogKey.x+offsetX, analogKey.y+offsetY, pointZ);
						mFingerIcon.transform.localPosition = offset;
						
						// 船を動かす
						Vector3 point = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint[mCountCheckPoint];
						float length = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().NextStateLength;
						// AutoMove also sets the steering values that other code reads through
						// TutorialAnalogKeyPositionX and Y.
						bool isMoveFinish = AutoMove( mBoat.transform.position,
														mBoat.transform.forward,
														point,
														length);
						
						// On arrival the checkpoint index moves on; after the last point the step
						// ends by itself.
						if(isMoveFinish){
							
							// チェックポイント更新
							mCountCheckPoint++;
							// After the last route point the fish icon reappears in whichever
							// window is active, and both counters advance without a tap, because
							// nothing else changes them in this step.
							if(mCountCheckPoint >= Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint.Length)
							{
								mTutorialSubState = TutorialSubState.TutorialSubNext;
								if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
									mUpTextFishIcon.gameObject.SetActive(true);
								}
								else{
									mUnderTextFishIcon.gameObject.SetActive(true);
								}
								// This direct increment replaces the filter tap that most steps
								// wait for.
								mTutorialStateNum++;
								mTouchTutorialTextNum++;
							}else{
								// Otherwise the next checkpoint's direction becomes the new target
								// angle for AutoMove.
								point = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint[mCountCheckPoint];
								Quaternion target = Quaternion.LookRotation(point - mBoat.transform.position);
								// Same +180 convention as AutoMove, so the next frame's comparison
								// starts near zero when the boat already faces the point.
								float angle = target.eulerAngles.y + 180;
								nextAngle = angle;
							}
							
						}
						break;

					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mFingerIcon.gameObject.SetActive(false);
						mTouchFilterFlag = true;
						mTouchFilter.SetActive(true);
						mTutorialAnalogKeyPositionX = 0;
						mTutorialAnalogKeyPositionY = 0;
						// Steering is reset and the boat is stopped before the next step, so it
						// does not drift while the next text is read.
						mBoat.stop();/// ボートの位置合わせ
						Singleton<VirtualPad>.Instance.EndAutoMove();
						//　確認用キューブの破棄
						if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial){
							for(int i = 0; i < Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint.Length; i++){
								Destroy(mArrayAutoMoveTestCube[i]);
							}
							mArrayAutoMoveTestCube.Clear();
							mArrayAutoMoveTestCube = null;
						}
						break;
					}
					
					default:
						break;
				}
				break;
			}			

			//------------------------
			// フィッシングボタンを押す
			//------------------------
			case TutorialMainState.TutorialTouchFishing:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
						}
						else{
							SubInitializeUnderWindow(true);
									
						}
								
						/// 自動でブレーキ、停止したらフィッシングボタン表示待ち
						mTitle.gameObject.SetActive(true);						
						// Title sprite picked by language: Japanese gets the jp sprite, every
						// other language the en sprite.
						if(LanguageManager.Instance.inLanguage != SystemLanguage.Japanese) {
							mTitle.SetSprite("tu_title_01_en");
						}else{
							mTitle.SetSprite("tu_title_01_jp");
						}
						// Caches the collider and saves its size multiplied by the sprite's auto
						// scale (depth 0.2) plus its center, so castingCoroutine can restore them
						// later.
						mFishingButtonBoxCollider = mFishingButton.gameObject.GetComponent<BoxCollider>();					
						AutoScaleSpriteXY script = mFishingButton.gameObject.GetComponent<AutoScaleSpriteXY>();
						Vector2 scale = script.Scale;
						// Example: a 1 by 0.5 collider on a sprite scaled 2 by 2 is saved as 2 by
						// 1 by 0.2.
						mFishingButtonInitialColliderSize = new Vector3(mFishingButtonBoxCollider.size.x*scale.x, mFishingButtonBoxCollider.size.y*scale.y, 0.2f);
						mFishingButtonInitialColliderCenter = mFishingButtonBoxCollider.center;
						// The saved size is applied, then immediately replaced by a huge box so
						// that a touch anywhere on screen hits the fishing button.
						mFishingButtonBoxCollider.size = mFishingButtonInitialColliderSize;
						
						/// フィッシングボタンタッチ限定化
						mFishingButtonBoxCollider.size = new Vector3(100000.0f, 1000000.0f, 0.2f);
						
						// Flips the arrow back upright after the vertical flip done in the sonar
						// step.
						mArrow0.scale = new Vector3(mArrow0.scale.x, mArrow0.scale.y*-1, mArrow0.scale.z);
						Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_FishingButton;
						Vector2 vec1 = Vector2.zero;
						ArrowPositionSet(vec0, vec1);
						
						mAnimatorArrowParent0.Play("default");
						
						// Filter hidden and flag false: the only way forward is the fishing
						// button, whose press leads to castingCoroutine's counter increment.
						mTouchFilterFlag = false;
						mTouchFilter.SetActive(false);

						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{

						/// ボート停止15秒経過確認
						if(mBoat.getSpeed < 0.5f && mTutorialStopBoatFlag == false){
							// 停止開始
							mTutorialStopBoatFlag = true;
							// The stop timer starts the first frame the boat's speed drops below
							// 0.5; after that it keeps counting even if the boat speeds up again.
							mTutorialStopBoatTime = 0.0f;
						}else if(mTutorialStopBoatFlag == true){
							// 停止中
							mTutorialStopBoatTime += 30.0f * Time.deltaTime;
						}
						
						// 15秒間停止した
						if(mTutorialStopBoatTime >= 15.0f && mTutorialStopBoatEnd == false){
							// 停止終了1回のみ
							mTutorialStopBoatEnd = true;
							// Runs once, guarded by mTutorialStopBoatEnd: the fishing button and
							// its arrow appear once the stop counter reaches 15.
							mFishingButton.gameObject.SetActive(true);
							mArrow0.gameObject.SetActive(true);
						}
					
						// Pause button hidden again each frame while the fishing button is the
						// only allowed input.
						mPauseButton.gameObject.SetActive(false);
						
						if(Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet){
							Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_FishingButton;
							Vector2 vec1 = Vector2.zero;
							ArrowPositionSet(vec0, vec1);
						}						

						/// フィッシングボタンタッチで次状態へ
						if(mTutorialStateNum != mTutorialStateNumOld){
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
	
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						
						// Fishing button and arrow are hidden and filter taps allowed again for
						// the next explanation.
						mFishingButton.gameObject.SetActive(false);
						mArrow0.gameObject.SetActive(false);
						
						/// フィッシングボタンタッチ限定化解除
						mTouchFilterFlag = true;
						// The enlarged collider was already restored by castingCoroutine before
						// this step ends.
						mTouchFilter.SetActive(true);

						break;
					}
					
					default:
						break;
				}
				break;
			}			

			//------------------------
			// 水中カメラ説明
			//------------------------
			case TutorialMainState.TutorialUnderwaterCamera:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
						}
						else{
							SubInitializeUnderWindow(true);
						}
						
						mCastingItemButton.gameObject.SetActive(false);
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						mPauseButton.gameObject.SetActive(false);
						if(mTutorialStateNum != mTutorialStateNumOld){
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						// Opens the lure equip window's animation at the end of the camera step
						// and records that it has been opened once.
						m_LureEquipWindow.startButtonAnimation();
						mIsOpenLureEquipWindow = true; //！　1回目にルアーエクイップ開けている
						break;
					}
					
					default:
						break;
				}
				break;
			}			
		
			//------------------------
			// ルアー選択説明
			//------------------------
			case TutorialMainState.TutorialLureSelect:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
						}
						else{
							SubInitializeUnderWindow(true);
						}
						mCastingItemButton.gameObject.SetActive(false);
						
						// Both counters start at the configured StartLureIconPoint, so the first
						// Update frame changes nothing until the accumulator's integer part moves
						// on.
						countChangeLureTime = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().StartLureIconPoint;
						countChangeLureNum = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().StartLureIconPoint;
						
						// TutorialLureChangeNum maps carousel slot to lure type. The player's
						// lure, the equip cursor and the fish range box are all updated together,
						// and must stay in step in Update and Next too.
						int num = Bass3Define.TutorialLureChangeNum[countChangeLureNum];
						PlayerManager.Instance.Player.CurrentEquipBassLure = (BassLure.LureType)num;
						m_LureEquipWindow.tutorialChangeLureSerectCursor(num);
						// The range box is refreshed and put into its wait phase each time the
						// shown lure changes.
						Singleton<FishManager>.Instance.fishRangeBox.changeBox();
						Singleton<FishManager>.Instance.fishRangeBox.setPhaseWait();
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						mPauseButton.gameObject.SetActive(false);
						
						// LureIconMoveTime is a rate in slots per second: with 2 and a start of 0,
						// after 1.6 seconds the accumulator is 3.2 and slot 3 shows; at 2.5
						// seconds it is 5, and 5 % 5 wraps to slot 0.
						float changeSpeed = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().LureIconMoveTime;
						countChangeLureTime = countChangeLureTime + changeSpeed * Time.deltaTime;
						// The modulo assumes five entries in TutorialLureChangeNum.
						int nowNum = (int)countChangeLureTime % 5; //5種類あるから、0-4
						
						// The lure is applied only when the slot changes, not every frame.
						if(nowNum != countChangeLureNum){
							countChangeLureNum = nowNum;
							int num = Bass3Define.TutorialLureChangeNum[countChangeLureNum];
							PlayerManager.Instance.Player.CurrentEquipBassLure = (BassLure.LureType)num;
							m_LureEquipWindow.tutorialChangeLureSerectCursor(num);
							Singleton<FishManager>.Instance.fishRangeBox.changeBox();
							Singleton<FishManager>.Instance.fishRangeBox.setPhaseWait();
						}
						
						if(mTutorialStateNum != mTutorialStateNumOld){
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						//Crankbaitを選択後、エクイップ枠を閉じる
						int num = Bass3Define.TutorialLureChangeNum[1];
						// Slot 1 of TutorialLureChangeNum is the lure left equipped when the
						// carousel stops, before the equip window closes.
						PlayerManager.Instance.Player.CurrentEquipBassLure = (BassLure.LureType)num;
						m_LureEquipWindow.tutorialChangeLureSerectCursor(num);
						Singleton<FishManager>.Instance.fishRangeBox.changeBox();
						Singleton<FishManager>.Instance.fishRangeBox.setPhaseWait();
						// Closing the equip window here ends the lure selection shown to the
						// player.
						m_LureEquipWindow.startLureEquipButtonCloseAnimation();
						break;
					}
					
					default:
						break;
				}
				break;
			}			
			//------------------------
			// 投げるポイント選択説明
			//------------------------
			case TutorialMainState.TutorialCastingPointSelect:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
						}
						else{
							SubInitializeUnderWindow(true);
						}
						
						mFingerIcon.gameObject.SetActive(true);
						mArrow0.gameObject.SetActive(true);
						Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_AnalogKey;
						Vector2 vec1 = Vector2.zero;
						ArrowPositionSet(vec0, vec1);
						
						mAnimatorArrowParent0.Play("default");
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
					    // The pad moves the cast point so it lands inside the target frame, while
					    // AutoMoveCastingPoint writes the matching steering value.
					    Singleton<VirtualPad>.Instance.AutoMoveCastingPoint(); //！枠内にキャストポイントが来るように自動で移動
						// Sets the X steering value that other code reads during this step.
						AutoMoveCastingPoint();
						
					    Vector3 analogKey = Singleton<VirtualPad> .Instance.getAnalogKeyPoint();
						float scaleX = Singleton<AppInfo>.Instance.ResolutionScale.x;
						float scaleY = Singleton<AppInfo>.Instance.ResolutionScale.y;
						float offsetX = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().FingerOffsetX * scaleX;
						float offsetY = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().FingerOffsetY * scaleY;
						float pointZ = mFingerIcon.transform.position.z;
						// The finger icon follows the analog key as in the boat-move step.
						Vector3 offset = new Vector3(analogKey.x+offsetX, analogKey.y+offsetY, pointZ);
						mFingerIcon.transform.localPosition = offset;
						
						if(Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet){
							Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_AnalogKey;
							Vector2 vec1 = Vector2.zero;
							ArrowPositionSet(vec0, vec1);
						}
						
						mItemButton.gameObject.SetActive(false);
						mCastingItemButton.gameObject.SetActive(false);
						mBackBoatButton.gameObject.SetActive(false);
						
						if(mTutorialStateNum != mTutorialStateNumOld){
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						
						mPauseButton.gameObject.SetActive(false);
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						// Auto movement ends and steering returns to neutral, so the cast point
						// stops moving for the cast step.
						mTutorialAnalogKeyPositionX = 0;
						mTutorialAnalogKeyPositionY = 0;
						Singleton<VirtualPad>.Instance.EndAutoMove();
						mFingerIcon.gameObject.SetActive(false);
						mArrow0.gameObject.SetActive(false);
						break;
					}
					
					default:
						break;
				}
				break;
			}	
		
			//------------------------
			// キャストボタン説明
			//------------------------
			case TutorialMainState.TutorialCastingPoint:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
						}
						else{
							SubInitializeUnderWindow(true);
						}
						// The cast button appears here for the first time since
						// InitializeFishWindow hid it.
						mCastingButton.gameObject.SetActive(true);
						
						/// キャストボタン説明
						mTitleFream.gameObject.SetActive(true);
						mArrow0.gameObject.SetActive(true);
						
						Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_CastingButton;
						Vector2 vec1 = Vector2.zero;
						ArrowPositionSet(vec0, vec1);
						
						mAnimatorArrowParent0.Play("default");
						
						mPauseButton.gameObject.SetActive(false);

						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						
						if(Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet){
							Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_CastingButton;
							Vector2 vec1 = Vector2.zero;
							ArrowPositionSet(vec0, vec1);
						}

						if(mTutorialStateNum != mTutorialStateNumOld){
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mArrow0.gameObject.SetActive(false);
						break;
					}
					
					default:
						break;
				}
				break;
			}
			//------------------------
			// キャスト準備中の説明
			//------------------------
			case TutorialMainState.TutorialCastingStandby:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							// Init with false hides text and filter, but still takes the progress
							// snapshot; this step advances on splashdown instead of a tap.
							SubInitializeUpWindow(false);
						}
						else{
							SubInitializeUnderWindow(false);
						}
						
						mCastingButton.gameObject.SetActive(true);
						
						/// キャスト準備中の説明
						mTitleFream.gameObject.SetActive(true);
						
						/// キャスト入力止める
						mTouchFilterFlag = false;
						// Cast input is left to the game: the filter is hidden and taps on it
						// would not count.
						mTouchFilter.SetActive(false);
						
						mArrow0.gameObject.SetActive(true);
						mInstructionFream.gameObject.SetActive(true);
						mInstructionText.gameObject.SetActive(true);
						// The instruction panel shows the casting text while the player casts.
						mInstructionText.setTextFileName(Bass3Define.InstructionTextPass + "casting",2);
						
						Vector2 vec = Singleton<AppInfo>.Instance.NativeResolution;
						float scaleY = vec.y / Bass3Define.OriginalHeight;
						// The skip button moves to slot 2 while the instruction frame is on
						// screen.
						mSkipButton.gameObject.transform.SetLocalPositionY(Bass3Define.SkipButtonPosY[2] * scaleY);
                        
						/// キャストエフェクト開始
						mTutorialCastingFlag = true;
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						/// 着水まで確認し次状態へ
						if(PlayerManager.Instance.Player.IsSplashdown){
							mTutorialStateNum++;
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							// The second tutorial GUI, both arrows, the part-two title and the
							// restored skip position are set up while still inside this frame.
							m_TutorialGUI.SetActive(true);
							mArrow0.gameObject.SetActive(false);
							mArrow1.gameObject.SetActive(false);
							// Same language rule as the first title: Japanese or English sprite.
							if(LanguageManager.Instance.inLanguage != SystemLanguage.Japanese) {
								mTitle.SetSprite("tu_title_02_en");
							}else{
								mTitle.SetSprite("tu_title_02_jp");
							}
							mInstructionFream.gameObject.SetActive(false);
							mInstructionText.gameObject.SetActive(false);
							Vector2 vec = Singleton<AppInfo>.Instance.NativeResolution;
							float scaleY = vec.y / Bass3Define.OriginalHeight;
							mSkipButton.gameObject.transform.SetLocalPositionY(Bass3Define.SkipButtonPosY[1] * scaleY);
							// The cast effect window that mTutorialCastingFlag marks closes at
							// splashdown.
							mTutorialCastingFlag = false;
						}
						
						mPauseButton.gameObject.SetActive(false);
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mArrow0.gameObject.SetActive(false);
						mTouchFilterFlag = true;
						mTouchFilter.SetActive(true);
						
						mArrow1.gameObject.SetActive(false);
						
						break;
					}
					
					default:
						break;
				}
                
				break;
			}			
            
			//------------------------
			// キャスト終了の説明
			//------------------------
			case TutorialMainState.TutorialCastingEnd:
			{
            
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
						}
						else{
							SubInitializeUnderWindow(true);
						}
						
						// The retrieve HUD is hidden except for the line length, with arrows and
						// camera controller off.
						InitializeRetrieveWindow();
						mLineLength.SetActive(true);
						mArrow0.gameObject.SetActive(false);
						mArrow1.gameObject.SetActive(false);
						mCameraController.SetActive(false);
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						mCameraController.SetActive(false);
						
						// Called every frame of the retrieve-phase steps with false.
						FishManager.Instance.timeUpInit( false );
						if(mTutorialStateNum != mTutorialStateNumOld){
							// Uses the snapshot index because mTutorialStateNum has already moved
							// on; this hides the window that belongs to the step being left.
							if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNumOld] == true){
								SubInitializeUpWindow(false);
							}
							else{
								SubInitializeUnderWindow(false);
							}
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						break;
					}
					
					default:
						break;
				}
				
				break;
			}			
		
			//------------------------
			// ルアーアクション選択待機説明
			//------------------------
			case TutorialMainState.TutorialLureActionStandby:
			{

				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
						}
						else{
							SubInitializeUnderWindow(true);
						}
						
						InitializeRetrieveWindow();
						mLineLength.SetActive(true);
						mActionButton.gameObject.SetActive(true);
						// Shows the camera controller button through the common GUI, reached here
						// through the singleton instance.
						Singleton<InGameGUIManager>.Instance.changeButton(CommonGUI.ButtonType.CameraController);

						mArrow0.gameObject.SetActive(true);
						Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_ActionButton;
						Vector2 vec1 = Vector2.zero;
						ArrowPositionSet(vec0, vec1);
						
						mAnimatorArrowParent0.Play("default");
						
						//ルアーアクションボタン専用にBoxColliderを変更、タッチイベント処理時はオリジナルに戻す
						mTwitchButtonBoxCollider = mTwitchButton.gameObject.GetComponent<BoxCollider>();					
						// Same full-screen collider technique as the fishing button: the original
						// size times the sprite scale and the center are saved, then the box is
						// enlarged so any touch lands on the action button.
						AutoScaleSpriteXY script = mTwitchButton.gameObject.GetComponent<AutoScaleSpriteXY>();
						Vector2 scale = script.Scale;
						// Saved size uses the sprite's auto scale, for example 1 by 0.5 at scale 2
						// gives 2 by 1.
						mTwitchButtonInitialColliderSize = new Vector3(mTwitchButtonBoxCollider.size.x*scale.x, mTwitchButtonBoxCollider.size.y*scale.y, 0.2f);
						mTwitchButtonInitialColliderCenter = mTwitchButtonBoxCollider.center;
						// The saved size is written and then immediately replaced by the oversized
						// box.
						mTwitchButtonBoxCollider.size = mTwitchButtonInitialColliderSize;
						/// ルアーアクションタッチ限定化
						mTwitchButtonBoxCollider.size = new Vector3(100000.0f, 1000000.0f, 0.2f);
						
						// Taps on the filter cannot advance this step; only the action button
						// does.
						mTouchFilterFlag = false;
						mTouchFilter.SetActive(false);
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						FishManager.Instance.timeUpInit( false );
						
						
						if(Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet){
							Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_ActionButton;
							Vector2 vec1 = Vector2.zero;
							ArrowPositionSet(vec0, vec1);
						}
						
						
						/// ルアーアクションボタン押す・離すで次状態へ
						if(mIsActionStart1 == true){
							// When IsActionStart1 is set from outside, the window closes, progress
							// advances and the action button's original collider is restored.
							if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
								SubInitializeUpWindow(false);
							}
							else{
								SubInitializeUnderWindow(false);
							}
							
							// Direct increment, because no filter tap moves this step forward.
							mTutorialStateNum++;
							
							mTutorialSubState = TutorialSubState.TutorialSubNext;

							// ルアーアクションボタンタッチを解除
							mTwitchButtonBoxCollider.size = mTwitchButtonInitialColliderSize;
							// Center is restored along with size so the button's hit area matches
							// its sprite again.
							mTwitchButtonBoxCollider.center = mTwitchButtonInitialColliderCenter;
							// Text index moves on with the step.
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mArrow0.gameObject.SetActive(false);
						mTouchFilterFlag = true;
						mTouchFilter.SetActive(true);
						break;
					}
					
					default:
						break;
				}
				break;
			}			

			//------------------------
			// ルアーアクション選択開始説明
			//------------------------
			case TutorialMainState.TutorialLureActionStart:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(false);
						}
						else{
							SubInitializeUnderWindow(false);
						}
						
						// Appeal frame shown while the player holds the action; filter hidden so
						// touches reach the game.
						mAppealFream.SetActive(true);
						
						/// ルアーアクションボタンタッチ許可フィルター
						mTouchFilterFlag = false;
						// Filter taps are ignored in this step.
						mTouchFilter.SetActive(false);
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						// Same per-frame call with false as in the other retrieve-phase steps.
						FishManager.Instance.timeUpInit( false );
						
						/// 回収が始まったら次状態へ
						LureAction lureAction = PlayerManager .Instance .SummaryLure.GetComponent<LureAction>();
	                    // The step ends when the summary lure's current action becomes
	                    // LeeRingAndPause; the lure must carry a LureAction component, otherwise
	                    // the check never passes.
	                    if(lureAction != null && lureAction.getCurrentLureAction() == BassLure.ActionType.LeeRingAndPause ){
							mTutorialStateNum++;
							// Reel-in is turned off so the lure stops being retrieved during the
							// next explanations; TutorialLureActionStart2 turns it on again.
							PlayerManager .Instance .Player.ReelIn = false;
							mTutorialSubState = TutorialSubState.TutorialSubNext;
						}
						
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						break;
					}
					
					default:
						break;
				}
				break;
			}			
		
			//------------------------
			// ルアーアクション手を離す説明
			//------------------------
			case TutorialMainState.TutorialLureActionEnd:
			{

				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
						}
						else{
							SubInitializeUnderWindow(true);
						}
						
						mAppealFream.SetActive(true);	
						
						mTouchFilterFlag = true;
						mTouchFilter.SetActive(true);
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						FishManager.Instance.timeUpInit( false );
						if(mTutorialStateNum != mTutorialStateNumOld){
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						break;
					}
					
					default:
						break;
				}
				break;
			}			

			//------------------------
			// ルアーアクションゲージの説明
			//------------------------
			case TutorialMainState.TutorialLureActioLevel:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
						}
						else{
							SubInitializeUnderWindow(true);
						}
						mAppealFream.SetActive(true);
						mTouchFilterFlag = true;
						mTouchFilter.SetActive(true);
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						FishManager.Instance.timeUpInit( false );
						
						if(mTutorialStateNum != mTutorialStateNumOld){
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						break;
					}
					
					default:
						break;
				}
				break;
			}			
		
			//------------------------
			// ルアーアクション継続の説明
			//------------------------
			case TutorialMainState.TutorialLureActionStandby2:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
						}
						else{
							SubInitializeUnderWindow(true);
						}
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						FishManager.Instance.timeUpInit( false );
						
						if(mTutorialStateNum != mTutorialStateNumOld){
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						break;
					}
					
					default:
						break;
				}
				break;
			}				
			
			//------------------------
			// ルアーアクション継続の説明
			//------------------------

			case TutorialMainState.TutorialLureActionStart2:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(false);
						}
						else{
							SubInitializeUnderWindow(false);
						}
						
						// The instruction frame shows the action text, and the skip button moves
						// to slot 2 while it is visible.
						mInstructionFream.gameObject.SetActive(true);
						mInstructionText.gameObject.SetActive(true);
						mInstructionText.setTextFileName(Bass3Define.InstructionTextPass + "action",2);
						Vector2 vec = Singleton<AppInfo>.Instance.NativeResolution;
						float scaleY = vec.y / Bass3Define.OriginalHeight;
						mSkipButton.gameObject.transform.SetLocalPositionY(Bass3Define.SkipButtonPosY[2] * scaleY);
						// Turning ReelIn back on is what lets the fish strike in this step.
						PlayerManager .Instance .Player.ReelIn = true;///Rodアクションをオンしてくれるフラグ
						
						mTouchFilterFlag = false;
						// Multi-touch is enabled so the action and reel can be touched together;
						// FishOn turns it off again.
						UnityEngine.Input.multiTouchEnabled=true;
						
						FishManager.Instance.timeUpInit( false );
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						/// FishONの終了とパーフェクトタッチでゲージスタート
						if(mIsFishOnMessageEnd && mIsPerfect){
							// Both flags come from outside through IsFishOnMessageEnd and
							// IsPerfect, and the step ends only once both are true.
							mTutorialStateNum++;
							mTutorialSubState = TutorialSubState.TutorialSubNext;
						}
						
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mTouchFilterFlag = true;
						break;
					}
					
					default:
						break;
				}
				
				break;
			}			
			//------------------------
			// フィッシュOn
			//------------------------
			
			case TutorialMainState.TutorialFishOn:
			{			
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{

						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
						}
						else{
							SubInitializeUnderWindow(true);
						}
						/// フィッシュON画面スケールアニメーション、終了まで描画を止めるために設定
						Singleton<pssystem.PauseManager>.Instance.addParentObject(Singleton<FishManager>.Instance.FightFish, string.Empty);
					    
						// The fight fish, and the underwater fight camera if present, are
						// registered with the pause manager; the camera also gets a FogOnCamera
						// entry through addNotObject before the pause starts.
						if(Singleton<StageCameraManager>.Instance.UnderwaterFightCamera != null) {
							Singleton<pssystem.PauseManager>.Instance.addParentObject( Singleton<StageCameraManager>.Instance.UnderwaterFightCamera, string.Empty);
							Singleton<pssystem.PauseManager>.Instance.addNotObject( Singleton<StageCameraManager>.Instance.UnderwaterFightCamera, "FogOnCamera" );
						}
						// Starts the pause that TutorialTouchReel later ends and restarts.
						Singleton<pssystem.PauseManager>.Instance.startPause();
						
						/// ファイト画面の入力を止める
						mTouchFilterFlag = true;
						// Filter shown with taps allowed: the next tap advances the fish-on
						// explanation.
						mTouchFilter.SetActive(true);
						
						/// リールとロッドは非表示
						DrawReelButton(false);
						// The rod button is hidden only when present and active.
						if (mRodButton != null && mRodButton.gameObject.activeSelf) {
							mRodButton.gameObject.SetActive(false);
						}
						
						/// フィッシュOn説明
						if(LanguageManager.Instance.inLanguage != SystemLanguage.Japanese) {
							mTitle.SetSprite("tu_title_03_en");
						}else{
							mTitle.SetSprite("tu_title_03_jp");
						}
						mInstructionFream.gameObject.SetActive(false);
						mInstructionText.gameObject.SetActive(false);
						
						// Single touch during the fish-on explanation; TutorialFishingFree enables
						// multi-touch again.
						UnityEngine.Input.multiTouchEnabled=false;
						Vector2 vec = Singleton<AppInfo>.Instance.NativeResolution;
						float scaleY = vec.y / Bass3Define.OriginalHeight;
						mSkipButton.gameObject.transform.SetLocalPositionY(Bass3Define.SkipButtonPosY[1] * scaleY);
                        // No rod effect while the fight is explained.
                        mRodEffectFlag = ( int )RodEffectFlag.RodEffectOff;
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						//更新
						DrawReelButton(false); 
						// Gauges, reel and rod are hidden again every frame because this step
						// shows only the explanation.
						DrawFishLifeGauge(false);
						DrawTensionGauge(false);
						if (mRodButton != null && mRodButton.gameObject.activeSelf) {
							mRodButton.gameObject.SetActive(false);
						}
						if(mTutorialStateNum != mTutorialStateNumOld){
							// Snapshot index again, to hide the window of the step being left.
							if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNumOld] == true){
								SubInitializeUpWindow(false);
							}
							else{
								SubInitializeUnderWindow(false);
							}
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;

						// Filter taps disabled for the reel step.
						mTouchFilterFlag = false;
						break;
					}
					
					default:
						break;
				}
				break;
			}			

			//------------------------
			// リール巻くボタン待機説明
			//------------------------
			case TutorialMainState.TutorialTouchReelStandby:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(true);
						}
						else{
							SubInitializeUnderWindow(true);
						}
						
						/// ファイト画面の入力許可
						mTouchFilterFlag = false;
						// Fight input allowed: the filter is hidden so the reel button can be
						// touched.
						mTouchFilter.SetActive(false);
						
						// Reel button and rod button appear.
						DrawReelButton(true);
						mRodButton.gameObject.SetActive(true);
						
						//リールボタン専用にBoxColliderを変更、タッチイベント処理時はオリジナルに戻す
						mReelButtonBoxCollider = mReelButton.gameObject.GetComponent<BoxCollider>();					
						// The sprite scale is read, but the saved reel size uses the raw collider
						// size, unlike the fishing and action buttons.
						AutoScaleSpriteXY script = mReelButton.gameObject.GetComponent<AutoScaleSpriteXY>();
						Vector2 scale = script.Scale;
						// Saved size and center are restored when the reel is touched.
						mReelButtonInitialColliderSize = new Vector3(mReelButtonBoxCollider.size.x, mReelButtonBoxCollider.size.y, 0.2f);
						mReelButtonInitialColliderCenter = mReelButtonBoxCollider.center;
						// The saved size is written and then replaced by the oversized box, so any
						// touch reaches the reel.
						mReelButtonBoxCollider.size = mReelButtonInitialColliderSize;
						/// リールタッチ限定化
						mReelButtonBoxCollider.size = new Vector3(100000.0f, 1000000.0f, 0.2f);
						// The arrow points at the reel button.
						mArrow0.gameObject.SetActive(true);
						
						Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_ReelButton;
						Vector2 vec1 = Vector2.zero;
						ArrowPositionSet(vec0, vec1);
						
						mAnimatorArrowParent0.Play("default");
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{

						if(Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet){
							Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_ReelButton;
							Vector2 vec1 = Vector2.zero;
							ArrowPositionSet(vec0, vec1);
						}
						
						/// リールタッチで次状態へ
						if(mIsReelIn == true){
							// IsReelIn set from outside ends the step: the collider is restored,
							// then disabled until TutorialFishingFree enables it again.
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							
							/// タッチ解除
							mReelButtonBoxCollider.size = mReelButtonInitialColliderSize;
							// Center restored with size, so the hit area matches the sprite again.
							mReelButtonBoxCollider.center = mReelButtonInitialColliderCenter;
							// A disabled collider keeps further reel touches from registering
							// during the explanations that follow.
							mReelButtonBoxCollider.enabled = false;
							mTouchTutorialTextNum++;
							
							mArrow0.gameObject.SetActive(false);
							
							// Direct progress increment; the filter comes back up to cover the
							// screen.
							mTutorialStateNum++;
							// Filter shown, but mTouchFilterFlag still decides whether taps on it
							// advance anything.
							mTouchFilter.SetActive(true);
						}
						break;			
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mTouchFilterFlag = false;
						break;
					}
					
					default:
						break;
				}
				break;
			}			

			//------------------------
			// リールを巻く説明
			//------------------------
			case TutorialMainState.TutorialTouchReel:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow(false);
						}
						else{
							SubInitializeUnderWindow(false);
						}
						/// ファイト画面の入力許可
						mTouchFilterFlag = false;
						// Filter hidden so the reel stays reachable while the scale animation
						// runs.
						mTouchFilter.SetActive(false);
						
						/// リールを巻く説明
						mRodButton.gameObject.SetActive(true);
						// The fish life gauge appears at this step.
						DrawFishLifeGauge(true);
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						
						/// タッチフィルターで隠し、スケールが100%になったら次状態へ
						if(mEndScaleAnimation == true){
							// Once endScaleAnimation has set mEndScaleAnimation, the filter
							// returns and progress advances. The pause is ended, the on-screen
							// evaluation, combo, reel rotation and common GUI are registered with
							// the pause manager, and the pause is started again.
							mTouchFilter.SetActive(true);
							mTutorialStateNum++;
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							
							
							/// フィッシュOn説明スケールアニメーション終了、画面描画続行
							Singleton<pssystem.PauseManager>.Instance.endPause();
							
							/// 評価画面を固定管理に加える
							if(mEvaluation != null && mEvaluation.gameObject.activeSelf){
								// Each object is registered only when it exists and is active.
								Singleton<pssystem.PauseManager>.Instance.addParentObject( mEvaluation.gameObject, string.Empty );
							}
							
							/// コンボ画面を固定管理に加える
							if(mComboUI != null && mComboUI.activeSelf){
								Singleton<pssystem.PauseManager>.Instance.addParentObject( mComboUI, string.Empty );
							}
							
							/// リール回転画面を固定管理に加える
							if(mReelRotation != null && mReelRotation.activeSelf){
								Singleton<pssystem.PauseManager>.Instance.addParentObject( mReelRotation, string.Empty );
							}
							
							/// 共通GUIを固定管理に加える
							if(m_CommonGUI.gameObject != null && m_CommonGUI.gameObject.activeSelf){
								// The common GUI joins the pause registration when its object is
								// active.
								Singleton<pssystem.PauseManager>.Instance.addParentObject( m_CommonGUI.gameObject, string.Empty );
							}


						    // Restarts the pause with the newly registered objects; TutorialRod's
						    // Next ends it.
						    Singleton<pssystem.PauseManager>.Instance.startPause();
						
						}
						
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						break;
					}
					
					default:
						break;
				}
				break;
			}			
			
			//------------------------
			// リールを巻くPERFECT説明
			//------------------------
			case TutorialMainState.TutorialTouchReelPerfect:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow( true );
						}
						else{
							SubInitializeUnderWindow( true );
						}
						
						// Filter taps advance this and the following explanation steps.
						mTouchFilterFlag = true;
						mTouchFilter.SetActive(true);
						
						/// 矢印でPERFECT位置を教える
						mArrow0.gameObject.SetActive(true);
						// The arrow marks the PERFECT position configured in the tutorial
						// settings.
						Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Perfect;
						Vector2 vec1 = Vector2.zero;
						ArrowPositionSet(vec0, vec1);
						mAnimatorArrowParent0.Play("default");
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						if(Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet){
							Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Perfect;
							Vector2 vec1 = Vector2.zero;
							ArrowPositionSet(vec0, vec1);
						}
						
						/// タッチで次状態へ
						if(mTutorialStateNum != mTutorialStateNumOld){
							// Snapshot index, to close the window of the step being left.
							if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNumOld] == true){
								SubInitializeUpWindow( false );
							}
							else{
								SubInitializeUnderWindow( false );
							}
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						// Filter taps are disabled before the hook explanation begins.
						mTouchFilterFlag = false;
						break;
					}
					
					default:
						break;
				}
				break;
			}
		
			//------------------------
			// フックをあわせる説明その1
			//------------------------
			case TutorialMainState.TutorialHook:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow( true );
						}
						else{
							SubInitializeUnderWindow( true );
						}
						
						mTouchFilterFlag = true;
						mTouchFilter.SetActive(true);

						/// 矢印でフック位置を教える
						mArrow0.gameObject.SetActive(true);
						Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Hook;
						Vector2 vec1 = Vector2.zero;
						ArrowPositionSet(vec0, vec1);
						
						mAnimatorArrowParent0.Play("default");
						
						// The tension gauge appears while the hook is explained, both in this step
						// and in TutorialHook2.
						DrawTensionGauge(true);
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						if(Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet){
							Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Hook;
							Vector2 vec1 = Vector2.zero;
							ArrowPositionSet(vec0, vec1);
						}
						
						/// タッチで次状態へ
						if(mTutorialStateNum != mTutorialStateNumOld){
							if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNumOld] == true){
								SubInitializeUpWindow( false );
							}
							else{
								SubInitializeUnderWindow( false );
							}
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mTouchFilterFlag = false;
						break;
					}
					
					default:
						break;
				}
				break;
			}
			
			//------------------------
			// フックをあわせる説明その2
			//------------------------
			case TutorialMainState.TutorialHook2:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow( true );
						}
						else{
							SubInitializeUnderWindow( true );
						}
						
						mTouchFilterFlag = true;
						mTouchFilter.SetActive(true);
						
						/// 矢印でフック位置を教える
						mArrow0.gameObject.SetActive(true);
						Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Hook;
						Vector2 vec1 = Vector2.zero;
						ArrowPositionSet(vec0, vec1);
						
						mAnimatorArrowParent0.Play("default");

						// The second hook step repeats the first with the next text file.
						DrawTensionGauge(true);
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						
						if(Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet){
							Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Hook;
							Vector2 vec1 = Vector2.zero;
							ArrowPositionSet(vec0, vec1);
						}						
						
						/// タッチで次状態へ
						if(mTutorialStateNum != mTutorialStateNumOld){
							if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNumOld] == true){
								SubInitializeUpWindow( false );
							}
							else{
								SubInitializeUnderWindow( false );
							}
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mTouchFilterFlag = false;
						break;
					}
					
					default:
						break;
				}
				break;
			}

			//------------------------
			// ロッドで誘う説明
			//------------------------
			case TutorialMainState.TutorialRod:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow( true );
						}
						else{
							SubInitializeUnderWindow( true );
						}
						
						mTouchFilterFlag = true;
						mTouchFilter.SetActive(true);
						
						/// 矢印でしゃくるを教える
						mArrow0.gameObject.SetActive(true);
						// Both arrows are used for the rod motion: left and right positions come
						// from the tutorial settings.
						mArrow1.gameObject.SetActive(true);
						Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Rod_Left;
						Vector2 vec1 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Rod_Right;
						ArrowPositionSet(vec0, vec1);
						
						mAnimatorArrowParent0.Play("default");
						mAnimatorArrowParent1.Play("default");
						
						mRodButton.gameObject.SetActive(true);
						
						// Rod effect turned on for this explanation.
						mRodEffectFlag = ( int )RodEffectFlag.RodEffectOn;
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						if(Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet){
							Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Rod_Left;
							Vector2 vec1 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_Rod_Right;
							ArrowPositionSet(vec0, vec1);
						}
						
						/// タッチで次状態へ
						if(mTutorialStateNum != mTutorialStateNumOld){
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mTouchFilterFlag = false;
						
						/// ロッドで誘うとジャンプ確認
						mTutorialJump = true;
					
						/// 固定化を解除
						Singleton<pssystem.PauseManager>.Instance.endPause();
						
						// The pause from TutorialTouchReel ends here and mTutorialJump starts the
						// jump watch, so the fight resumes until the fish jumps.
						mArrow0.gameObject.SetActive(false);
						mArrow1.gameObject.SetActive(false);
						break;
					}
					
					default:
						break;
				}
				break;
			}			
			
			//------------------------
			// ジャンプ検知
			//------------------------
			case TutorialMainState.TutorialJanp:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow( false );
						}
						else{
							SubInitializeUnderWindow( false );
						}
						
						mTouchFilterFlag = false;
						// No rod effect and no filter taps while waiting for the jump.
						mRodEffectFlag = ( int )RodEffectFlag.RodEffectOff;
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						// TutorialJumpPause set from outside ends the wait: the screen is paused,
						// progress advances, and the jump watch stops.
						if(mTutorialJumpPause == true){
							// Substate moves to Next in the same frame that the pause starts.
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							
							/// 画面固定化
							Singleton<pssystem.PauseManager>.Instance.startPause();
							
							// Direct increment, because this step has no tap to wait for.
							mTutorialStateNum++;
							
							/// ジャンプ確認終了
							mTutorialJump = false;
						}					
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mTouchFilterFlag = false;
						
						break;
					}
					
					default:
						break;
				}
				break;
			}			
		
			//------------------------
			// ジャンプ中の説明
			//------------------------
			case TutorialMainState.TutorialJanpPause:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow( true );
						}
						else{
							SubInitializeUnderWindow( true );
						}
						
						mTouchFilterFlag = true;
						mTouchFilter.SetActive(true);
						
						/// 矢印でしゃくるを教える
						mArrow0.gameObject.SetActive(true);
						mArrow1.gameObject.SetActive(true);
						Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_JumpRod_Left;
						Vector2 vec1 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_JumpRod_Right;
						ArrowPositionSet(vec0, vec1);
						
						mAnimatorArrowParent0.Play("default");
						mAnimatorArrowParent1.Play("default");
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						if(Singleton<DebugManager>.Instance.DebugParams.isTutorialArrowPositionSet){
							Vector2 vec0 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_JumpRod_Left;
							Vector2 vec1 = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().ArrowPosition_JumpRod_Right;
							ArrowPositionSet(vec0, vec1);
						}
						
						/// タッチで次状態へ
						if(mTutorialStateNum != mTutorialStateNumOld){
							// A tap ends the jump pause; arrows and window close before the next
							// step.
							Singleton<pssystem.PauseManager>.Instance.endPause();
							
							mArrow0.gameObject.SetActive(false);
							mArrow1.gameObject.SetActive(false);
							// Snapshot index, to hide the window of the step being left.
							if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNumOld] == true){
								SubInitializeUpWindow( false );
							}
							else{
								SubInitializeUnderWindow( false );
							}
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mTouchFilterFlag = false;
					
						// Filter hidden before the fish is allowed to finish its jump.
						mTouchFilter.SetActive(false);
						break;
					}
					
					default:
						break;
				}
				break;
			}			
		
			//------------------------
			// 釣り開始まで待機
			//------------------------
			case TutorialMainState.TutorialFishingStandby:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow( false );
						}
						else{
							SubInitializeUnderWindow( false );
						}
						
						// Window hidden here but filter shown; the step waits for the jump to end
						// rather than for a tap.
						mTouchFilterFlag = true;
						mTouchFilter.SetActive(true);
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						/// ジャンプ終了で次状態へ
						if(mTutorialJumpEnd){
							/// 画面固定化
							Singleton<pssystem.PauseManager>.Instance.startPause();
							// When TutorialJumpEnd is set, the screen is paused and the window is
							// shown again for the snapshot index; mTutorialStateNum is not changed
							// here.
							if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNumOld] == true){
								SubInitializeUpWindow( true );
							}
							else{
								SubInitializeUnderWindow( true );
							}
							// Next hides the filter before the free fishing step.
							mTutorialSubState = TutorialSubState.TutorialSubNext;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mTouchFilterFlag = false;
						mTouchFilter.SetActive(false);
						break;
					}
					
					default:
						break;
				}
				break;
			}			
		
			//------------------------
			// 釣り開始
			//------------------------
			case TutorialMainState.TutorialFishingFree:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow( true );
						}
						else{
							SubInitializeUnderWindow( true );
						}
						
						mTouchFilterFlag = true;
						mTouchFilter.SetActive(true);
						
						/// タッチ解除
						mReelButtonBoxCollider.enabled = true;
						
						// The reel collider disabled in TutorialTouchReelStandby is enabled again
						// here, which requires that step to have cached it. Multi-touch comes back
						// for the fight.
						UnityEngine.Input.multiTouchEnabled=true;
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						
						if(mTutorialStateNum != mTutorialStateNumOld){
							// A tap ends the pause and the free fight begins, including updates of
							// the fight fish.
							Singleton<pssystem.PauseManager>.Instance.endPause(  ); ///戦いスタートするからFightFishの更新も含む
							if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
								SubInitializeUpWindow( false );
							}
							else{
								SubInitializeUnderWindow( false );
							}
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
							
							/// ヒットエフェクト開始
							mRodEffectFlag = ( int )RodEffectFlag.RodEffectDefault;
							// Free fishing starts: rod effect Default, the tutorial fishing flag
							// set, and the action flag forced true.
							mIsTutorialFishing = true;

							// The flag is set through this class's singleton instance, and only
							// when it is still false.
							if(InGameGUIManager.Instance.IsActionStart1 == false){
								InGameGUIManager.Instance.IsActionStart1 = true;
							}
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						break;
					}
					
					default:
						break;
				}
				break;
			}			
		
			//------------------------
			// 釣り中
			//------------------------
			case TutorialMainState.TutorialFishing:
			{
				
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow( false );
						}
						else{
							SubInitializeUnderWindow( false );
						}
						
						// Filter off and taps ignored while the player fights the fish.
						mTouchFilterFlag = false;;
						mTouchFilter.SetActive(false);
						
						/// 釣り中説明
						mInstructionFream.gameObject.SetActive(true);
						mInstructionText.gameObject.SetActive(true);
						// The instruction frame shows the fight text; the skip button moves to
						// slot 2.
						mInstructionText.setTextFileName(Bass3Define.InstructionTextPass + "fight",2);
						Vector2 vec = Singleton<AppInfo>.Instance.NativeResolution;
						float scaleY = vec.y / Bass3Define.OriginalHeight;
						mSkipButton.gameObject.transform.SetLocalPositionY(Bass3Define.SkipButtonPosY[2] * scaleY);
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						// Experience and coin elements of the landing screen are hidden again
						// every frame during the tutorial catch.
						DrawTutorialLanding();

						
						// TutorialLanding is set from outside when the landing is reached.
						if(TutorialLanding){
							mTutorialSubState = TutorialSubState.TutorialSubNext;	
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						break;
					}
					
					default:
						break;
				}
				break;
			}			
		
			//------------------------
			// ランディング
			//------------------------
			case TutorialMainState.TutorialLanding:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{

						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow( true );
						}
						else{
							SubInitializeUnderWindow( true );
						}
						
						mTouchFilterFlag = true;
						mTouchFilter.SetActive(true);
						
						/// 釣り中説明を消す
						mInstructionFream.gameObject.SetActive(false);
						mInstructionText.gameObject.SetActive(false);
						Vector2 vec = Singleton<AppInfo>.Instance.NativeResolution;
						float scaleY = vec.y / Bass3Define.OriginalHeight;
						mSkipButton.gameObject.transform.SetLocalPositionY(Bass3Define.SkipButtonPosY[1] * scaleY);
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						if(mTutorialStateNum != mTutorialStateNumOld){
							mTutorialSubState = TutorialSubState.TutorialSubNext;
							mTouchTutorialTextNum++;
						}
						break;
					}
					
					case TutorialSubState.TutorialSubNext:
					{
						mTutorialMainState = mTutorialMainState + 1;
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mTouchFilterFlag = false;
						mTouchFilter.SetActive(false);
						break;
					}
					
					default:
						break;
				}
				break;
			}			

			//------------------------
			// 説明終了
			//------------------------
			case TutorialMainState.TutorialEnd:
			{
				switch(mTutorialSubState){
					case TutorialSubState.TutorialSubInit:
					{
						if(Bass3Define.IsTutorialActiveWindow[mTutorialStateNum] == true){
							SubInitializeUpWindow( true );
						}
						else{
							SubInitializeUnderWindow( true );
						}
						
						mTouchFilterFlag = true;
						mTouchFilter.SetActive(true);
						
						break;
					}
					
					case TutorialSubState.TutorialSubUpdate:
					{
						if(mTutorialStateNum != mTutorialStateNumOld){
							mTutorialSubState = TutorialSubState.TutorialSubNext;
						}
						break;
					}
					
					/// メインメニューシーンへの遷移
					case TutorialSubState.TutorialSubNext:
					{
						// The last step does not advance the main state; it returns to Init, and
						// turning off IsTutorialStartFlag below stops Update from calling
						// TutorialUpDate again.
						mTutorialSubState = TutorialSubState.TutorialSubInit;
						mTouchFilterFlag = false;
						mTouchFilter.SetActive(false);
						
						// The completion is recorded as an analytics event only when the tutorial
						// was started from the start place.
						if(Singleton<GameManager>.Instance.StartPlaceTutorialFlag){
							Singleton<GameManager>.Instance.StartTutorialFlag = false;
							// Category, action and label strings identify the completion event;
							// the skip path logs TutorialCancel instead.
							GoogleAnalyticsV3.instance.LogEvent("First", "TutorialComplete", "Label", 0);
						}
						
						// Marks the first start as done and saves before leaving, so the tutorial
						// is not offered again.
						Singleton<GameManager>.Instance.PlayerData.FirstStart = true;
						Singleton<GameManager>.Instance.Save();
						// Scene load is requested here; the start flag is lowered right after.
						Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
						// With this flag false, Update stops driving the tutorial.
						Singleton<GameManager>.Instance.IsTutorialStartFlag = false;
						break;
					}
					
					default:
						break;
				}
				break;
			}			
		}
	}
	/// <summary>
	/// スキップボタンタッチ
	/// </summary>
	private void SkipTutorial()
	{
		// Opens the skip confirmation; hiding the filter lets the dialog receive touches.
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		// TouchNoButton restores the filter according to mTouchFilterFlag.
		mTouchFilter.SetActive(false);
		mSkipConfirmationGUI.SetActive(true);
		
	}
		
	/// <summary>
	/// スキップ確認ウィンドウのはいボタンタッチ
	/// </summary>
	public void TouchYesButton()
	{
		// Confirming a skip follows the same save and MainMenu path as finishing the tutorial.
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		Singleton<GameManager>.Instance.PlayerData.FirstStart = true;
		Singleton<GameManager>.Instance.Save();
		Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
		
		// Cancellation is logged only when the tutorial was started from the start place.
		if(Singleton<GameManager>.Instance.StartPlaceTutorialFlag){
			Singleton<GameManager>.Instance.StartTutorialFlag = false;
			GoogleAnalyticsV3.instance.LogEvent("First", "TutorialCancel", "Label", 0);
		}
	}
	
	/// <summary>
	/// スキップ確認ウィンドウのいいえボタンタッチ
	/// </summary>
	public void TouchNoButton()
	{
		Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
		// The filter returns only if the current step accepts taps.
		mTouchFilter.SetActive( mTouchFilterFlag );
		mSkipConfirmationGUI.SetActive(false);
	}
	
	
	/// <summary>
	/// スケールアニメーション終了
	/// </summary>
	private void endScaleAnimation()
	{
		// Releases the wait in TutorialTouchReel.
		mEndScaleAnimation = true;
	}
	
	/// <summary>
	/// リールボタンの表示
	/// </summary>
	private void DrawReelButton(bool flag)
	{
		// The reel button, its icon and its emission sprite are always shown or hidden together.
		mReelButton.gameObject.SetActive(flag);  
		mReelButtonEmissionIcon.gameObject.SetActive(flag);  
		mReelButtonEmission.gameObject.SetActive(flag);	 
	}
	
	/// <summary>
	/// フィッシュライフゲージの表示
	/// </summary>
	private void DrawFishLifeGauge(bool flag)
	{
		// Frame, bar and icon of the fish life gauge toggle together.
		mFishLifeGaugeFrame.gameObject.SetActive(flag);   
		mFishLifeGauge.gameObject.SetActive(flag);
		mFishLifeGaugeIcon.gameObject.SetActive(flag);
	}
	
	/// <summary>
	/// テンションゲージの表示
	/// </summary>
	private void DrawTensionGauge(bool flag)
	{
		// All four tension gauge sprites toggle together.
		mTensionGaugeFream.gameObject.SetActive(flag);
		mTensionGauge.gameObject.SetActive(flag);
		mTensionGaugeHook.gameObject.SetActive(flag);
		mTensionGaugeOverLay.gameObject.SetActive(flag);
	}

	/// <summary>
	/// ランディング時の表示
	/// </summary>
	private void DrawTutorialLanding()
	{
		// Hides the experience and coin displays and the next button during the tutorial landing,
		// so only the catch itself shows.
		mExpText.gameObject.SetActive(false);             
		mExpNum.gameObject.SetActive(false);   
		mExpLine.gameObject.SetActive(false);
		mCoinIcon.gameObject.SetActive(false);
		mCoinNum.gameObject.SetActive(false);
		mCoinLine.gameObject.SetActive(false);
		mNextButton.gameObject.SetActive(false);

	}
	

	/// <summary>
	/// チュートリアルの状態のチェック
	/// </summary>
	public TutorialMainState getTutorialMainState
	{
		get
		{
			// Lets other code follow the tutorial step; compare with the enum order in mind.
			return mTutorialMainState;
		}
	}
	
	/// <summary>
	/// アナログキー位置Ｘ
	/// </summary>
	public float TutorialAnalogKeyPositionX
	{
		get
		{
			// Steering value written by AutoMove and AutoMoveCastingPoint, reset to 0 by step
			// exits.
			return mTutorialAnalogKeyPositionX;
		}
	}
	
	
	/// <summary>
	/// アナログキー位置Ｙ
	/// </summary>
	public float TutorialAnalogKeyPositionY
	{
		get
		{
			return mTutorialAnalogKeyPositionY;
		}
	}
	
	
	/// <summary>
	/// ItemIconGUIクラスのハンドル
	/// </summary>
	public ItemIconGUI ItemIconGUI
	{
		get
		{
			return mItemIconGUI;
		}
	}
	
	
	/// <summary>
	/// ルアーアクションボタン タッチ
	/// </summary>
	public bool IsActionStart1
	{
		get
		{
			// Read and written from outside; TutorialLureActionStandby advances on true.
			return mIsActionStart1;
		}
		set
		{
			mIsActionStart1 = value;
		}
	}
	
	
	/// <summary>
	/// FISH ON表示が終わったか
	/// </summary>
	public bool IsFishOnMessageEnd
	{
		get
		{
			// Written from outside when the fish-on message has finished; read by
			// TutorialLureActionStart2.
			return mIsFishOnMessageEnd;
		}
		set
		{
			mIsFishOnMessageEnd = value;
		}
	}
	
	
	/// <summary>
	/// チュートリアルの釣りステージ開始済みか
	/// </summary>
	public bool IsTutorialFishing
	{
		get
		{
			return mIsTutorialFishing;
		}
		set
		{
			mIsTutorialFishing = value;
		}
	}
	
	
	/// <summary>
	/// パーフェクトタッチしたか
	/// </summary>
	public bool IsPerfect
	{
		get
		{
			return mIsPerfect;
		}
		set
		{
			mIsPerfect = value;
		}
	}
	
	
	/// <summary>
	/// リールタッチが開始したことを知るフラグ
	/// </summary>
	public bool IsReelIn
	{
		get
		{
			// Written from outside when reel touching starts; TutorialTouchReelStandby waits for
			// true.
			return mIsReelIn;
		}
		set
		{
			mIsReelIn = value;
		}
	}
	
	
	/// <summary>
	/// ジャンプしたか
	/// </summary>
	public bool TutorialJump
	{
		get
		{
			return mTutorialJump;
		}
		set
		{
			mTutorialJump = value;
		}
	}
	
	
	/// <summary>
	/// ジャンプポーズしたか
	/// </summary>
	public bool TutorialJumpPause
	{
		get
		{
			return mTutorialJumpPause;
		}
		set
		{
			mTutorialJumpPause = value;
		}
	}
	
	
	/// <summary>
	/// ジャンプ終了したか
	/// </summary>
	public bool TutorialJumpEnd
	{
		get
		{
			return mTutorialJumpEnd;
		}
		set
		{
			mTutorialJumpEnd = value;
		}
	}
	
	
	/// <summary>
	/// ランディングポーズしたか
	/// </summary>
	public bool TutorialLanding
	{
		get
		{
			// Written from outside; TutorialFishing moves on once it is true.
			return mTutorialLanding;
		}
		set
		{
			mTutorialLanding = value;
		}
	}
	
	
	/// <summary>
	/// RodのエフェクトON＆OFF
	/// </summary>
	public int GetRodEffectFlag
	{
		get
		{
			// Int form of RodEffectFlag; 0 Off, 1 On, 2 Default.
			return mRodEffectFlag;
		}

	}
	
	
	/// <summary>
	/// チュートリアルのキャストフラグ
	/// </summary>
	public bool TutorialCastingFlag
	{
		get
		{
			// True only between the TutorialCastingStandby Init and splashdown.
			return mTutorialCastingFlag;
		}
	}
	
	
	/// <summary>
	/// バレ時
	/// </summary>
	public void HookOffGUI( bool flag )
	{
		// Shows or hides the fight root and, when assigned, the line length display together.
		mFightGUI.SetActive( flag );
		// The line length object is optional here.
		if ( mLineLength )
			mLineLength.SetActive( flag );
	}

	/// <summary>
	/// 魚情報を描画する
	/// </summary>
	public void DrawHookOffReward(){
		
		// Order of checks: an impossible line break shows nothing; an oversized break shows only
		// the oversize notice; when no reward ad is loaded nothing more happens; otherwise the
		// reward panel is filled in.
		if(Singleton<FishManager>.Instance.HookOffStatus == FishManager.HookOffState.LineBreakImpossible ){
			return;
		}
		
		// The oversize notice replaces the reward offer, and the method returns before
		// mRewardState is set.
		if( Singleton<FishManager>.Instance.HookOffStatus == FishManager.HookOffState.LineBreakSizeOver ){
			m_OverSizedLineBreakGUI.SetActive(true);
			return;
		}
		
		// IsLode on the reward ad manager tells whether a video is loaded.
		if(!AdmobRewardManager.Instance.IsLode){
			return;
		}
		// Panel shown before its fish name, size and image are filled in within the same frame.
		mHookOffReward.SetActive( true );
		// The fish type is formatted with two digits, so type 3 loads common/fish_name_03.
		mHookOffFishName.setTextFileName("common/fish_name_" + (( int )Singleton<FishManager>.Instance.FightFishGameObject.getFishType()).ToString("D2"), 0);
		//長さ書いてる所
		float fishSize = Singleton<FishManager> .Instance.FightFishGameObject.HookOffLength;
		if(LanguageManager.Instance.CheckUSAEnglish()){
			// US English shows inches: the stored length is divided by Bass3Define.OneInch.
			fishSize = (float)(fishSize/Bass3Define.OneInch); //cmからinchに変換
		}
		// Two decimals, so 12.3456 is shown as 12.35.
		mHookOffFishSize.text=fishSize.ToString("f2");
		string[] fishSizeList = { "monster", "big", "middle", "small" };
		// The size type indexes four names in order monster, big, middle, small, so the enum's
		// first four values must follow that order.
		mHookOffFishSizeImage.SetSprite( "g_fishsize_" + fishSizeList[ ( int )Singleton<FishManager> .Instance.FightFishGameObject.SizeType ] );
		// Boss fish override the size image.
		if(Singleton<FishManager>.Instance.FightFishGameObject.IsBoss){
			mHookOffFishSizeImage.SetSprite( "g_fishsize_boss" );
		}
		// Records that a watched video should pay the hook-off reward.
		mRewardState = RewardState.HookOff; //!見れば指す動画の報酬

	}

	/// <summary>
	/// もし広告が準備出来ていたら、動画を再生
	/// </summary>
	public void LookMovieReward(){
		// Without the ready flag the button does nothing and the panel stays open.
		if(mRewardIsReadyFlag){
			mHookOffReward.SetActive( false );
			// The panel closes and the hook-off video starts immediately.
			AdmobRewardManager.Instance.Show(AdmobRewardManager.RewardState.HookOff);//「見る」ボタンを押したら、すぐ動画再生するように
		}
	}

	/// <summary>
	/// 広告を見終わった後の処理
	/// </summary>
	public void LookEndMovie(){
		// After a hook-off video: the restart count goes up, the pause ends, the stage timer and
		// camera timing resume, the fight fish resets for the continued fight, and the continue
		// message plays.
		mReStartFightNum++;
		// Ends the pause that is still active while the reward panel is up.
		Singleton<pssystem.PauseManager>.Instance.endPause();
		Singleton<StageFlow>.Instance.IsTimeTimer = true;
		Singleton<StageCameraManager>.Instance.InitMoveTime();
		Singleton<FishManager>.Instance.FightFishGameObject.LookMovieInit();
		// Same message as startContinueMessage.
		m_MessageGUI.startContinueMessage();

	}

	/// <summary>
	/// 報酬受け取りと同時に　
	/// </summary>
	public void Reward_EndAnimationContinue(){
		
		// Restores the fight screen after the reward: camera controller, fight root, line length,
		// item icon and stamina GUI come back and both reward notices close.
		mCameraController.SetActive(true);
		mHookOffReward.SetActive( false );
		m_OverSizedLineBreakGUI.SetActive(false);
		mFightGUI.SetActive( true );
		// Retrieve opens first, but ChangeFightGUI below closes it again, so the fight panel is
		// the one left open.
		ChangeRetrieveGUI();
		if(mLineLength){
			mLineLength.SetActive(true);
		}
		Singleton<InGameGUIManager> .Instance.ItemIconGUI.gameObject.SetActive( true );
		Singleton<InGameGUIManager>.Instance.StaminaGUI.SetActive(true);
		// Calls go through the singleton instance; the buttons are then reset and the virtual pad
		// button chosen.
		Singleton<InGameGUIManager>.Instance.ChangeFightGUI();
		Singleton<InGameGUIManager>.Instance.hideButton();
		Singleton<InGameGUIManager>.Instance.changeButton(CommonGUI.ButtonType.VirtualPad);
	}


	/// <summary>
	/// 広告をもらわないを選択した
	/// </summary>
	public void NotLookMovieReward(){
		// The sound depends on whether the line break can be returned from.
		if(Singleton<FishManager>.Instance.IsNotReturnLineBreak()){
			Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		}else{
			Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
		}
		
		// When ads may be shown, a rectangle ad opens and the stage timer stops. Its close is
		// routed to closeRectangle by name, and the back button appears only when the ad does not
		// report itself as displayed.
		if(!Singleton<GameManager>.Instance.IsAdNoDisplay){
			// The game manager opens the rectangle ad.
			Singleton<GameManager>.Instance.OpenRectangle();
			if(TormeToRectangle.Instance.IsDisplay == false){
				mBackRectangle.gameObject.SetActive(true);
			}
			// The timer stays stopped until closeRectangle restarts it.
			Singleton<StageFlow>.Instance.IsTimeTimer = false;
			// closeRectangle is called by name, so it must stay public with this name.
			TormeToRectangle.Instance.SetSendObject( gameObject, "closeRectangle" );
		
		}else{
			// Without ads, the same resume steps as closeRectangle run here directly.
			Singleton<pssystem.PauseManager>.Instance.endPause();
			Singleton<StageFlow>.Instance.IsTimeTimer = true;
			Singleton<StageCameraManager>.Instance.InitMoveTime();
			HookOffGUI(true);
			Singleton<FishManager>.Instance.FightFishGameObject.NotLookMovie();
			Singleton<InGameGUIManager> .Instance .closeCastingCancel();
			// Mission and VS restore their own HUD: VS_Mission shows the match GUI and NPC fish
			// icons, other missions the solo mission UI; tournaments use the match GUI path too.
			if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS){
				if(Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission ){
					Singleton<MissionMoveGUI>.Instance.RenderEnabled( true );
					Singleton<NpcGetFishIconGUI>.Instance.HideSprite(true);
				}else{
					Singleton<SoloMissionGUI>.Instance.HideSoloMissionUi(true);
				}
			}else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ){
				Singleton<MissionMoveGUI>.Instance.RenderEnabled( true );
				Singleton<NpcGetFishIconGUI>.Instance.HideSprite(true);
			}
		}
		// Both reward notices close on either path.
		mHookOffReward.SetActive( false );
		m_OverSizedLineBreakGUI.SetActive(false);
		
		
	}
	/// <summary>
	/// 動画配信失敗
	/// </summary>
	public void FailureMovieReward(){
		// On a failed video the screen fades out and FadeOutFailureMovieReward runs by name when
		// the fade ends.
		Singleton<Fade>.Instance.FadeOut(Singleton<Fade>.Instance.DefaultFadeTime, gameObject, "FadeOutFailureMovieReward");
	}

	/// <summary>
	/// Runs the same resume as closing the rectangle ad, then fades back in.
	/// </summary>
	public void FadeOutFailureMovieReward(){
		//レクタングルを閉じた時と同じ処理
		closeRectangle();
		//何もなかったようにフェードイン
		Singleton<Fade>.Instance.FadeIn();

	}

	/// <summary>
	/// Rectangleが閉じた（タップで）
	/// </summary>
	public void closeRectangle(){
		//広告を見ないを選択したのと同じ
		Singleton<pssystem.PauseManager>.Instance.endPause();
		// Hides the back button shown for the rectangle ad and resumes the stage timer and camera
		// timing.
		mBackRectangle.SetActive(false);
		// The timer restarts here, counterpart of the stop in NotLookMovieReward.
		Singleton<StageFlow>.Instance.IsTimeTimer = true;
		Singleton<StageCameraManager>.Instance.InitMoveTime();
		HookOffGUI(true);
		Singleton<FishManager>.Instance.FightFishGameObject.NotLookMovie();
		Singleton<InGameGUIManager> .Instance .closeCastingCancel();
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS){
			if(Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission ){
				Singleton<MissionMoveGUI>.Instance.RenderEnabled( true );
				Singleton<NpcGetFishIconGUI>.Instance.HideSprite(true);
			}else{
				Singleton<SoloMissionGUI>.Instance.HideSoloMissionUi(true);
			}
		}else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ){
			Singleton<MissionMoveGUI>.Instance.RenderEnabled( true );
			Singleton<NpcGetFishIconGUI>.Instance.HideSprite(true);
		}
	}

	/// <summary>
	/// ステージを出る時にGUIを消す
	/// </summary>
	public void DeleteGUI(){
		// Hides the match GUI, the boat move panel and the common GUI when leaving the stage.
		Singleton<MissionMoveGUI>.Instance.RenderEnabled( false );
		m_BoatMoveGUI.SetActive(false);
		m_CommonGUI.gameObject.SetActive(false);
	}

	/// <summary>
	/// 報酬を受け取らない設定にする(ストック無か、広告準備出来てない)
	/// </summary>
	public void NotCoveredFishType(){
		// Resume without a reward: pause ends, camera timing restarts, the fight HUD returns, the
		// fish takes the declined path and the cast is cancelled. The stage timer is not touched
		// here.
		Singleton<pssystem.PauseManager>.Instance.endPause();
		Singleton<StageCameraManager>.Instance.InitMoveTime();
		HookOffGUI(true);
		Singleton<FishManager>.Instance.FightFishGameObject.NotLookMovie();
		Singleton<InGameGUIManager> .Instance .closeCastingCancel();
		mHookOffReward.SetActive( false );
	}

	public bool RewardIsReady{
		// Written from outside; gates the video buttons.
		get{return mRewardIsReadyFlag;}
		set{mRewardIsReadyFlag = value;}
	}

	public bool GetRewardFlag{
		// Reports whether the reward ad manager has a video loaded.
		get{ return AdmobRewardManager.Instance.IsLode;}
	}

	public RewardState SetGetRewardState{
		get { return mRewardState;}
		set { mRewardState = value;}
	}

	public GameObject LogGUI{
		get { return this.m_LogGUI;}
	}

	#endregion
	#region TimeUp后的movie相关
	/// <summary>
	/// 背後の黒フィルターをフェード
	/// </summary>
	public void FadeOut(){
		// Tweens the black filter's alpha from 0 to FilterAlphaRate with a time of 0, calling
		// UpdateFade on each step.
		Hashtable hash = new Hashtable();
		hash.Add("from", 0f);
		hash.Add("to", Bass3Define.FilterAlphaRate);
		hash.Add("time", 0f);
		// Ignoring time scale keeps the tween working while Time.timeScale is 0, which
		// DrawTimeUpMovieButton sets right after calling this.
		hash.Add("ignoretimescale", true);
		hash.Add("oncompletetarget", gameObject);
		// Callbacks are given by method name on this object, so UpdateFade and CompleteFadeOut
		// must keep their names.
		hash.Add("onupdate", "UpdateFade");
		hash.Add("oncomplete", "CompleteFadeOut");
		iTween.ValueTo(gameObject, hash);
		// The filter object is activated right after the tween starts.
		filter.SetActive(true);
	}

	/// <summary>
	/// フィルターのアルファを更新
	/// </summary>
	/// <param name="alpha">Alpha.</param>
	private void UpdateFade( float alpha ){
		// Writes only the alpha, keeping the material colour. The filter must have a Renderer.
		Color color = filter.GetComponent<Renderer>( ).material.color;
		color.a = alpha;
		filter.GetComponent<Renderer>( ).material.color = color;
	}
	
	/// <summary>
	/// タイムアップした時に、ビデオを見る、見ないボタンを出す
	/// </summary>
	public void DrawTimeUpMovieButton(){
		FadeOut();
		// Shows the time-up video offer: filter fades in, button sprites are picked for mode and
		// language, reel-in stops and game time freezes.
		string type = string.Empty;
		// Free fishing uses the ExtensionTime_60 sprite prefix, every other mode ExtensionTime_30.
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
		{
			type = Bass3Define.ExtensionTime_60;
		}else{
			type = Bass3Define.ExtensionTime_30;
		}
		
		// Japanese gets the jp file suffix, every other language the en suffix.
		if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese){
			type += Bass3Define.FileName_jp;
		}else{
			type += Bass3Define.FileName_en;
		}
		
		mTimeUpLookButton.SetSprite(type); //!各言語に対応してる
		mTimeUpLookButton.gameObject.SetActive(true);
		mNotTimeUpLookButton.gameObject.SetActive(true);
		Singleton<PlayerManager>.Instance.Player.ReelIn = false;
		// Freezes scaled time; NotLookTimeUpMovie and DrawReStartMessage set it back to 1.
		Time.timeScale = 0f;
	}

	/// <summary>
	/// 時間を延ばす動画を見るボタンしたとき
	/// </summary>
	public void LookTimeUpMovie(){
		// Only opens the confirmation; DecideLookTimeUpMovie does the work.
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		mExtendTimeConfirmationGUI.gameObject.SetActive(true);
	}

	/// <summary>
	/// 動画見ない時のルート
	/// </summary>
	public void NotLookTimeUpMovie(){
		Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
		// Declining restores time, hides the offer, resets the end animation for the current mode,
		// runs the fish manager's time-up handling with true and restarts the stage timer.
		Time.timeScale = 1f;
		HideTimeUpMovieButton();
		EndAnimationInit();
		// Called with true here, while the tutorial steps pass false.
		FishManager.Instance.timeUpInit( true );
		Singleton<StageFlow>.Instance.IsTimeTimer = true;
	}

	/// <summary>
	/// タイムアップした時に見るボタンを押して、本当に時間延ばしたいですか?のウインドウではい選択
	/// </summary>
	public void DecideLookTimeUpMovie(){
		
		// Accepting closes the offer and the confirmation, then prepares the end screen of the
		// current mode for a restart and hides it.
		HideTimeUpMovieButton();
		mExtendTimeConfirmationGUI.gameObject.SetActive(false);

		// Mission and VS use the alpha animation; free fishing uses the fishing end GUI; other
		// modes skip this.
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS){
			mTimeUpAlphaAnime.ReStartInit();//再出発出来るように初期化
			mTimeUpAlphaAnime.gameObject.SetActive(false);
		}else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing){
			mFishingEndGUI.ReStartInit();
			mFishingEndGUI.gameObject.SetActive(false);
		}
		// The pause button is blocked until ReStartAlphaBouncingEnd, so it cannot be touched
		// during the video and the restart animation.
		mPouseButtonBoxCollider.enabled = false;
		// The video starts only when the ready flag is set.
		if(this.mRewardIsReadyFlag){
			AdmobRewardManager.Instance.Show(AdmobRewardManager.RewardState.TimeUp);
		}
	}

	/// <summary>
	///タイムアップした時に見るボタンを押して、本当に時間延ばしたいですか?のウインドウでいいえを選択
	/// </summary>
	public void DecideNotLookTimeUpMovie(){
		Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
		mExtendTimeConfirmationGUI.gameObject.SetActive(false);
	}

	/// <summary>
	/// タイムアップの動画ボタンを隠す
	/// </summary>
	public void HideTimeUpMovieButton(){
		mTimeUpLookButton.gameObject.SetActive(false);
		mNotTimeUpLookButton.gameObject.SetActive(false);
		filter.SetActive(false);
	}
	
	public void DrawReStartMessage(){
		// Time resumes before the restart animations are shown, since they run on scaled time.
		Time.timeScale=1.0f;
		for( int i=0; i<m_ReStartAlphaBouncing.Length; i++ ) m_ReStartAlphaBouncing[ i ].gameObject.SetActive( true );
	}
	/// <summary>
	/// Start to do ScaleBouncing of ReStart text.
	/// </summary>
	public void ReStartScaleBouncingStart(){
		// Invoke runs on scaled time and calls by name; the alpha animations start 2 seconds
		// later.
		Invoke( "ReStartAlphaBouncingStart", 2f );
	}
	/// <summary>
	/// Starts each restart animation.
	/// </summary>
	public void ReStartAlphaBouncingStart(){
		for( int i=0; i<m_ReStartAlphaBouncing.Length; i++ ) m_ReStartAlphaBouncing[ i ].StartAnimation();
	}

	public void ReStartAlphaBouncingEnd(){
		// Final step of a time extension: pause button enabled, timer running, time restored and
		// gauge refilled, retrieve panel reopened if requested, animations hidden, time-up flag
		// cleared.
		mPouseButtonBoxCollider.enabled=true;
		Singleton<StageFlow>.Instance.IsTimeTimer = true;
		// TimeExtension must run before ReStartInit, which adds to the time gauge based on the
		// extended time.
		mTimeManage.TimeExtension();///TimeUpを戻してます
		mTimeManage.ReStartInit();///TimeUpを戻した分、時間ゲージを加算
		// Reopens retrieve only once per request, then clears the flag.
		if( mRetrieveGUIDrawFlag ){
			ChangeRetrieveGUI();
			mRetrieveGUIDrawFlag = false;
		}
		for( int i=0; i<m_ReStartAlphaBouncing.Length; i++ ) m_ReStartAlphaBouncing[ i ].gameObject.SetActive( false );
		// Cleared last, after every other restore step has run.
		Singleton<GameManager>.Instance.IsTimeUpFlag = false;
	}


	/// <summary>
	/// 「釣果報告」が終わった時の初期化
	/// </summary>
	public void EndAnimationInit(){
		// Mission and VS reset the alpha animation, free fishing the fishing end GUI; other modes
		// reset nothing.
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS){
			mTimeUpAlphaAnime.EndAnimationInit();
		}else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing){
			mFishingEndGUI.EndAnimationInit();
		}
	}
	#endregion

	#region スタミナ報酬

	///! コイン報酬確認ウィンドウを表示
	private void ShowCoinGetReward(){
		// Opens the coin reward confirmation with the button sound.
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		mCoinRewardConfirmationGUI.gameObject.SetActive(true);
	}
	
	///! 見ないを選んだ
	public void NotDecideShowCoinReward(){ 
		Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
		mCoinRewardConfirmationGUI.gameObject.SetActive(false);
	}
	
	///! 見るを選んだ
	public void DecideShowCoinReward(){
		// The confirmation closes either way; the coin video starts only when one is loaded.
		mCoinRewardConfirmationGUI.gameObject.SetActive(false);
		// Same loaded check as the hook-off reward.
		if(AdmobRewardManager.Instance.IsLode){
			AdmobRewardManager.Instance.Show(AdmobRewardManager.RewardState.CoinPresents);
		}
	}

	/// <summary>
	/// 実際にコインが手に入る
	/// </summary>
	public void GetRewardCoin(){ 
		// Adds the configured coin amount and saves right away, then shows the reward window.
		Singleton<GameManager>.Instance.AddPlayerMoney( DefineTable.Instance.GameParame.ItemSelect_RewardCoinNum );
		Singleton<GameManager>.Instance.Save();
		m_RewardCoinWindow.SetActive( true );//案内のFreamGUI
		// Non-Japanese languages show Coin, Japanese shows コイン, then the amount is appended, for
		// example Coin 100 when the amount is 100.
		m_RewardCoinText.text = LanguageManager.Instance.NotJapaneseLanguage() ? "Coin " :"コイン ";
		m_RewardCoinText.text += DefineTable.Instance.GameParame.ItemSelect_RewardCoinNum.ToString();
	}
	
	#endregion

	/// <summary>
	/// ターゲットGUIをアクティブにするか（消すときはfalse)
	/// </summary>
	/// <param name="Active">If set to <c>true</c> active.</param>
	public void TargetGUIActive( bool Active )
	{
		// The target GUI is switched only while it reports IsActive; otherwise this does nothing.
		if ( m_TargetMissionGUI.IsActive ) m_TargetMissionGUI.gameObject.SetActive( Active );
	}

	public bool RetrieveGUIDrawFlag
	{
		// Set from outside to ask ReStartAlphaBouncingEnd to reopen the retrieve panel.
		get{ return mRetrieveGUIDrawFlag; }
		set{ mRetrieveGUIDrawFlag = value; }
	}

	/// <summary>
	/// ReStart GUIが出てくる最大値を返す。
	/// </summary>
	/// <value>The get re start fight max number.</value>
	public int GetReStartFightMaxNum{
		// Inspector-set count, read by other code together with ReStartFightNum.
		get{ return mReStartFightMaxNum; }
	}

	/// <summary>
	/// 再開した回数
	/// </summary>
	public int ReStartFightNum{
		// Incremented by LookEndMovie and settable from outside.
		get{ return mReStartFightNum; }
		set{ mReStartFightNum = value;}
	}
	public bool FightEndTouchFlag{
		get{ return mFightEndTouchFlag; }
		set{ mFightEndTouchFlag = value;}
	}
	public bool IsPauseMenu{
		get{ return isPauseMenu; }
		set{ isPauseMenu = value;}
	}

	public bool IsStaminaHookOff{
		get{ return mIsStaminaHookOff;}
		set{mIsStaminaHookOff = value;}
	}

	public GameObject StaminaGUI{
		get {return this.m_StaminaGUI;}
	}

	public GameObject ClearGUI{
		get{
			// VS gets its own clear GUI; Mission and every other mode fall back to the mission
			// version.
			switch(Singleton<GameManager>.Instance.GameStatus)
			{
			case GameManager.GameStatusNum.Mission:
				return m_MissionClearGUI;
			case GameManager.GameStatusNum.VS:
				return m_VsClearGUI;
			default:
				return m_MissionClearGUI; 
			}
		}
	}

	public GameObject FailedGUI{
		get{
			// Same selection rule as ClearGUI, for the failure screen.
			switch(Singleton<GameManager>.Instance.GameStatus)
			{
			case GameManager.GameStatusNum.Mission:
				return m_MissionFailedGUI;
			case GameManager.GameStatusNum.VS:
				return m_VsFailedGUI;
			default:
				return m_MissionFailedGUI; 
			}
		}
	}
}
