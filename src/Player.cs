/*
 * Drives the angler on the boat through a per-frame phase machine: aiming a cast point, holding,
 * throwing the lure along a computed path, then retrieving it until a fish is landed or the lure
 * comes back near the boat. Most of the working data lives in the CastingInfo and LineInfo objects
 * held by the PlayerManager singleton, which this code reads and writes every frame alongside the
 * active PlayerModel. Public Start... methods switch mPhase, and Update dispatches to the matching
 * per-phase method, so a phase keeps running until some call moves it on. Landing, empty-retrieve
 * and cancel paths all end by returning the phase to cast aiming. Stamina, rod anchoring and the
 * target range check run every frame whatever the phase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Registers itself with PlayerManager in Awake; Update reads the target index back through
/// PlayerManager.Player.
/// </summary>
public class Player : MonoBehaviour
{
    /// <summary>
    /// Extra local offsets added to the rod-tip lure anchor while it is parented to a fight camera;
    /// AttachRodUpdate adds both each frame, and neither applies while the anchor sits on the hand.
    /// </summary>
    private Vector3 m_RodOffset = new Vector3();
    private Vector3 m_RodOffsetY = new Vector3();
	[SerializeField]
	private GameObject m_SizeIconAnimation;			//対象魚サイズアイコン
	/// <summary>
	/// Set when LiftingJudgment ends a retrieve and cleared by FishedReset, so the lure-near and
	/// fish-exhausted endings cannot fire again while the landing coroutine or the ad screen is
	/// still running.
	/// </summary>
	private bool mIsFished;		///< 1回対象魚をGETした.
	/// <summary>
	/// Set by the debug FightEnd button in OnGUI and consumed by LiftingJudgment, which treats it
	/// as a forced end of the fight while the hook is still on.
	/// </summary>
	private bool mDebugIsRitriaveEnd;		///< 負け時の魚リール縮め.
	/// <summary>
	/// Set by a debug mission-end button and cleared in the same OnGUI call once the scene change
	/// has been requested.
	/// </summary>
	private bool mDebugIsMissionEnd;		///< ミッション終了.

	// 飛距離
	private readonly float[] CastingRange = { 0, 10, 20, 30, 1000 };
	// ランダム範囲
	private readonly float[] CastingRandomRange = { 0.5f, 1.0f, 1.5f, 2.0f };
    
    // 竿のパワー値[ta5_player_01.fbx].
    private const float RodPower = 10.0f;

    // キャスト先
	[SerializeField]
	private CastPoint m_CastPoint;
	// 釣り竿.
	[SerializeField]
	private GameObject[] _FishingRod = default;
	// ルアー模型.
	[SerializeField]
	private GameObject _LureModel;
	// ボートの上です
	[SerializeField]
	private GameObject _BoatTop;
    // CastPointMaki用レイ
	[SerializeField]
	private RayCast m_RightRay;
	[SerializeField]
	private RayCast m_LefRay;
	[SerializeField]
	private RayCast m_UpRay;
	[SerializeField]
	private RayCast m_DownRay;
    //ルアー
	[SerializeField]
	private GameObject m_Lure;
	//1人称時のルアー位置::シュッとしたやつ.
	[SerializeField]
	private GameObject m_SaoLure;
    // ファイト時のカメラ
	[SerializeField]
	private GameObject m_UnderFightCamera;
    // 右手の位置？
	[SerializeField]
	private GameObject m_PlayerRightHandAttach;
    /// <summary>
    /// Set to the cast marker's position at the end of CastPointSetUp; public so other code can
    /// read it.
    /// </summary>
    public Vector3 mDummyLurePosition = new Vector3();

    /// <summary>
    /// Handed out by getBendingRod; getRodBoneTop returns the bone below.
    /// </summary>
    public GameObject m_BendingRodBone;
    public GameObject m_RodBoneTop;
    
    // キャスト値
    public const float CastDistanceMax = 20.0f;
    public const float CastDistanceRandMax = 30.0f;
    public const float CastDistanceMin = 5.0f;
    public const float CastDefaultDistance = 15.0f;
    public const float CastTutorialDefaultDistance = 22.0f;
    public const float CastBoatDistance = 20.0f;
    public const float CastDefaultDistanceMax = 25.0f;
    public const float CastBoatDistanceMax = 30.0f;
    public const float LineLengthMax = 50.0f;
    public const float LineLengthMin = 1.0f;
    public const float LineLengthMaxCast = 50.0f;
    /// <summary>
    /// How far the lure hangs below the rod tip (line point 0) while aiming, holding and before
    /// release; every place that hangs the lure subtracts it from the tip's y.
    /// </summary>
    public const float WaitLineLen = 1.5f;
    public const float FlyMoveDelay = 10.0f;
    public const float CastingPowerMax = 100.0f;
    public const float AnimSpd = 1.5f;
    /// <summary>
    /// Value castCnt3 restarts at on release; castCnt3 grows by AnimSpd * 30 = 45 per second, so
    /// the landing test against CastTimerDown (42) opens about (42 - 18) / 45 ≈ 0.53 s later.
    /// </summary>
    public const float CastStartFrame = 18.0f;
    /// <summary>
    /// Wind-up wait before release: mCastDownWaitCT grows by CastLineFrame (30) per second, so 15
    /// is about half a second, plus one more frame spent setting mIsCastDownWaitFlag.
    /// </summary>
    public const float CastWait = 15.0f;
    /// <summary>
    /// mCastAnimCount grows by 30 per second, so 210 is about 7 seconds; past it CastLoop forces
    /// its landing test.
    /// </summary>
    public const float CastAnimMax = 210.0f;
    /// <summary>
    /// Also the divisor for the fly speed: -castPointDist / 30, which CastLoop multiplies by 30 *
    /// deltaTime, so the lure covers castPointDist horizontally per second.
    /// </summary>
    public const float CastLineFrame = 30.0f;
    public const float CastTimerUp = 66.0f;
    public const float CastTimerDown = 42.0f;
    /// <summary>
    /// Delay after release, in the same 30-per-second units, before the lure starts flying (about a
    /// third of a second); it also scales castAccel in CastLoop.
    /// </summary>
    public const float CastUpCount = 10.0f;
    /// <summary>
    /// Slack added to the cast distance when the retrieve starts, so a 15 m cast begins retrieving
    /// with a 25 m line.
    /// </summary>
    public const float AddLineLength = 10.0f;
    /// <summary>
    /// Horizontal lure-to-player distance at or below which a retrieve with no fish hooked ends in
    /// LiftingJudgment.
    /// </summary>
    public const float RetrieveCancelDist = 3.0f;
    /// <summary>
    /// Per-second ramp and cap for auto reel-in during a fight, both multiplied by the tackle's
    /// ReelSpeed.
    /// </summary>
    private const float FightRitriaveSpeed = 2.0f;
    /// <summary>
    /// Per-second ramp and cap for reel-in outside a fight; sinking lures not in fast retrieve are
    /// capped at half of it.
    /// </summary>
    private const float NormalRitriaveSpeed = 0.7f;

    // プレイヤーモデル
    private PlayerModel mCurrentPlayerModel = null;
    
    // キャスティングフェーズ
    public enum Phase
    {
        /// <summary>
        /// Init advances to Wait on its first Update; Wait does nothing until an outside call such
        /// as StartCastPoint changes the phase.
        /// </summary>
        Init,
        Wait,
        CastPointSetUp,
        CastPoint,
        CastLoop,
        /// <summary>
        /// CastHold lasts PlayerParame.CastHoldTime seconds, after which Update switches to
        /// CastThrow, which runs CastLoop each frame until the lure lands.
        /// </summary>
        CastHold,
        CastThrow,
        /// <summary>
        /// Both retrieve phases run the same RetrieveCommon; they differ only in which PlayerModel
        /// direction method SetRitriaveDirection calls.
        /// </summary>
        WaitRitriave,
        Ritriave
    }
    
    private Phase mPhase = Phase.Init;
    
    // 投げる時に座標が上下するのと同じにする
    private float mCastFlyOldHeight = 0f;

    // リトリーブ方向
    public enum Direction
    {
        /// <summary>
        /// Chosen each frame in RetrieveCommon from the virtual pad, with 0.3 as the dead zone on
        /// both axes; Y at or above 0.3 selects the Up variants.
        /// </summary>
        Front,
        Left,
        Right,
        FrontUp,
        LeftUp,
        RightUp
    };
    
    /// <summary>
    /// Last direction sent to the model; SetRitriaveDirection compares against it so the model is
    /// told only when the direction changes.
    /// </summary>
    private Direction mRitriaveDir = Direction.Front;
    
    // リトリーブ用
    private bool mReelIn = false;
    /// <summary>
    /// Both reel flags are set from outside through the ReelIn and ReelOut properties; ReelAction
    /// gives ReelIn precedence when both are true.
    /// </summary>
    private bool mReelOut = false;
    
    // アニメーションするかどうか
    private bool mCastFirstAnim = false;
    // キャストの終わり
    private bool mIsEndCast = false;
    /// <summary>
    /// When true, CastLoop takes its landing branch after release regardless of castCnt3; both
    /// setup methods clear it.
    /// </summary>
    private bool mIsCheckEndCast = false;
    // キャストライン描画する時間がかかるので
    private bool mIsLineDistDrawDelay = false;
    
    /// <summary>
    /// Set to -1 by the setup methods and on release; the back-of-swing branch in CastLoop needs it
    /// positive and the front-of-swing branch needs it negative.
    /// </summary>
    private float mCastAnimDir = 0f;
    // キャスト用カウンター
    private float mCastAnimCount = 0f;
    // キャスト仕切り直し用カウンター
    private float mCastDownWaitCT = 0f;
    // キャストで値を比べるために
    private float mCastLastAccel = 0f;
    // 仕切り直しの待ち
    private bool mIsCastDownWaitFlag = false;
    // キャスト待ちディレイ
    private float mCastDelayCount = 0f;
    // 投げる時の速度
    private float mCastFlySpeed = 0f;
    // 投げる時の次の速度持つ.
    private float mCastFlyNextSpeed = 0f;
    // 上方向移動カウント
    private float mCastUpCount = 0f;
    private bool mIsCastingEnd = false;

    // キャストポイントとプレイヤーの距離を記録しておく
    private float mPreCastPointDist = 0f;
    
    // ルアーとキャラの距離を記録しておく
    private float mLureDist = 0f;
    
    // 移動ポイント番号
    private int mPointNo = 0;
    // 達成率.
    private float mMoveParcent = 0f;

    /// <summary>
    /// Built up by AddRotation and kept within 0.._MaxCameraYOffset; read through AddCameraYOffset.
    /// </summary>
    private float mAddCameraYOffset = 0.0f;
    
    // アピールポイント.
    private float mAppealPoint = 0f;

    // リールアニメーション用
    [SerializeField]
    private Animator m_RodAnimator = default;
    
    // キャスト時長押しのため
    private float mCastHoldTimer = 0.0f;

    private TackleManager.TackleType mEquipRodType;

    [SerializeField]
    private LandingGUI m_LandingGUI = default;
    /// <summary>
    /// Supplies the auto reel-in state, the reel touch state and the damage text fade that
    /// ReelAction and LiftingJudgment read.
    /// </summary>
    [SerializeField]
    private ReelRotation m_ReelRotation = default;
    
    // リール音ループフラグ
    private bool mReelSeLoop = false;
    //ターゲット状のカメラsystem.
    private bool mTargetCamera = false;

    /// <summary>
    /// Number of casts, raised only through AddCastingNum; CheckCastingNum compares it with the
    /// mission's casting limit.
    /// </summary>
    [SerializeField]
    private int mCastingNum = default;
    /// <summary>
    /// Activated by CheckCastingNum when the cast limit is reached without meeting the mission
    /// condition.
    /// </summary>
    [SerializeField]
    private GameObject mMissionFailed = default;
    
    /// <summary>
    /// Backdrop shown while the rectangle ad is open after an empty retrieve, and hidden again in
    /// closeRectangle.
    /// </summary>
    [SerializeField]
    private tk2dSprite mBackRectangle = default;
    
    // 着水したフラグ
    [SerializeField]
    private bool mIsSplashdown = false;

    /// <summary>
    /// Layers that the two side obstacle rays in CastPointUpdate test against.
    /// </summary>
    [SerializeField]
    private LayerMask mGroundMask = default;
    // 右レイカーソル補正
    [SerializeField]
    private GameObject mRayRightPoint = default;
    // 左レイカーソル補正
    [SerializeField]
    private GameObject mRayLeftPoint = default;
    /// <summary>
    /// World height used as the origin y of both side rays, replacing the y of the right and left
    /// ray anchors.
    /// </summary>
    [SerializeField]
    private float mRayHightPoint;

    /// <summary>
    /// Recomputed each aiming frame: true when that side's ray hits nothing within castPointDist -
    /// 1.5, which allows turning toward that side.
    /// </summary>
    private bool mRightRotationFlag = false;
    private bool mLeftRotationFlag = false;


	/// <summary>
	/// Centre yaw for the aiming limits, set to DefaultPlayerLocalEulerAngles.y (180) in
	/// CastPointSetUp; CasMaxAngleCorrection adds or subtracts MaxCastingAngle from it.
	/// </summary>
	private float m_OriginAngle = 0f;

    [SerializeField]
    public float debugtest = default;
    
    // ファイト中の竿ルアー位置
    private readonly Vector3 SaoLureDefaultLocalPos	= new Vector3(0.0f, 0.25f, -4.0f);
    // ジャンプ中の竿ルアー位置
    private readonly Vector3 SaoLureJumpLocalPos	= new Vector3(0.0f, 0.0f, -2.0f);
    
    /// <summary>
    /// Indexes _FishingRod: Rod is slot 0 and Lure slot 1, so the inspector array must be ordered
    /// the same way.
    /// </summary>
    public enum FishingRod
    {
        Rod,
        Lure,
        Num
    }
    
    // プレイヤーアニメーター
    public enum AnimatorType
    {
        /// <summary>
        /// Indexes m_PlayerAnimator; CastAnimation skips Face and drives only Body.
        /// </summary>
        Face,
        Body,
        Num
    }
    /// <summary>
    /// Filled in Start from PlayerManager, so its entries are still null during Awake.
    /// </summary>
    private Animator[] m_PlayerAnimator = new Animator[(int)AnimatorType.Num];

    /// <summary>
    /// Indexed by the integer value of PlayerModel.RodType; Awake fills it and ChangePlayerType
    /// picks the active entry.
    /// </summary>
    private PlayerModel[] mPlayerModel = new PlayerModel[2];

    /// <summary>
    /// Index into the fight stamina drain table read by DecreaseStamina, so it must stay within
    /// that table's bounds.
    /// </summary>
    [System.NonSerialized]
    public int DecreaseStaminaCorrection	= 0;

    /// <summary>
    /// Multiplier for tap reeling in a fight: applied once on the first combo and twice, in effect
    /// squared, once PlayerManager.ComboNum is nonzero.
    /// </summary>
    [System.NonSerialized]
    public float TapRetrieveSpeedCorrection;

    private int mFishGetNum = 0;
    // スタミナ.
    [System.NonSerialized]
    public float NowStamina		= 20.0f;
    /// <summary>
    /// Recomputed from player level in Awake and UpdateStamina: 20 at level 1 and one more per
    /// level, clamped to 0..100.
    /// </summary>
    [System.NonSerialized]
    public float MaxStamina		= 20.0f;
    
    // 現在装備している疑似餌
    private BassLure.LureType mCurrentEquipBassLure = BassLure.LureType.Popper;

    /// <summary>
    /// Scales the horizontal part of an AddRotation drag into yaw degrees.
    /// </summary>
    [SerializeField]
    private float _RotationRate = 1.0f;		// 回転速度.
    /// <summary>
    /// Fraction of a path segment covered per second by LeftMove and RightMove.
    /// </summary>
    [SerializeField]
    private float _MoveRate = 1.0f;			// 移動速度.

    [SerializeField]
    private float _MaxCameraYOffset = 0.2f; // 追加カメラ移動上限.

    [SerializeField]
    private float _AddCameraYOffsetRate = 1.0f;   // 追加カメラ移動速度.

    /// <summary>
    /// Factor by which RetrieveCommon shortens the line faster while it is longer than the
    /// rod-to-lure distance.
    /// </summary>
    [SerializeField]
    private float _LineTensionRate = 2.5f;

    // 対象魚設定.
    private int m_TargetFishIndex = -1;
    /// <summary>
    /// Fish object currently aimed at; m_TargetFishIndex is its FishManager index, -1 when there is
    /// none.
    /// </summary>
    private GameObject m_Target3D = null;
    /// <summary>
    /// Target position converted into GUI camera world space by the target update methods.
    /// </summary>
    private Vector3 m_ViewportPosition = new Vector3();
    
    // ログのタイミング分
    private bool[] mGetFishFlag = new bool[2];

	// ターゲットしている魚
	private int mTargetFishNum = -1;

	// ターゲット中の魚のindex
	private int mTargetFishIndex = -1;

    /// <summary>
    /// Lure rotation while aiming and flying; CastLoop switches to RitriaveLureLocalEulerAngles
    /// when the lure lands.
    /// </summary>
    private readonly Vector3 CastingLureLocalEulerAngles = new Vector3(90.0f, 0.0f, 0.0f);
    private readonly Vector3 RitriaveLureLocalEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Position setLocalPosition uses for the boat_sitting animation.
    /// </summary>
    private Vector3 SittingLocalPosition = new Vector3(-0.7f, 0.0f, -1.8f);
    /// <summary>
    /// Yaw turned per second during aiming before it is scaled by MaxCastingMoveSpeed.
    /// </summary>
    private Vector3 CastingRotationPlayer = new Vector3(0.0f, 10.0f, 0.0f);

    /// <summary>
    /// Base yaw of 180 used for Start's random facing and as m_OriginAngle.
    /// </summary>
    private Vector3 DefaultPlayerLocalEulerAngles = new Vector3(0f,180f,0f);


    /// <summary>
    /// Collects the rod-type models, activates the fly model, hides the rod, registers with
    /// PlayerManager, picks a starting lure allowed by any mission or tournament restriction and
    /// fills stamina. ChangePlayerType has to run here because every phase method calls into
    /// mCurrentPlayerModel.
    /// </summary>
    private void Awake()
	{
		PlayerModel[] playerModel = transform.GetComponentsInChildren<PlayerModel>( true );
		
		// Slot i receives a model whose RodType equals i; if two models share a type the later one
		// found wins, and a type with no model leaves its slot null.
		for( int i=0; i<2; i++ )
		{
			foreach( PlayerModel model in playerModel )
			{
				if( ( model != null ) && ( (int)model.RodType == i ) )
				{
					mPlayerModel[i] = model;
				}
			}
		}
		
		ChangePlayerType( LureInfo.RodType.Fly );
		
		setActiveFishingRod( false );
		
        Singleton<PlayerManager>.Instance.RegisterPlayer(this);

		if( ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )
		|| ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) )
		{
			if( Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction != GameManager.LureConditionType.ALL )
			{
				int lure_condition = (int)Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction;
				int condition = Singleton<DefineTable>.Instance.LureParame.GetLureConditionSet( lure_condition );

				// Walks the first ten lure display slots and equips the first one that is allowed
				// and owned. Slot i is tested against bit i / 2 of the condition mask, so slots
				// come in pairs: slots 2 and 3 both test bit 1. If none qualifies, the Popper
				// default stays equipped.
				for( int i=0; i<10; i++ )
				{
					if( ( condition & ( 1 << (int)( i / 2.0f ) ) ) != 0 )
					{
						// A lure level of 0 is treated as not owned, so that slot is passed over.
						if( Singleton<GameManager>.Instance.PlayerData.getLureLv( Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber(i) ) != 0 )
						{
							CurrentEquipBassLure	= (BassLure.LureType)Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber(i);
							break;
						}
					}
				}
			}
		}
		else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			if (Singleton<GameManager>.Instance.GetTournamentData.lureCondition != GameManager.LureConditionType.ALL)
			{
				int condition_number = (int)Singleton<GameManager>.Instance.GetTournamentData.lureCondition * 2;		// 単体か稼働かで検証してるのでint.型に直して２倍する.
			    // Example: a restriction value of 3 equips lure type 6.
			    CurrentEquipBassLure = (BassLure.LureType)condition_number;

			}
		}

		// Level 1 gives 20 and level 30 gives 49; the cap of 100 is reached at level 81.
		MaxStamina	= Mathf.Clamp( 20 + ( Singleton<GameManager>.Instance.PlayerLV - 1 ), 0, 100 );
		NowStamina	= MaxStamina;
        
		Singleton<PlayerManager>.Instance.ChangeDressTexture( false );
    }

    /// <summary>
    /// Animators come from PlayerManager here rather than in Awake, and the facing gets a random
    /// yaw of 180 plus up to ±RandomMaxCastingAngle.
    /// </summary>
    private void Start()
    {
        m_PlayerAnimator[(int)AnimatorType.Face] = Singleton<PlayerManager>.Instance.FaceAnimator;
        m_PlayerAnimator[(int)AnimatorType.Body] = Singleton<PlayerManager>.Instance.BodyAnimator;
		//設定でかえたのでする
		transform.localEulerAngles = Vector3.up * (DefaultPlayerLocalEulerAngles.y + Utility.Random (-Singleton<DefineTable>.Instance.PlayerParame.RandomMaxCastingAngle, Singleton<DefineTable>.Instance.PlayerParame.RandomMaxCastingAngle));
	}

    /// <summary>
    /// Points the player camera at this object for both following and looking; does nothing if that
    /// camera is not registered.
    /// </summary>
    private void ReceiveCompletePreparation()
    {
        PlayerCamera castCam = (PlayerCamera)Singleton<StageCameraManager>.Instance.GetCameraBase(StageCameraManager.CameraType.PlayerCamera);
        // プレイヤーカメラ取得.
        if (castCam != null)
        {
            // プレイヤーカメラがプレイヤーを向くように.
            castCam.MoveTarget = gameObject.transform;
            castCam.LookTarget = gameObject.transform;
        }
    }

	/// <summary>
	///	未確定.
	/// </summary>
	public void UpdateStamina()
	{
		// Only the cap changes here; if NowStamina is now above it, StaminaUpdate's clamp pulls it
		// back on the next frame.
		MaxStamina = Mathf.Clamp( 20 + ( Singleton<GameManager>.Instance.PlayerLV - 1 ), 0, 100 );
	}

	public void RetryStamina()
	{
		NowStamina = MaxStamina;
	}


	// ロッドアニメーション開始
	private void CastAnimation( bool isBool )
	{
		// Sets the Casting bool on every player animator except the face one, then on the rod
		// animator, so body and rod start and stop the swing together.
		for( int i = 0; i < m_PlayerAnimator.Length; ++i )
		{
			if( i == (int)AnimatorType.Face )
			{
				continue;
			}
			m_PlayerAnimator[ i ].SetBool( "Casting", isBool );
		}
		
		m_RodAnimator.SetBool( "Casting", isBool );
	}


    /// <summary>
    /// Runs the current phase's work, then the shared per-frame work: rod anchoring, the target
    /// range check and stamina. A phase method that changes mPhase only takes effect from the next
    /// frame's dispatch.
    /// </summary>
    protected void Update()
    {
        switch (mPhase)
        {
            case Phase.Init:
                Init();
                break;
            case Phase.Wait:
                Wait();
                break;
            case Phase.CastPointSetUp:
                CastPointSetUp();
                break;
            case Phase.CastPoint:
                CastPoint();
                break;
            case Phase.CastHold:
				// Called on every frame of the hold, not just on entry; setting the same bool
				// again keeps the animators in the swing state.
				CastAnimation( true );	// ロッドアニメーション開始

                CastHold();
                // The timer advances after the test, so the switch happens on the first frame
                // where the accumulated time has reached CastHoldTime; the timer is reset for the
                // next cast.
                if (mCastHoldTimer >= Singleton<DefineTable>.Instance.PlayerParame.CastHoldTime)
                {
					CastAnimation( false );	// ロッドアニメーション終了

                    mCastHoldTimer = 0.0f;
                    mPhase = Phase.CastThrow;
                }
                else
                {
                    mCastHoldTimer += Time.deltaTime;
                }
                break;
            case Phase.CastThrow:
                // CastLoop moves the lure and decides when it lands; CastThrow only keeps the
                // model in its throw state. Landing calls StartWaitRitriave, which leaves this
                // phase.
                CastLoop();
                CastThrow();
                break;
            case Phase.WaitRitriave:
                WaitRitriave();
                break;
            case Phase.Ritriave:
                Ritriave();
                break;
        }

        AttachRodUpdate();

        // キャスティング設定.

		if ( Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag && Singleton<PlayerManager>.Instance.Player.TargetFishIndex != -1 )
        {
			// While the cast camera shows a fish and a target is set, the target is dropped once
			// it is nearer than MinTargetRange to the boat top, measured from a point at height
			// zero.
			int fishNum = Singleton<PlayerManager>.Instance.Player.TargetFishIndex;
			Vector3 hitPos = Singleton<FishManager>.Instance.getFishGameObject( fishNum ).gameObject.transform.position;
			Vector3 playerPos = new Vector3( _BoatTop.transform.position.x, 0, _BoatTop.transform.position.z );
            Vector3 dir = hitPos - playerPos;
            float mDist = dir.magnitude;

            if (mDist < Bass3Define.MinTargetRange)
            {
				Singleton<InGameGUIManager>.Instance.TargetItemCancel();

				Singleton<PlayerManager>.Instance.Player.EndTargetCamera();
            }
        }

		// Stamina drains during a fight and recovers otherwise; the debug flag then refills it
		// every frame.
		StaminaUpdate();

		if( Singleton<DebugManager>.Instance.DebugStaminaMax )
		{
			InitStamina();
		}
    }

	/// <summary>
	/// Clears the target selection only; mTargetFishIndex and mTargetFishNum keep their values.
	/// </summary>
	public void EndTargetCamera()
	{
		mTargetCamera = false;
		m_Target3D = null;
		m_TargetFishIndex = -1;
	}

	//1人称時のルアー位置 
	public Vector3 RodOffset
	{
		get
		{
			return m_RodOffset;
		}
		set
		{
			m_RodOffset = value;
		}
	}

	//1人称時のルアー位置 
	public Vector3 RodOffsetY
	{
		get
		{
			return m_RodOffsetY;
		}
		set
		{
			m_RodOffsetY = value;
		}
	}
    
    /// <summary>
    /// Reparents the rod-tip lure anchor every frame by fight state: to the jump camera while the
    /// hooked fish jumps, to the underwater fight camera during the rest of a fight, and to the
    /// right hand outside a fight. In both camera cases it ends with local angles (300, 0, 0) and
    /// the fixed local position plus both rod offsets; on the hand it sits at the local origin.
    /// </summary>
    private void AttachRodUpdate()
    {
        if (Singleton<FishManager>.Instance.IsFighting)
        {
            if (Singleton<FishManager>.Instance.IsJump)
            {
                GameObject jumpCamera = Singleton<StageCameraManager>.Instance.GetFishJumpCamera();
                m_SaoLure.transform.parent = jumpCamera.transform;
                m_SaoLure.transform.localPosition = SaoLureJumpLocalPos + m_RodOffset + m_RodOffsetY;
                m_SaoLure.transform.rotation = Quaternion.identity;
				m_SaoLure.transform.localEulerAngles = new Vector3( 300.0f, 0.0f, 0.0f );
            }
            else
            {
                m_SaoLure.transform.parent = m_UnderFightCamera.transform;
				m_SaoLure.transform.localPosition = SaoLureDefaultLocalPos + m_RodOffset + m_RodOffsetY;
				m_SaoLure.transform.rotation = Quaternion.identity;
				m_SaoLure.transform.localEulerAngles = new Vector3( 300.0f, 0.0f, 0.0f );
            }
        }
        else
        {
			m_SaoLure.transform.parent = m_PlayerRightHandAttach.transform;
			m_SaoLure.transform.localPosition = Vector3.zero;
			m_SaoLure.transform.localEulerAngles = Vector3.zero;
        }
    }
    /// <summary>
    /// 最初のフェーズ.
    /// </summary>
    private void Init()
    {
        // Nothing else to prepare, so the first frame only advances to Wait.
        mPhase = Phase.Wait;
    }

    private void Wait()
    {
    }

    /// <summary>
    /// Begins aiming: clears the shared cast data, puts the model in its wait pose (isForcePlay is
    /// passed on) and sets castPointDist to 0, so the aim distance starts from zero unless
    /// something builds it up.
    /// </summary>
    public void StartCastPoint(bool isForcePlay = true)
    {
        Singleton<PlayerManager>.Instance.CastingInfo.Clear();
        mCurrentPlayerModel.StateWait(isForcePlay);
        mRitriaveDir = Direction.Front;
        SetMotionSpeed(1.0f);

        // リトリーブでのキャストポイント初期化.
        Singleton<PlayerManager>.Instance.CastingInfo.castPointDist = 0.0f;
        
        mPhase = Phase.CastPoint;
    }

    /// <summary>
    /// Finds a default aim distance by stepping the cast marker forward and stopping at the first
    /// step whose forward ray hits something. With the default 15 m there are 15 steps of 1 m; in
    /// the tutorial 22 steps of 1 m. castPointDist is added to on each step, so it relies on having
    /// been zeroed first, as StartCastPoint does.
    /// </summary>
    public void CastPointSetUp()
    {
        // Starting marker position before the steps; each ray is fired from wherever the marker
        // currently is.
        m_CastPoint.transform.position = transform.forward * 3.0f;

		float	dist = CastDefaultDistance;

		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial )
		{
			dist = CastTutorialDefaultDistance;
		}

        int     cnt_max = (int)dist;

        for( int cnt=0; cnt<cnt_max; cnt++ )
        {
		    // The marker is moved at the end of each step, so each ray starts from the previous
		    // step's point; a hit ends the loop before castPointDist grows again.
		    bool isHitRay = m_CastPoint.gameObject.GetComponent< RayCast >().forwardRay(4f, false);
            if( isHitRay )
            {
                break;
            }

			Singleton<PlayerManager>.Instance.CastingInfo.castPointDist += ( dist / (float)( cnt_max ) );

			// After a full run without hits the distance is set to dist exactly rather than left
			// as a sum.
			if( cnt == ( cnt_max - 1 ) )
			{
				Singleton<PlayerManager>.Instance.CastingInfo.castPointDist	= dist;
			}

			// Preview mode replaces the distance with the tackle's MaxCastLength on every step.
			if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Preview)
			{
				Singleton<PlayerManager>.Instance.CastingInfo.castPointDist = Singleton<TackleManager>.Instance.MaxCastLength; 
			}

        	// Projects castPointDist along the player's local z axis and flattens the point to y =
        	// 0.
        	Vector3 point = transform.TransformPoint(0, 0, Singleton<PlayerManager>.Instance.CastingInfo.castPointDist);
        	Singleton<PlayerManager>.Instance.CastingInfo.castPoint = new Vector3( point.x, 0.0f, point.z );

            if (m_CastPoint)
            {
                m_CastPoint.transform.position = Singleton<PlayerManager>.Instance.CastingInfo.castPoint;
            }
        }
		//攻撃ターゲットのTARGET画面
		Singleton<InGameGUIManager>.Instance.m_CommonGUI.startTargetMode();
        // Remembers the marker position and resets the aiming centre to the default yaw, not the
        // randomised yaw applied in Start.
        mDummyLurePosition = m_CastPoint.transform.position;
        m_OriginAngle = DefaultPlayerLocalEulerAngles.y;
    }

	/// <summary>
	/// Returns an aiming yaw limit: false gives the upper bound m_OriginAngle + MaxCastingAngle,
	/// true the lower bound m_OriginAngle - MaxCastingAngle. With origin 180 and a maximum of 45
	/// the bounds are 225 and 135.
	/// </summary>
	float CasMaxAngleCorrection(bool flag) {	// ターゲティング時キャスティング範囲の修正	

		float becom = (flag == true) ? -1 : 1;

		return m_OriginAngle + Singleton<DefineTable>.Instance.PlayerParame.MaxCastingAngle * becom;
	}

	//ターゲットの方に合わせて帰る
	public void CastPointUpdate()
    {
		// Per-frame aiming input. With item flag 4 set and the cast camera showing a fish, the yaw
		// follows that camera's target; otherwise the stick changes the distance and turns the
		// player within the side-ray and yaw limits. The four rays fire before the camera check,
		// so they run even when the method returns early.
		bool rightFlag = true;
		m_RightRay.upRay(Mathf.Infinity, true);
		bool leftFlag = true;
		m_LefRay.upRay(Mathf.Infinity, true);
		bool upFlag = true;
		m_UpRay.upRay(Mathf.Infinity, true);
		bool downFlag = true;
		m_DownRay.upRay(Mathf.Infinity, true);

		// Aiming input is ignored unless the casting camera is the active camera.
		if ( Singleton<StageCameraManager>.Instance.getCameraType_Type () != StageCameraManager.CameraType.CastingCamera ) 
		{
			return;
		}

        if (Singleton<ItemManager>.Instance.FlagCheck(4) && Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag)
        {
			if (!rightFlag)
			{
				if (transform.localEulerAngles.y >= CasMaxAngleCorrection(false))
				{
					if (transform.localEulerAngles.y <= CasMaxAngleCorrection(true))
					{
						Singleton<InGameGUIManager>.Instance.m_CommonGUI.endTargetMode();
						return;
					}
				}
			}
			if (!upFlag && !rightFlag && !leftFlag)
			{
				Singleton<InGameGUIManager>.Instance.m_CommonGUI.endTargetMode();
			}
			// The target rotation's yaw minus the boat's yaw gives the player's local yaw, so the
			// facing is relative to the boat's heading.
			Quaternion q = Singleton<StageCameraManager> .Instance .getCastPointCamera() .getTargetQuaternion();
            float baseY = Singleton<PlayerManager>.Instance.m_Boat.transform.eulerAngles.y;

            Vector3 v = new Vector3(0f, q.eulerAngles.y - baseY, 0f);

            transform.localEulerAngles = v;

            // Any stick movement beyond 0.1 while the camera shows a fish turns mTargetCamera on;
            // sideways movement counts only toward a side whose yaw limit has not been passed.
            if (Singleton<VirtualPad>.Instance.getAxisY() > 0.1f)
            {
				mTargetCamera = true;
            }
            if (Singleton<VirtualPad>.Instance.getAxisY() < -0.1f)
            {
				mTargetCamera = true;
            }
            if (transform.localEulerAngles.y <= CasMaxAngleCorrection(false) && Singleton<VirtualPad>.Instance.getAxisX() > 0.1f)
            {
				mTargetCamera = true;
            }
            if (transform.localEulerAngles.y >= CasMaxAngleCorrection(true) && Singleton<VirtualPad>.Instance.getAxisX() < -0.1f)
            {
				mTargetCamera = true;
            }
			if (mTargetCamera)
			{
				// Stores which fish the cast camera shows and sends its distance from the
				// cast-point camera to the GUI as the range maximum.
				mTargetFishIndex = Singleton<StageCameraManager> .Instance .getCastPointCamera() .FishArrayIndex;
				m_Target3D = Singleton<FishManager>.Instance.getFishGameObject( mTargetFishIndex ).gameObject;
                m_TargetFishIndex = mTargetFishIndex;
				float targetDistance = Vector3.Distance(Singleton<StageCameraManager>.Instance.getCastPointCamera().getCastPointCamera().transform.position, m_Target3D.transform.position);

				Singleton<InGameGUIManager>.Instance.m_CommonGUI .TargetDistMax = targetDistance;
			    Singleton<InGameGUIManager>.Instance.m_CommonGUI.subendTargetMode();
			}
        }
        else
        {
			// Distance grows at 3 m per second while the stick is up and shrinks at 3 m per second
			// while it is down. Each limit is checked before the step, so the value can end up to
			// one frame's step above MaxCastLength or below CastDistanceMin.
			if ( upFlag && ( Singleton<VirtualPad>.Instance.getAxisY() > 0.1f ) )
			{
				// これ以上投げるのダメの距離
				float temporary1	= Singleton<PlayerManager>.Instance.CastingInfo.castPointDist;
				
				if( temporary1 <= Singleton<TackleManager>.Instance.MaxCastLength )
				{
					Singleton<PlayerManager>.Instance.CastingInfo.castPointDist += ( 3f * Time.deltaTime );
				}
			}
			else if ( downFlag && ( Singleton<VirtualPad>.Instance.getAxisY() < -0.1f ) && ( Singleton<PlayerManager>.Instance.CastingInfo.castPointDist >= CastDistanceMin ) )
			{
				Singleton<PlayerManager>.Instance.CastingInfo.castPointDist -= ( 3f * Time.deltaTime );
			}
            // Two obstacle rays run parallel to the player's forward direction from the right and
            // left anchors at height mRayHightPoint and reach castPointDist - 1.5; a hit on one
            // side blocks turning toward that side this frame.
            RaycastHit hit;
            Vector3 newRayDir = new Vector3(transform.forward.x, transform.forward.y, transform.forward.z);
            Vector3 rayRightPoint = new Vector3(mRayRightPoint.transform.position.x, mRayHightPoint, mRayRightPoint.transform.position.z);
            Ray castRayR = new Ray(rayRightPoint, newRayDir);
            bool isHitRayR = Physics.Raycast(castRayR, out hit, (Singleton<PlayerManager>.Instance.CastingInfo.castPointDist - 1.5f), mGroundMask);
            if (isHitRayR)
            {
                //　　障害物が見つかった時の処理
                mRightRotationFlag = false;
                Debug.DrawRay(castRayR.origin, castRayR.direction * (Singleton<PlayerManager>.Instance.CastingInfo.castPointDist - 1.5f), Color.red);
            }
            else
            {
                mRightRotationFlag = true;
                Debug.DrawRay(castRayR.origin, castRayR.direction * (Singleton<PlayerManager>.Instance.CastingInfo.castPointDist - 1.5f), Color.blue);
            }


            RaycastHit hit2;
            Vector3 newRayDir2 = new Vector3(transform.forward.x, transform.forward.y, transform.forward.z);
            Vector3 rayLeftPoint = new Vector3(mRayLeftPoint.transform.position.x, mRayHightPoint, mRayLeftPoint.transform.position.z);
            Ray castRayL = new Ray(rayLeftPoint, newRayDir2);
            bool isHitRayL = Physics.Raycast(castRayL, out hit2, Singleton<PlayerManager>.Instance.CastingInfo.castPointDist - 1.5f, mGroundMask);
            if (isHitRayL)
            {
                //　　障害物が見つかった時の処理
                mLeftRotationFlag = false;
                Debug.DrawRay(castRayL.origin, castRayL.direction * (Singleton<PlayerManager>.Instance.CastingInfo.castPointDist - 1.5f), Color.red);
            }
            else
            {
                mLeftRotationFlag = true;
                Debug.DrawRay(castRayL.origin, castRayL.direction * (Singleton<PlayerManager>.Instance.CastingInfo.castPointDist - 1.5f), Color.blue);
            }

            // Outside the tutorial, or once the tutorial enables casting, the virtual pad turns
            // the player; otherwise the tutorial's analog key turns it and the side rays are not
            // consulted.
            if (Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tutorial
                || Singleton<InGameGUIManager>.Instance.TutorialCastingFlag)
            {
 
				if (rightFlag && transform.localEulerAngles.y <= CasMaxAngleCorrection(false)
				    && Singleton<VirtualPad>.Instance.getAxisX () > 0.1f) {
					// Turning adds CastingRotationPlayer (10 degrees) times MaxCastingMoveSpeed
					// per second; the limit is tested before adding, so the yaw can pass its bound
					// by one frame's step.
					if (mRightRotationFlag == true)
						transform.localEulerAngles += CastingRotationPlayer
						* Singleton<DefineTable>.Instance.PlayerParame.MaxCastingMoveSpeed * Time.deltaTime;
				} else if (leftFlag && transform.localEulerAngles.y >= CasMaxAngleCorrection(true)
				    && Singleton<VirtualPad>.Instance.getAxisX() < -0.1f && mLeftRotationFlag == true) {
					transform.localEulerAngles -= CastingRotationPlayer
					* Singleton<DefineTable>.Instance.PlayerParame.MaxCastingMoveSpeed * Time.deltaTime;
				}
            }
            else
            {
				if (rightFlag && transform.localEulerAngles.y <= CasMaxAngleCorrection(false)
					&& Singleton<InGameGUIManager>.Instance.TutorialAnalogKeyPositionX > 0.1f) {
					transform.localEulerAngles += CastingRotationPlayer
						* Singleton<DefineTable>.Instance.PlayerParame.MaxCastingMoveSpeed * Time.deltaTime;
				} else if (leftFlag && transform.localEulerAngles.y >= CasMaxAngleCorrection(true)
					&& Singleton<InGameGUIManager>.Instance.TutorialAnalogKeyPositionX < -0.1f) {
					transform.localEulerAngles -= CastingRotationPlayer
					* Singleton<DefineTable>.Instance.PlayerParame.MaxCastingMoveSpeed * Time.deltaTime;
				}
            }

            // Saved every aiming frame so ReceiveRetrieveCancel can restore the aim distance after
            // a retrieve.
            mPreCastPointDist = Singleton<PlayerManager>.Instance.CastingInfo.castPointDist;

			// When the finger lifts after a lock-on: without item flag 4 the target is dropped;
			// with it, the stored fish becomes the target again and the item and target mode are
			// triggered again. Both GUI distance values are then set to 1.
			if ( !Singleton<VirtualPad>.Instance.isTouch() && mTargetCamera)
			{
				if (!Singleton<ItemManager>.Instance.FlagCheck(4))
				{
					mTargetCamera = false;
					m_Target3D = null;
					m_TargetFishIndex = -1;
				}
				else
				{
					m_Target3D = Singleton<FishManager>.Instance.getFishGameObject( mTargetFishIndex ).gameObject;
					m_TargetFishIndex = mTargetFishIndex;
					Singleton<InGameGUIManager>.Instance.m_CommonGUI.TargetItemButton();      //リストに戻ってしまったのでアイテムを使う
					Singleton<InGameGUIManager>.Instance.m_CommonGUI.startTargetMode();
					mTargetCamera = false;
				}
				Singleton<InGameGUIManager>.Instance.m_CommonGUI.TargetDist = 1;
				Singleton<InGameGUIManager>.Instance.m_CommonGUI.TargetDistMax = 1;   //１投目０ｍか直前に最大値が記録されているので1にしとく
			}
        }
    }

    /// <summary>
    /// Computes castPoint for this aiming frame and resets all throw state. In the lock-on case the
    /// point is the cast-point camera's origin flattened to y = 0, and castPointDist becomes the
    /// player's distance to that origin; otherwise the point lies castPointDist ahead along local z
    /// at y = 0. CastPoint calls this every frame, so the throw counters stay at their start values
    /// until the cast begins.
    /// </summary>
    private void SetCastPoint()
    {
        // 2. キャスティング カメラが 次を見ている.
        if (Singleton<ItemManager>.Instance.FlagCheck(4) && Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag)
        {
							Singleton<PlayerManager>.Instance.CastingInfo.castPointDist = 4.5f;

			// 	キャストポイントの計算(ターゲット設置)
			Vector3 targetPos = new Vector3(0f,0f,0f);
            Vector3 newPointDist = Singleton<StageCameraManager>.Instance.getCastPointCamera().transform.TransformPoint(targetPos);
			float fishDistance = Vector3.Distance	( transform.position, newPointDist );

			Singleton<PlayerManager>.Instance.CastingInfo.castPointDist = fishDistance;

            Vector3 newRayDir = new Vector3(0f, 0f, Singleton<PlayerManager>.Instance.CastingInfo.castPointDist);
            Vector3 newPoint = transform.TransformPoint(newRayDir);
            Singleton<PlayerManager>.Instance.CastingInfo.castPoint = new Vector3(newPointDist.x, 0.0f, newPointDist.z);
			
        }
        else
        {
	        // 4. リトリーブでのキャスト地点を適用.
			//     前回のリトリーブでのキャスト移動を適用.
			Vector3 newRayDir = new Vector3( 0, 0, Singleton<PlayerManager>.Instance.CastingInfo.castPointDist );
			Vector3 newPoint = transform.TransformPoint( newRayDir );
			
			Singleton<PlayerManager>.Instance.CastingInfo.castPoint = new Vector3( newPoint.x, 0.0f, newPoint.z );

		}

        // 1.アニメーション初期化
        mCastFirstAnim = true;
        mIsEndCast = false;
        mCastAnimDir = -1.0f;
        mCastAnimCount = 0.0f;
        mCastDownWaitCT = 0.0f;
        mCastLastAccel = 0.0f;
        mIsCastDownWaitFlag = false;
        mCastFlySpeed = 0.0f;
        mCastFlyNextSpeed = 0.0f;
        mCastUpCount = 0.0f;
        mIsCastingEnd = false;
		mIsCheckEndCast = false;
        mCastFlyOldHeight = 0f;
        mCastDelayCount = 0f;
    }

	/// <summary>
	/// Scatters the landing point before the throw. CastingRange holds band edges and
	/// CastingRandomRange the scatter per band: band i covers CastingRange[i]..CastingRange[i+1]
	/// and draws from ±CastingRandomRange[i]. Example: 15 m falls in 10..20, so the landing
	/// distance shifts by up to ±1.0 m; exactly 10 matches the first band first and gets ±0.5.
	/// castPointDist itself is left unchanged; only castPoint moves.
	/// </summary>
	private void StartCastPointSetting()			// キャスト時のランダム.
	{
		int min = 0;
		int max = 1;

		float temp = Singleton<PlayerManager>.Instance.CastingInfo.castPointDist;

		for( int i=0; i<this.CastingRandomRange.Length; i++ )
		{
			if( ( this.CastingRange[ min ] <= temp ) && ( temp <= this.CastingRange[ max ] ) )
			{
				float randomRange = this.CastingRandomRange[ i ];
				float randomNum = Random.Range( -( randomRange ), randomRange );

				// When the marker's ray has hit something only a shortening is kept, so the
				// landing point is never pushed farther out; a positive draw leaves the distance
				// as it was.
				if( m_CastPoint.IsHitRay == true )
				{
					// あたり判定があるので、キャストポイントは減方向にしか修正しない.
					if( randomNum < 0.0f )
					{
						temp += randomNum;
					}
				}
				else
				{
					temp += randomNum;
				}

				break;
			}

			min++;
			max++;
		}

		// 投げる距離のランダム範囲反映.
        Vector3 newRayDir = new Vector3( 0.0f, 0.0f, temp );
        // The new point again lies along local z at y = 0, so the scatter changes only the
        // distance, never the direction.
        Vector3 newPoint = transform.TransformPoint( newRayDir );

        Singleton<PlayerManager>.Instance.CastingInfo.castPoint = new Vector3( newPoint.x, 0.0f, newPoint.z );


		// キャスト着地点有効.
		//-----------------------------------

		// 1.アニメーション初期化
		mCastFirstAnim = true;
		mIsEndCast = false;
		mCastAnimDir = -1.0f;
		mCastAnimCount = 0.0f;
		mCastDownWaitCT = 0.0f;
		mCastLastAccel = 0.0f;
		mIsCastDownWaitFlag = false;
		mCastFlySpeed = 0.0f;
		mCastFlyNextSpeed = 0.0f;
		mCastUpCount = 0.0f;
		mIsCastingEnd = false;
		mIsCheckEndCast = false;
		mCastFlyOldHeight = 0f;
		mCastDelayCount = 0f;
	}


	/// <summary>
	/// Per-frame aiming: reads input, recomputes castPoint, moves the visible marker there and
	/// hangs the lure below the rod tip. CastPointUpdate must run before SetCastPoint so this
	/// frame's input is in the point.
	/// </summary>
	private void CastPoint()
    {
		// ルアー上向き.
        m_Lure.transform.localEulerAngles = CastingLureLocalEulerAngles;
        Singleton<PlayerManager>.Instance.LineInfo.mode = Line.Mode.Wait;

        // キャスト情報の作成.
        CastPointUpdate();

		SetCastPoint();			// キャスト地点決める

		// 実際の着水地点を表示する
        if ( m_CastPoint )
        {
			m_CastPoint.transform.position = Singleton<PlayerManager>.Instance.CastingInfo.castPoint;
        }

        // line[0] is the rod-tip end of the line; the lure and the second line point are placed
        // WaitLineLen (1.5) below it.
        Singleton<PlayerManager>.Instance.CastingInfo.linePos[0] = Singleton<PlayerManager>.Instance.LineInfo.line[0].pos;

        Singleton<PlayerManager>.Instance.CastingInfo.lurePos.x = Singleton<PlayerManager>.Instance.CastingInfo.linePos[0].x;
        Singleton<PlayerManager>.Instance.CastingInfo.lurePos.y = Singleton<PlayerManager>.Instance.CastingInfo.linePos[0].y - WaitLineLen;
        Singleton<PlayerManager>.Instance.CastingInfo.lurePos.z = Singleton<PlayerManager>.Instance.CastingInfo.linePos[0].z;
		
        Singleton<PlayerManager>.Instance.CastingInfo.linePos[1] = Singleton<PlayerManager>.Instance.CastingInfo.lurePos;

        //キャスト時のカーソルの場合はこっちを入れる
        CheckRotation();
    }

	/// <summary>
	/// Angle in degrees of the vector from p1 to p2, measured from +x toward +y, within -180..180.
	/// Example: (0,0) to (0,1) gives 90 and (0,0) to (-1,0) gives 180.
	/// </summary>
	public float GetAim( Vector2 p1, Vector2 p2)
	{
		float dx = p2.x - p1.x;
		float dy = p2.y - p1.y;
		
		float rad = Mathf.Atan2( dy, dx );
		float deg = rad * (180.0f/Mathf.PI );

		return deg;
	}


    /// <summary>
    /// Resets the aim as StartCastPoint does, without forcing the wait animation, and then
    /// overrides the phase to Wait, so aiming does not resume until StartCastPoint is called again.
    /// </summary>
    public void CancelCast()
    {
        StartCastPoint(false);
        mPhase = Phase.Wait;
    }

    /// <summary>
    /// Starts a cast from the current aim: scatters the landing point, clears the target, fixes
    /// castPointDistMax and the initial line length, hangs the lure and enters CastHold.
    /// </summary>
    public void StartCastLoop()
    {
		StartCastPointSetting();

        m_Target3D = null;
        m_TargetFishIndex = -1;
		Singleton<InGameGUIManager>.Instance.m_CommonGUI.endTargetTimeUp();

        Singleton<PlayerManager>.Instance.CastingInfo.linePos[0] = Singleton<PlayerManager>.Instance.LineInfo.line[0].pos;

        Singleton<PlayerManager>.Instance.CastingInfo.castPointDistMax = Singleton<PlayerManager>.Instance.CastingInfo.castPointDist;

        // キャスト力を求める
        float tempCastPower = Singleton<PlayerManager>.Instance.CastingInfo.castPointDistMax / 30.0f;
        // castPointDistMax was just set equal to castPointDist, so this reduces to 50 *
        // castPointDist / 30: a 15 m cast gives a 25 m line and 30 m gives 50. castPointDistMax
        // must be nonzero here.
        Singleton<PlayerManager>.Instance.LineInfo.len = 50.0f * (Singleton<PlayerManager>.Instance.CastingInfo.castPointDist / Singleton<PlayerManager>.Instance.CastingInfo.castPointDistMax) * tempCastPower;
        
        Vector3 castDir = new Vector3(Singleton<PlayerManager>.Instance.CastingInfo.castPoint.x - transform.position.x, 0.0f, Singleton<PlayerManager>.Instance.CastingInfo.castPoint.z - transform.position.z);
        castDir.Normalize();
        castDir *= -Singleton<PlayerManager>.Instance.CastingInfo.castPointDist;
		
        Singleton<PlayerManager>.Instance.CastingInfo.lurePos.x = Singleton<PlayerManager>.Instance.CastingInfo.linePos[0].x;
        Singleton<PlayerManager>.Instance.CastingInfo.lurePos.y = Singleton<PlayerManager>.Instance.CastingInfo.linePos[0].y - WaitLineLen;
        Singleton<PlayerManager>.Instance.CastingInfo.lurePos.z = Singleton<PlayerManager>.Instance.CastingInfo.linePos[0].z;
        mCurrentPlayerModel.Lure.AveSpeedClear();
        
        mPhase = Phase.CastHold;
    }
    
    /// <summary>
    /// Throw simulation, run every frame of CastThrow. Before release (mCastFirstAnim) the lure
    /// hangs at the rod tip while a wind-up wait runs; release then queues the fly speed and
    /// restarts castCnt3. After release the lure moves straight toward castPoint at castPointDist
    /// per second, descending as it nears, and once castCnt3 reaches CastTimerDown and the lure has
    /// reached or passed the point, it lands and the retrieve begins.
    /// </summary>
    private void CastLoop()
    {
        Singleton<PlayerManager>.Instance.CastingInfo.linePos[0] = Singleton<PlayerManager>.Instance.LineInfo.line[0].pos;
        
        // ディレイ加算.
        if (!mCastFirstAnim)
        {
			// Counts 30 per second only after release; the lure starts moving once this reaches
			// CastUpCount (10), about a third of a second.
			mCastDelayCount += 30.0f * Time.deltaTime;
        }

        // ディレイに達していたら投げてる判定.
        if (mCastDelayCount >= CastUpCount)
        {
            mCastFlySpeed = mCastFlyNextSpeed;
        }

		// 遠投用.
		if ( !mCastFirstAnim )
		{
			// ターゲット処理.
			if ( Singleton<ItemManager>.Instance.FlagCheck( 4 ) && ( mTargetFishNum != -1 ) )
			{
				// With item flag 4 and a steered fish, the landing point is re-aimed every frame
				// along the horizontal direction to that fish, keeping the same cast distance.
				if( Singleton<FishManager>.Instance.getFishGameObject( mTargetFishNum ) != null )
				{
					Vector3 hitPos = Singleton<FishManager>.Instance.getFishGameObject( mTargetFishNum ).gameObject.transform.position;
					Vector3 arrowDir = hitPos - transform.position;
					arrowDir.y = 0.0f;
					arrowDir.Normalize();
					Singleton<PlayerManager>.Instance.CastingInfo.castPoint = arrowDir * Singleton<PlayerManager>.Instance.CastingInfo.castPointDist 
						+ transform.position;
				}
			}
			
			// Horizontal vector from the player to castPoint.
			Vector3 shootDir = new Vector3( Singleton<PlayerManager>.Instance.CastingInfo.castPoint.x - transform.position.x, 0.0f, Singleton<PlayerManager>.Instance.CastingInfo.castPoint.z - transform.position.z );		// リリースの方向を求める

			// Flipped to point back at the player; the negative mCastFlySpeed flips it again
			// toward castPoint with length castPointDist / 30. Before the fly speed is copied in
			// it is 0 and the lure stays put.
			shootDir *= -1.0f;
			shootDir.Normalize();
			shootDir *= mCastFlySpeed;
			
			Vector3 ruaeDist	= new Vector3( Singleton<PlayerManager>.Instance.CastingInfo.lurePos.x - transform.position.x, 0.0f, Singleton<PlayerManager>.Instance.CastingInfo.lurePos.z - transform.position.z );
			// Horizontal distance from the player to the lure so far.
			float  ruaeDistLegs = ruaeDist.magnitude;		// ルアーまでの距離を求める
			
			//着水位置決め
			float  distPar = ( Singleton<PlayerManager>.Instance.CastingInfo.castPointDist * 1.0f - ruaeDistLegs ) / ( Singleton<PlayerManager>.Instance.CastingInfo.castPointDist * 1.2f );		//着水位置決め

			// ライン座標

			Singleton<PlayerManager>.Instance.CastingInfo.lurePos.x += ( shootDir.x * 30.0f * Time.deltaTime );
			// Height falls linearly with horizontal progress: the factor is (dist - covered) /
			// (1.2 * dist), so the lure starts near 0.83 of (tip height + 1) and reaches 0 at the
			// cast point. Example: 20 m cast, tip at y 2, lure 10 m out gives 3 * 10 / 24 = 1.25.
			Singleton<PlayerManager>.Instance.CastingInfo.lurePos.y  = ( Singleton<PlayerManager>.Instance.CastingInfo.linePos[ 0 ].y + 1.0f ) * distPar;
			Singleton<PlayerManager>.Instance.CastingInfo.lurePos.z += ( shootDir.z * 30.0f * Time.deltaTime );


			Singleton<PlayerManager>.Instance.CastingInfo.castDir.x = shootDir.x;
			Singleton<PlayerManager>.Instance.CastingInfo.castDir.z = shootDir.z;
		}
		else
		{
			Singleton<PlayerManager>.Instance.CastingInfo.lurePos.x = Singleton<PlayerManager>.Instance.CastingInfo.linePos[0].x;
			Singleton<PlayerManager>.Instance.CastingInfo.lurePos.y = Singleton<PlayerManager>.Instance.CastingInfo.linePos[0].y - WaitLineLen;
			Singleton<PlayerManager>.Instance.CastingInfo.lurePos.z = Singleton<PlayerManager>.Instance.CastingInfo.linePos[0].z;
		}

        // The far end of the drawn line follows the lure every frame.
        Singleton<PlayerManager>.Instance.LineInfo.line[1].pos = Singleton<PlayerManager>.Instance.CastingInfo.lurePos;
        

		// スピードの計算
		float castMoveDir = 0.0f;					// キャスト動作方向.
        
		float temp0 = Singleton<PlayerManager>.Instance.CastingInfo.castPointDist - 5.0f;
		float temp1 = Singleton<PlayerManager>.Instance.CastingInfo.castPointDistMax - 5.0f;
		// 速度の補正
		float tempCastPower = (temp0) / (temp1) * CastingPowerMax;			// たぶんこんなもんで

		bool castKeyDown = tempCastPower >= CastingPowerMax ? true : false;
		if (mIsEndCast)
		{
			castMoveDir = -1.0f;
		}
		else
		{
			castMoveDir = 1.0f;
		}
		
		// castAccel is (castMoveDir - mCastLastAccel) * 10: before release it is (1 - 0) * 10 =
		// 10, which passes the release test's threshold of 1; after release it is (1 - 1) * 10 =
		// 0.
		float castAccel = ( castMoveDir - mCastLastAccel ) * CastUpCount;

		// 竿をふる
        Singleton<PlayerManager>.Instance.CastingInfo.castCnt3 += AnimSpd * 30 * Time.deltaTime;
        Vector3 tempCastDir = new Vector3(Singleton<PlayerManager>.Instance.CastingInfo.castPoint.x - transform.position.x, Singleton<PlayerManager>.Instance.CastingInfo.lureSplashDownHeight, Singleton<PlayerManager>.Instance.CastingInfo.castPoint.z - transform.position.z);
        tempCastDir.Normalize();
        float tempCastDirLegh = Singleton<PlayerManager>.Instance.CastingInfo.castPointDist * 1.5f * -mCastAnimDir;
        Vector3 castAccelDir = new Vector3(tempCastDir.x * tempCastDirLegh, tempCastDir.y, tempCastDir.z * tempCastDirLegh);

        // Counts 30 per second over the whole cast; past CastAnimMax (about 7 s) the landing test
        // is forced and the back-of-swing branch is blocked.
        mCastAnimCount += 30f * Time.deltaTime;
        
        if (mCastFirstAnim)
        {
            //Critical内容
            bool isCritial = true;

            // ちょっと待ってから
            mCastDownWaitCT += CastLineFrame * Time.deltaTime;
            // The wind-up lasts until mCastDownWaitCT reaches CastWait (about 0.5 s at 30 per
            // second), and one more frame is spent setting mIsCastDownWaitFlag before release is
            // allowed.
            if (mCastDownWaitCT < CastWait)
            {
                mCastLastAccel = 0f;
                isCritial = false;
            }
            else
            {
                // これいらないかもだけど一応
                mCastDownWaitCT = CastWait;
                // 2F分待つ
                if (mIsCastDownWaitFlag == false)
                {
                    isCritial = false;
                    mIsCastDownWaitFlag = true;
                }
            }

            // スイングが終わったら反対に移動に移行
            if (castAccel >= 1f && isCritial == true && mCastAnimCount <= CastAnimMax)
            {
			    // Release: the distance is pinned to castPointDistMax, the fly speed is queued as
			    // -castPointDist / CastLineFrame, castCnt3 restarts at CastStartFrame and the
			    // delay counter restarts, so the lure waits CastUpCount before flying.
			    mCastFirstAnim = false;
                mCastAnimDir = -1.0f;
                mCastLastAccel = castMoveDir;
				mCastDelayCount = 0.0f;
			
				Singleton<PlayerManager>.Instance.CastingInfo.castPointDist = Singleton<PlayerManager>.Instance.CastingInfo.castPointDistMax;
                if (Singleton<PlayerManager>.Instance.CastingInfo.castPointDist >= Singleton<PlayerManager>.Instance.CastingInfo.castPointDistMax)
                {
                    Singleton<PlayerManager>.Instance.CastingInfo.castPointDist = Singleton<PlayerManager>.Instance.CastingInfo.castPointDistMax;
                }
				// 投げる方向の設定.
				mCastFlyNextSpeed = -Singleton<PlayerManager>.Instance.CastingInfo.castPointDist / CastLineFrame;

				// 投げるフレームを設定.
				Singleton<PlayerManager>.Instance.CastingInfo.castCnt3 = CastStartFrame;

				Singleton<SoundManager>.Instance.PlaySE("seCasting");
            }
        }
        // スイングが一番後ろまで来たら反対（→）へ
        else if ((mCastAnimDir > 0.0f) && 
            (Singleton<PlayerManager>.Instance.CastingInfo.castCnt3 >= CastTimerUp) && mCastAnimCount <= CastAnimMax)
        {
            // 限界を超えたら
			Singleton<PlayerManager>.Instance.CastingInfo.castCnt3 = CastTimerUp;
            mIsEndCast = false;

            bool isPositiveCast = false;
            if (castAccel >= 1f)
            {
                isPositiveCast = true;
            }

            Vector3 castAccelDir_L = new Vector3(Singleton<PlayerManager>.Instance.CastingInfo.lurePos.x - transform.position.x, Singleton<PlayerManager>.Instance.CastingInfo.lurePos.y - transform.position.y, Singleton<PlayerManager>.Instance.CastingInfo.lurePos.z - transform.position.z);
            Vector3 castAccelDir_R = new Vector3(Singleton<PlayerManager>.Instance.CastingInfo.castPoint.x - transform.position.x, Singleton<PlayerManager>.Instance.CastingInfo.castPoint.y - transform.position.y, Singleton<PlayerManager>.Instance.CastingInfo.castPoint.z - transform.position.z);
            castAccelDir_R.Normalize();
            float castAccelDir_D = Vector3.Dot(castAccelDir_L, castAccelDir_R);
            // ルアーが地面から持ち上がったら戻して良し
            mCastUpCount += 30f * Time.deltaTime;
            if (castAccelDir_D < 0 && mCastUpCount > CastUpCount)
            {
                 // テンション維持するため.
                if (!isPositiveCast)
                {
                    mIsCastingEnd = true;
                }
                    
                mCastAnimDir = -1.0f;
                mCastLastAccel = castMoveDir;
                mCastDelayCount = 0.0f;
                mCastFlyNextSpeed = -Singleton<PlayerManager>.Instance.CastingInfo.castPointDist / CastLineFrame;
                Singleton<PlayerManager>.Instance.CastingInfo.castCnt3 = CastStartFrame;

                float backDist = CastDefaultDistanceMax;
                float tempCastReelPower = Singleton<PlayerManager>.Instance.CastingInfo.castPointDistMax / backDist;
                Singleton<PlayerManager>.Instance.CastingInfo.castPointDist += (Singleton<PlayerManager>.Instance.CastingInfo.castPointDistMax / 2.0f);

                if (Singleton<PlayerManager>.Instance.CastingInfo.castPointDist >= Singleton<PlayerManager>.Instance.CastingInfo.castPointDistMax)
                {
                    Singleton<PlayerManager>.Instance.CastingInfo.castPointDist = Singleton<PlayerManager>.Instance.CastingInfo.castPointDistMax;
                }
                Singleton<PlayerManager>.Instance.LineInfo.len = 50.0f * (Singleton<PlayerManager>.Instance.CastingInfo.castPointDist / Singleton<PlayerManager>.Instance.CastingInfo.castPointDistMax) * tempCastReelPower;
                mCastFlyNextSpeed = -Singleton<PlayerManager>.Instance.CastingInfo.castPointDist / CastLineFrame;

                mCastUpCount = 0f;
            }
        }
        // スイングが一番前まで来たら反対（←）へ
        else if ((mCastAnimDir < 0.0f && Singleton<PlayerManager>.Instance.CastingInfo.castCnt3 >= CastTimerDown) 
                 || mIsCheckEndCast || mCastAnimCount > CastAnimMax)
        {
            // Front of the swing: castCnt3 is held at CastTimerDown and mIsEndCast makes
            // castMoveDir -1 from the next frame. The landing test below repeats every frame until
            // it passes.
            Singleton<PlayerManager>.Instance.CastingInfo.castCnt3 = CastTimerDown;
            mIsEndCast = true;

            bool isPositiveCast = false;
            if (castAccel <= -1f)
            {
                isPositiveCast = true;
            }

			// ルアーが目的地に着いたら戻して良し
            Vector3 ruaeDistXZ = new Vector3(Singleton<PlayerManager>.Instance.CastingInfo.lurePos.x - Singleton<PlayerManager>.Instance.CastingInfo.castPoint.x, 0.0f, Singleton<PlayerManager>.Instance.CastingInfo.lurePos.z - Singleton<PlayerManager>.Instance.CastingInfo.castPoint.z);
            Vector3 ruaeDistLegsDirXZ = new Vector3(Singleton<PlayerManager>.Instance.CastingInfo.castPoint.x - transform.position.x, 0.0f, Singleton<PlayerManager>.Instance.CastingInfo.castPoint.z - transform.position.z);
            ruaeDistLegsDirXZ.Normalize();
            // The dot product of (lure - castPoint) with the player-to-castPoint direction is
            // non-negative once the lure has reached or passed the landing point along the throw
            // line. Example: castPoint 20 m ahead, lure at 19 m gives -1 and it keeps flying; at
            // 20.3 m it lands.
            if (Vector3.Dot(ruaeDistXZ, ruaeDistLegsDirXZ) >= 0)
            {
                // Landing: the lure is snapped onto castPoint at the height the lure action
                // reports, and that spot is recorded as castPointNew.
                m_Lure.transform.localEulerAngles = RitriaveLureLocalEulerAngles;

                Singleton<PlayerManager>.Instance.CastingInfo.lurePos.x = Singleton<PlayerManager>.Instance.CastingInfo.castPoint.x;
                Singleton<PlayerManager>.Instance.CastingInfo.lurePos.y = Singleton<PlayerManager>.Instance.getLureAction.CastingAfterYPosition();
                Singleton<PlayerManager>.Instance.CastingInfo.lurePos.z = Singleton<PlayerManager>.Instance.CastingInfo.castPoint.z;
                
                Singleton<PlayerManager>.Instance.CastingInfo.castPointNew.x = Singleton<PlayerManager>.Instance.CastingInfo.lurePos.x;
                Singleton<PlayerManager>.Instance.CastingInfo.castPointNew.y = Singleton<PlayerManager>.Instance.CastingInfo.lurePos.y;
                Singleton<PlayerManager>.Instance.CastingInfo.castPointNew.z = Singleton<PlayerManager>.Instance.CastingInfo.lurePos.z;


                Singleton<PlayerManager>.Instance.CastingInfo.castDir.y = Singleton<PlayerManager>.Instance.CastingInfo.linePos[0].y + 1.5f;

				// Each cast costs one stamina point, floored at 0.
				NowStamina--;

				if (NowStamina < 0f)
				{
					NowStamina = 0f;
				}
                // Started by name, as are the Invoke calls, so renaming ChangeFightCamera or
                // DelayCameraPadDesplay breaks them without a compile error.
                StartCoroutine("ChangeFightCamera");

                // ルアーアクション開始
                _FishingRod[(int)FishingRod.Lure].GetComponent<LureAction>().startLureAction();

                Singleton<InGameGUIManager>.Instance.setActiveLineLengthGUI(true);
                Singleton<InGameGUIManager>.Instance.setActiveCastLengthGUI(false);
                Invoke("DelayCameraPadDesplay", 0.2f);
                // Switches the phase to WaitRitriave, so this landing block runs only once per
                // cast.
                StartWaitRitriave();
                mIsSplashdown = true;
            }
        }
        else
        {
            mCastFlyOldHeight = Singleton<PlayerManager>.Instance.CastingInfo.lurePos.y;
        }
    }
	
    /// <summary>
    /// Runs 0.2 s after landing: switches to the retrieve GUI at once if the stage timer is
    /// running, otherwise only flags it for drawing; the camera controller button is not shown in
    /// the tutorial.
    /// </summary>
    private void DelayCameraPadDesplay()
    {
        if (Singleton<StageFlow>.Instance.IsTimeTimer)
        {
            Singleton<InGameGUIManager>.Instance.ChangeRetrieveGUI();
        }
        else
        {
            Singleton<InGameGUIManager>.Instance.RetrieveGUIDrawFlag = true;
        }

        if (Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tutorial)
        {
            Singleton<InGameGUIManager>.Instance.changeButton(CommonGUI.ButtonType.CameraController);
        }        
    }
    

    /// <summary>
    /// After 0.1 s picks the surface fight camera when the lure action's TopActive is set,
    /// otherwise the underwater one.
    /// </summary>
    private IEnumerator ChangeFightCamera()
    {
        yield return new WaitForSeconds(0.1f);

        if (Singleton<PlayerManager>.Instance.getLureAction.TopActive)
        {
            Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.FightCamera);
        }
        else
        {
            Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.UnderwaterFightCamera);
        }
    }

    /// <summary>
    /// Keeps the lure hanging WaitLineLen below the rod tip while the hold animation plays, and
    /// moves the line's far end with it.
    /// </summary>
    private void CastHold()
    {
        Singleton<PlayerManager>.Instance.CastingInfo.linePos[0] = Singleton<PlayerManager>.Instance.LineInfo.line[0].pos;

        Singleton<PlayerManager>.Instance.CastingInfo.lurePos.x = Singleton<PlayerManager>.Instance.CastingInfo.linePos[0].x;
        Singleton<PlayerManager>.Instance.CastingInfo.lurePos.y = Singleton<PlayerManager>.Instance.CastingInfo.linePos[0].y - WaitLineLen;
        Singleton<PlayerManager>.Instance.CastingInfo.lurePos.z = Singleton<PlayerManager>.Instance.CastingInfo.linePos[0].z;
        
        Singleton<PlayerManager>.Instance.LineInfo.line[1].pos = Singleton<PlayerManager>.Instance.CastingInfo.lurePos;
    }

    /// <summary>
    /// Skips the rest of the hold; CastLoop then starts from the state StartCastLoop prepared.
    /// </summary>
    public void StartCastThrow()
    {
        mPhase = Phase.CastThrow;
    }

    private void CastThrow()
    {
        mCurrentPlayerModel.StateCastThrow();
    }

    /// <summary>
    /// Line length becomes the cast distance plus AddLineLength, so a 15 m cast starts retrieving
    /// with 25 m of line.
    /// </summary>
    public void StartWaitRitriave()
    {
        mCurrentPlayerModel.StateWaitRitriave();
        mRitriaveDir = Direction.Front;
        mCurrentPlayerModel.RitriaveDirection(Direction.Front);

        Singleton<PlayerManager>.Instance.LineInfo.len = Singleton<PlayerManager>.Instance.CastingInfo.castPointDist + AddLineLength;

        Singleton<SoundManager>.Instance.PlaySE("seLure");

        mPhase = Phase.WaitRitriave;
    }


    private void WaitRitriave()
    {
        RetrieveCommon();
    }

    public void StartRitriave()
    {
        mCurrentPlayerModel.StateRitriave();
        mRitriaveDir = Direction.Front;
        mPhase = Phase.Ritriave;
		mCurrentPlayerModel.AnimationReel		= false;
    }
    private void Ritriave()
    {
        RetrieveCommon();
    }

    /// <summary>
    /// Shared retrieve step: ReelAction sets this frame's retrieveSpeed from the reel flags, the
    /// line shortens by it, the rod-to-lure distance and tension are recomputed, the reel sound
    /// follows the ReelIn flag, the lure is pulled toward the player when no fish is hooked, the
    /// pad picks the direction, and the end-of-retrieve check runs while the stage timer is
    /// running.
    /// </summary>
    private void RetrieveCommon()
    {
		CastingInfo castingInfo = Singleton<PlayerManager>.Instance.CastingInfo;
		LineInfo lineInfo = Singleton<PlayerManager>.Instance.LineInfo;
		// Cleared first so that ReelAction sets it back to true only when a reel flag is on this
		// frame.
		mCurrentPlayerModel.AnimationReel	= false;

		//リールアクションの設定
		ReelAction();

		float lineRetrieveSpeedCorrection = 1.0f;

		// A negative retrieveSpeed means reeling out; the divisor then comes from the sub-fight
		// correction instead.
		if( castingInfo.retrieveSpeed >= 0.0f )
		{
			lineRetrieveSpeedCorrection = Singleton<DefineTable>.Instance.GameParame.GetFightLineLengthCorrection();
		}
		else
		{
			lineRetrieveSpeedCorrection = Singleton<DefineTable>.Instance.GameParame.GetSubFightLineLengthCorrection();
		}

		// lureLength here is last frame's value, since it is recomputed further down. While the
		// line is longer than the rod-to-lure distance it shortens _LineTensionRate times faster:
		// speed 0.7, correction 1 and rate 2.5 take up 1.75 m of slack per second.
		if( lineInfo.len > castingInfo.lureLength )
		{
			//ルアーが近くなった時に早く巻く処理である程度とめる
			lineInfo.len -= ( castingInfo.retrieveSpeed * _LineTensionRate / lineRetrieveSpeedCorrection * Time.deltaTime );
		}
		else
		{
			// リトリーブスピード.
			lineInfo.len -= ( castingInfo.retrieveSpeed / lineRetrieveSpeedCorrection * Time.deltaTime );
		}

		// ライン長関連の数値を調整
		if ( lineInfo.len < LineLengthMin )
		{
			// Line length is kept within LineLengthMin (1) and LineLengthMax (50).
			lineInfo.len = LineLengthMin;
		}
		else if ( lineInfo.len > LineLengthMax )
		{
			lineInfo.len = LineLengthMax;
		}
		
		// 糸の長さを求める
		Vector3 startLurePos;
		// line[0] is the rod tip and line[1] the lure end; lureLengthXZ is their horizontal
		// distance and lureLength the full 3D distance.
		startLurePos.x = lineInfo.line[0].pos.x - lineInfo.line[1].pos.x;
		startLurePos.y = lineInfo.line[0].pos.y - lineInfo.line[1].pos.y;
		startLurePos.z = lineInfo.line[0].pos.z - lineInfo.line[1].pos.z;
		castingInfo.lureLengthXZ = Mathf.Sqrt( startLurePos.x * startLurePos.x + startLurePos.z * startLurePos.z );
		castingInfo.lureLength = Mathf.Sqrt( castingInfo.lureLengthXZ * castingInfo.lureLengthXZ + startLurePos.y * startLurePos.y );
		
		// テンションの計算
		float t = lineInfo.len - castingInfo.lureLength; 
		// マイナスの時ルートできないので
		if ( t < 0 )
		{
			// Signed square root of the slack: 10 m of line with the lure 6 m away gives +2, while
			// 6 m of line with the lure 10 m away gives -2, so negative tension means the line is
			// shorter than the distance.
			t = Mathf.Sqrt( -t );
			t *= -1;
		}
		else
		{
			t = Mathf.Sqrt( t );
		}
		castingInfo.tension = t;

		// リール音のループ処理
		if ( mReelIn )
		{
			// The reel sound starts once when reeling in begins and stops once when it ends;
			// mReelSeLoop records which of the two states the sound is in.
			if( mReelSeLoop == false )
			{
				Singleton<SoundManager>.Instance.PlaySE("seReel");
				mReelSeLoop = true;
			}
		}
		else
		{
			if( mReelSeLoop == true )
			{
				Singleton<SoundManager>.Instance.StopSE("seReel");
				mReelSeLoop = false;
			}
		}
		
		// During a fight the lure position is left to other code; otherwise reeling pulls it
		// toward the player.
		if (!Singleton<FishManager>.Instance.IsFighting)
		{
			//リトリーブスピードを計算する
			CulRetrieveSpeed(castingInfo);
		}

		// 方向セッティング
		if ( Singleton<VirtualPad>.Instance.getAxisY() >= 0.3f )
		{
			// 上移動.
			if ( Singleton<VirtualPad>.Instance.getAxisX() >= 0.3f )
			{
				SetRitriaveDirection( Direction.RightUp );
			}
			else if ( Singleton<VirtualPad>.Instance.getAxisX() <= -0.3f )
			{
				SetRitriaveDirection( Direction.LeftUp );
			}
			else
			{
				SetRitriaveDirection( Direction.FrontUp );
			}
		}
		else
		{
			// 水平移動.
			if ( Singleton<VirtualPad>.Instance.getAxisX() >= 0.3f )
			{
				SetRitriaveDirection( Direction.Right );
			}
			else if ( Singleton<VirtualPad>.Instance.getAxisX() <= -0.3f )
			{
				SetRitriaveDirection( Direction.Left );
			}
			else
			{
				SetRitriaveDirection( Direction.Front );
			}
		}

		if( Singleton<StageFlow>.Instance.IsTimeTimer )
		{
			// May end the retrieve and start either the landing sequence or the empty-retrieve
			// reset.
			LiftingJudgment();
		}
	}

	// リトリーブによるルアー移動
	public void CulRetrieveSpeed(CastingInfo castingInfo)
    {
		// Only lures whose AmountMovementReeling entry is false are moved here. The lure moves
		// horizontally straight toward the player by retrieveSpeed * retrieveSpeedMultiply metres
		// per second, and a negative speed moves it away; with the lure directly under the player
		// the normalised direction is zero and it does not move.
		if( Bass3Define.AmountMovementReeling[(int)mCurrentEquipBassLure] == false )
		{
			Vector3 vecPos = new Vector3(0.0f, 0.0f, 0.0f);

			// 巻き速度に倍率をかける
			float totalRetrieveSpeed = castingInfo.retrieveSpeed * castingInfo.retrieveSpeedMultiply;
		
			// 水平方向で見る
			Vector3 posTemp = transform.position - castingInfo.lurePos;

			posTemp.y = 0.0f;

			posTemp = Vector3.Normalize(posTemp);

			vecPos = posTemp * totalRetrieveSpeed * Time.deltaTime;
			castingInfo.lurePos += vecPos;
		}
    }

    // 収穫魚の設定.
	private void settingLandingFishPosition(Fish fightFish)
    {
        // テクスチャの最大サイズ.
        float textureScaleMax = 0.9499999f;
        // 収穫魚の大きさ.
        float fishScale = fightFish.transform.localScale.x - 0.6f;
        // 収穫魚の大きさをテクスチャの最大サイズで割る（プレハブサイズが違う為）
        // wayJump : 魚の大きさ
        var wayJump = fishScale / textureScaleMax;
        // LandingPositionは、( -0.05f )と、テクスチャ最大値( -0.255f ).
        float positionX = Mathf.Lerp(  -0.05f, -0.255f, wayJump );
		
		positionX = fightFish.CenterPosition.localPosition.z * fightFish.transform.localScale.z;

        // Places the fish at z = -500 for the landing display, shifted on x by its centre offset
        // times its z scale, with the fixed angles (0, 270, 270).
        fightFish.gameObject.transform.position = new Vector3(positionX, 0f, -500f);
		fightFish.gameObject.transform.eulerAngles = new Vector3(0f, 270f, 270f);
    }

	/// <summary>
    /// 魚を持ち上げた時の耐え待つ処理
    /// </summary>
    private IEnumerator WaitWhileOut()
    {
		// これ入れないと合わないので
        Singleton<InGameGUIManager>.Instance.CloseGUI();
        Singleton<InGameGUIManager>.Instance.setVisibleTensionGauge(false);
        Singleton<InGameGUIManager>.Instance.setActiveLineLengthGUI(false);
		Singleton<InGameGUIManager>.Instance.hideButton();
		Singleton<InGameGUIManager>.Instance.StaminaGUI.SetActive(false);
		Singleton<InGameGUIManager>.Instance.m_CommonGUI.gameObject.SetActive(false);

		// ファイト終了の振動
		Singleton<GameManager>.Instance.VibrationActive( Singleton<DefineTable>.Instance.GameParame.Vibration_FightEnd );

		// An optional pull-in pause from the fish table runs before the white fade.
		if ( Singleton<DefineTable>.Instance.FishParame.IsPullInEffects )
		{
			// 魚を引き込む.
			yield return new WaitForSeconds			( Singleton<DefineTable>.Instance.FishParame.GetPullInWaitTime( 0.0f ) );
		}

        Singleton<Fade>.Instance.WhiteFadeOut(0.9f);
        // WaitForSeconds counts scaled time, so multiplying by timeScale makes this wait 0.9 real
        // seconds, the same 0.9 passed to the fade; at timeScale 0.5 it waits 0.45 scaled seconds.
        yield return new WaitForSeconds(0.9f * Time.timeScale);

        Singleton<LightningEffectManager>.Instance.Stop();

        // ここで時間を止める.
        Singleton<StageFlow>.Instance.IsTimeTimer = false;
        Singleton<InGameGUIManager>.Instance.setPauseButtonActive(false);

        // イベント魚のエフェクト.
        Singleton<EffectManager>.Instance.callEffect_GUI(10f, false);

		// 真っ白が入るカメラを60度に変更
		Singleton<StageCameraManager>.Instance.GetFishJumpCamera_CameraBase().BaseCamera.fieldOfView = 60.0f;

        // 釣れた魚.
		Fish fightFish = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();

        // ここから時間を進める.
        Time.timeScale = 1f;

        // 釣り上げ戦利品系処理の前に、収穫処理を実施.
        fightFish.setMoveSelectLastEnd();

        // 収穫演出用に魚の大きさを調整.
        fightFish.LandingFishScale();

        // 再生する魚を変更.
        fightFish.SetPlayLandingMotion();
        // ラベルの切替.
        m_LandingGUI.SettingText(fightFish);
        // ボスはサイズ補正を戻す
		if( fightFish.IsBoss == true )
		{
			// Dividing undoes a scaling by BossSizeCorrection, giving a boss its unscaled size for
			// the landing display.
			fightFish.transform.localScale /= Singleton<DefineTable>.Instance.FishParame.BossSizeCorrection;
		}
        // 魚を念のたえもう一度配置.
        fightFish.IsPullIn = true;
        // 保持していた魚の配置を正しい収穫魚の位置に変更.
        settingLandingFishPosition(fightFish);

		// サイズアイコンのリセット
		SizeIconParamReset();

		Singleton<Fade>.Instance.WhiteFadeIn(0.3f);
		
		// ファイト終了
		Singleton<FishManager>.Instance.IsFighting = false;
        // 収穫.
        Singleton<GameManager>.Instance.NpcPauseFlag = false;
		// The lure returns under the player at unit scale, and fish searching resumes.
		m_Lure.transform.parent = transform;
		Singleton<FishManager>.Instance.IsFishSearch = true;
		m_Lure.transform.localScale = Vector3.one;
		Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.LandingCamera);


        Singleton<InGameGUIManager>.Instance.CloseGUI();
        Singleton<InGameGUIManager>.Instance.StaminaGUI.SetActive(true);
        Singleton<InGameGUIManager>.Instance.m_CommonGUI.gameObject.SetActive(true);
		Singleton<InGameGUIManager>.Instance.ChangeLandingGUI();
		
        // Returns the player to aiming; the size icon animation starts 0.5 s later, called by
        // name.
        FishedReset();

		Invoke( "SizeIconAnimation", 0.5f );
    }

	/// <summary>
	/// Puts the size icon back to its start state: 1.5 scale, fully transparent, with every tween
	/// component removed at once so none keeps animating it.
	/// </summary>
	private void SizeIconParamReset()
	{
		m_SizeIconAnimation.transform.localScale = new Vector3( 1.5f, 1.5f, 1.0f );
		
		Color color = m_SizeIconAnimation.GetComponent<tk2dSprite>().color ;
		m_SizeIconAnimation.GetComponent<tk2dSprite>().color = new Color( color.r,color.g,color.b, 0.0f );
		
		iTween[] tween = m_SizeIconAnimation.GetComponents<iTween>();
		
		for (int i = 0; i < tween.Length; i++)
		{
			GameObject.DestroyImmediate( tween[ i ] );
		}
	}
	
	/// <summary>
	/// Called through Invoke after landing; starts the scale and alpha bounce on the icon that
	/// SizeIconParamReset prepared.
	/// </summary>
	private void SizeIconAnimation()
	{
		m_SizeIconAnimation.GetComponent<ScaleBouncingAnimation>().StartAnimation();
		m_SizeIconAnimation.GetComponent<SpriteAlphaBouncingAnimation>().StartAnimation();
	}
	
    public bool IsFished
    {
        get
        {
            return mIsFished;
        }
    }
    
    /// <summary>
    /// Decides whether the retrieve is over. It ends when no fight is on and the lure is within
    /// RetrieveCancelDist (3 m) horizontally of the player, when the debug FightEnd flag is set and
    /// the hook is still on, or when the fish's life has floored to 0 outside a jump and its damage
    /// text is below half alpha or hidden. mIsFished blocks the first and third endings from
    /// repeating until FishedReset.
    /// </summary>
    private void LiftingJudgment()
    {
		// ルアーとプレイヤーの距離
        GameObject obj = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;
        Vector2 lurePosition = new Vector2(obj.transform.position.x, obj.transform.position.z);
        Vector2 boatPosition = new Vector2(transform.position.x, transform.position.z);
        // Uses the equipped lure root's x and z against the player's, ignoring height; read by
        // others through getBoatToLureDistance.
        mLureDist = Vector2.Distance(lurePosition, boatPosition);

        Fish fish = null;
        float lifeRatio = 3f;
        bool jumpDamageUIHide = false;
        // ファイト終了を検出
        if (Singleton<FishManager>.IsAlive && Singleton<FishManager>.Instance.IsFighting)
        {
            fish = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
            lifeRatio = fish.FishCurrentLife / fish.FishMaxtLife;

            // UIが消えきってなく表示してて,かつジャンプ中だったらfalseにしておく
            if (Mathf.Floor(fish.FishCurrentLife) <= 0 && !fish.JumpMaskActive)
            {
                if (m_ReelRotation.DamageTextColor.a < 0.5f || m_ReelRotation.DamageUIActiveInHierarchy == false)
                {
                    jumpDamageUIHide = true;
                }
            }
        }

		float distDef = Bass3Define.FightEndDist_jp;
		if(LanguageManager.Instance.CheckUSAEnglish() == true )
		{
			distDef = Bass3Define.FightEndDist_en;
		}
		else
		{
			distDef = Bass3Define.FightEndDist_jp;
		}

		if ((!Singleton<FishManager>.Instance.IsFighting && mLureDist <= RetrieveCancelDist && !mIsFished)
                || (mDebugIsRitriaveEnd && !(Singleton<FishManager>.Instance.FightFishGameObject.HookOffFlag))
                || (jumpDamageUIHide && !mIsFished))    // リール巻いた時のフィッシング失敗判定
        {
            mDebugIsRitriaveEnd = false;

            mIsFished = true;

			// 止めるのだー
            GameObject gb = Singleton<FishManager>.Instance.FightFish;

            // With a hooked fish the landing coroutine runs; without one, the rectangle ad is
            // shown unless ads are disabled, and closeRectangle runs either when the ad is closed,
            // named as a string through SetSendObject, or right away.
            if (gb)
            {
				// 釣れたフラグ.
                gb.GetComponent<Fish>().IsFished = true;
				
				gb.GetComponent<Fish>().setMoveSelectEnd();

                // 船から離す
                gb.transform.parent = null;

                // テンションゲージを正常に戻す
                Singleton<FishManager>.Instance.setTensionGaugeValue(0.0f);

                StartCoroutine("WaitWhileOut");
            }
            else if (!Singleton<GameManager>.Instance.IsAdNoDisplay)
            {
                Singleton<GameManager>.Instance.OpenRectangle();
                if (TormeToRectangle.Instance.IsDisplay == false)
                {
                    mBackRectangle.gameObject.SetActive(true);
                }
                // The stage timer stops while the ad is up; closeRectangle restarts it.
                Singleton<StageFlow>.Instance.IsTimeTimer = false;
                TormeToRectangle.Instance.SetSendObject(gameObject, "closeRectangle");
            }
            else
            {
                closeRectangle();
            }
			// エフェクト戻します
			Singleton<ItemManager>.Instance.TemporaryEffectOff();

			mTargetFishNum = -1;
			Singleton<FishManager>.Instance.NoticeProbabilityFlag = false;
        }
    }

    /// <summary>
    /// Returns from an empty retrieve to casting: hides the backdrop, restarts the timer, closes
    /// the ad, switches to the casting camera and GUI, re-enables fish, reinitialises lure effects
    /// and finishes with FishedReset. Its name is passed as a string, so renaming it breaks the ad
    /// callback.
    /// </summary>
    private void closeRectangle()
    {
        mBackRectangle.gameObject.SetActive(false);
        Singleton<StageFlow>.Instance.IsTimeTimer = true;
        Singleton<GameManager>.Instance.CloseRectangle();

        Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.CastingCamera);

        Singleton<InGameGUIManager>.Instance.setVisibleTensionGauge(false);
        Singleton<InGameGUIManager>.Instance.ChangeCastingGUI();
        Singleton<InGameGUIManager>.Instance.setActiveLineLengthGUI(false);
		Singleton<InGameGUIManager>.Instance.changeButton(CommonGUI.ButtonType.VirtualPad);

		Singleton<InGameGUIManager>.Instance.m_CommonGUI.setActivePauseButton(true);

        Singleton<FishManager>.Instance.ChangeFishActive();
		Singleton<InGameGUIManager>.Instance.setActiveCastLengthGUI(true);

		// エフェクト切り替え
		Singleton<PlayerManager>.Instance.getLureAction.EffectsInit();
		Singleton<InGameGUIManager>.Instance.ConditionsLureEquipOpen();
		
		FishedReset();
	}

    /// <summary>
    /// Common end of a landed or empty retrieve: shows the cast marker, ReceiveRetrieveCancel puts
    /// the phase back to CastPoint with the saved aim distance, the rod and lure actions reset,
    /// appeal is cleared, the equipped lure returns to its local origin, mIsFished is cleared and
    /// the cast limit is checked.
    /// </summary>
    private void FishedReset()
    {
		m_CastPoint.gameObject.SetActive(true);
        ReceiveRetrieveCancel();
		
		startAnimation( "Wait" );
		
		// ルアーアクション終了
		_FishingRod[(int)FishingRod.Lure].GetComponent<LureAction>().resetLureAction();

		ReelIn = false;

        // ひかれた場合はまたアニメーションさせる
        LureAnimController lureController = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
        // A lure that is not TopActive gets its animator re-enabled and restarted in the wait
        // motion.
        if (lureController && Singleton<PlayerManager>.Instance.getLureAction.TopActive == false)
        {
            lureController.AnimatorEnabled(true);
            lureController.Play(LureAction.MotionFlag.wait);
            lureController.TimerReset();
        }

        // アピールポイントリセット.
        Singleton<FishManager>.Instance.resetAppealPoint();
        AppealPoint = 0f;

        GameObject obj = Singleton<PlayerManager>.Instance.CurrentEquipLure;
        if (obj)
        {
            obj.transform.localPosition = new Vector3(0, 0, 0);
        }
		
        
        mIsFished = false;
        // キャスト回数チェック
        CheckCastingNum();

		Singleton<SoundManager>.Instance.PlayFadeBGM( "bgmFishing", SoundManager.BGMType.Primary, 0.1f );
    }

    /// <summary>
    /// Ignored outside the two retrieve phases and when the direction has not changed; WaitRitriave
    /// and Ritriave notify the model through different methods.
    /// </summary>
    public void SetRitriaveDirection(Direction direction)
    {
        if (mPhase != Phase.WaitRitriave && mPhase != Phase.Ritriave)
        {
            return;
        }

        if (mRitriaveDir == direction)
        {
            return;
        }

        if (mPhase == Phase.WaitRitriave)
        {
            mCurrentPlayerModel.WaitRitriaveDirection(direction);
        }
        else
        {
            mCurrentPlayerModel.RitriaveDirection(direction);
        }

        mRitriaveDir = direction;
    }

    /// <summary>
    /// Abandons a retrieve: clears the cast data, restores the last aiming distance, returns to
    /// CastPoint, re-enables fish, stops the reel sound if it is playing and clears
    /// PlayerManager.IsRetrieve.
    /// </summary>
    public void ReceiveRetrieveCancel()
    {
        Singleton<PlayerManager>.Instance.CastingInfo.Clear();

		mCurrentPlayerModel.testMotion();		// Waitにしたら戻るかも（していたらした奴消して）
        
        mRitriaveDir = Direction.Front;
        SetMotionSpeed(1.0f);

		// Set after Clear, so the restored value is the one that remains.
		Singleton<PlayerManager>.Instance.CastingInfo.castPointDist = mPreCastPointDist;
        mPhase = Phase.CastPoint;

		Singleton<FishManager>.Instance.ChangeFishActive();

		if( mReelSeLoop == true )
		{
			Singleton<SoundManager>.Instance.StopSE("seReel");
			mReelSeLoop = false;
		}

		Singleton<SoundManager>.Instance.PlayFadeBGM( "bgmFishing", SoundManager.BGMType.Primary, 0.1f );

		Singleton<PlayerManager>.Instance.IsRetrieve	= false;
    }
    
	//tap系のリール速度
	public void ReelAction()
    {
        // Sets this frame's retrieveSpeed. Reeling in ramps the speed up over time to a cap,
        // reeling out lowers it at ReelOutSpd per second while a fish is hooked, and with neither
        // flag the speed drops to 0 at once.
        if (mReelIn)
        {
            mCurrentPlayerModel.Lure.ReelIn();
            mCurrentPlayerModel.AnimationReel = true;
        }
        else if (mReelOut)
        {
            mCurrentPlayerModel.Lure.ReelOut();
            mCurrentPlayerModel.AnimationReel = true;
        }

        // リールを回し始める
        CastingInfo castingInfo = Singleton<PlayerManager>.Instance.CastingInfo;
        float reelMoment = 0f;
        if (mReelIn)
        {
			if ( Singleton<FishManager>.Instance.IsFighting )
			{
                // Auto reel-in ramps at FightRitriaveSpeed * ReelSpeed per second and is capped at
                // that same value, so with ReelSpeed 1 it reaches 2 after one second; when the GUI
                // fish distance is under 3 the ramp is multiplied by Bass3Define.RetrieveSpeed
                // while the cap stays.
                if (m_ReelRotation.IsAutoReelIn)
                {
                    reelMoment = 1f;
                    if (Singleton<InGameGUIManager>.Instance.m_CommonGUI.FishDistance < 3.0f)
                    {
                        castingInfo.retrieveSpeed += ((FightRitriaveSpeed * reelMoment * Singleton<TackleManager>.Instance.ReelSpeed) * Time.deltaTime) * Bass3Define.RetrieveSpeed;
                    }
                    else
                    {
                        castingInfo.retrieveSpeed += ((FightRitriaveSpeed * reelMoment * Singleton<TackleManager>.Instance.ReelSpeed) * Time.deltaTime);
                    }
                    if (castingInfo.retrieveSpeed > (FightRitriaveSpeed * Singleton<TackleManager>.Instance.ReelSpeed))
                    {
                        castingInfo.retrieveSpeed = FightRitriaveSpeed * Singleton<TackleManager>.Instance.ReelSpeed; 
                    }
                }
                else if (Singleton<FishManager>.Instance.FightFish)
                {
                    Fish fightFish = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();

                    // Tap reeling scales the table base speed by the fish's weight and
                    // remaining-life corrections, the reel speed and TapRetrieveSpeedCorrection;
                    // the same product serves as the per-second ramp and as the cap, so from zero
                    // the cap is reached after one second.
                    float fishLifeRate = fightFish.FishCurrentLife / fightFish.FishMaxtLife;   // 体力ゲージ

					float fishLifeCorrection		= 1.0f;		// 魚の体力によるリーリング速度補正値.
					float fishWeightCorrection		= 1.0f;		// 魚の重量によるリーリング速度補正値.

					float retrieveSpeed				= Singleton<DefineTable>.Instance.GameParame.Line_FightRetrieveSpeed;	// タップ速度のベース値は定数テーブルから取得する.

					// The small-distance correction applies only while the corrected distance
					// meter is below the table threshold and the fish still has more than 80% of
					// its life; otherwise the factor is 1.
					float additionalDistanceMeter = Singleton<InGameGUIManager>.Instance.m_CommonGUI.FishCorrectionDistanceMeter < 
					Singleton<DefineTable>.Instance.GameParame.Line_FightSmallRetrieveSpeedDecision && fishLifeRate > 0.8f ? 
					Singleton<DefineTable>.Instance.GameParame.Line_FightSmallRetrieveSpeedCorrection : 1.0f;

					fishWeightCorrection	= Singleton<FishManager>.Instance.FishExcelData.GetFishWeightSubLineCorrection( fightFish.Weight );	// 重量補正値
					fishLifeCorrection		= Singleton<FishManager>.Instance.FishExcelData.GetFishLifeSubLineCorrection( fightFish.FishCurrentLife, fightFish.FishMaxtLife );	// 体力補正値

					// リーリング速度の設定.
					if( Singleton<PlayerManager>.Instance.ComboNum == 0 )
					{
						// １コンボの速度設定.
	                    castingInfo.retrieveSpeed      += ( retrieveSpeed * fishWeightCorrection * fishLifeCorrection *
	                                                        Singleton<TackleManager>.Instance.ReelSpeed * TapRetrieveSpeedCorrection * additionalDistanceMeter *
	                                                        Time.deltaTime );
	                    if ( castingInfo.retrieveSpeed > ( retrieveSpeed * fishWeightCorrection * fishLifeCorrection *
	                                                       Singleton<TackleManager>.Instance.ReelSpeed * TapRetrieveSpeedCorrection * additionalDistanceMeter ) )
	                    {
	                        castingInfo.retrieveSpeed = ( retrieveSpeed * fishWeightCorrection * fishLifeCorrection * 
															Singleton<TackleManager>.Instance.ReelSpeed * TapRetrieveSpeedCorrection *
															additionalDistanceMeter );
	                    }
					}
					else
					{
						// ２コンボの速度設定.
	                    castingInfo.retrieveSpeed      += ( retrieveSpeed * fishWeightCorrection * fishLifeCorrection *
	                                                        Singleton<TackleManager>.Instance.ReelSpeed * TapRetrieveSpeedCorrection * TapRetrieveSpeedCorrection * additionalDistanceMeter * 
	                                                        Time.deltaTime );
						// From the second combo on, TapRetrieveSpeedCorrection is applied twice:
						// with a correction of 1.2 the cap is 1.44 times the base product instead
						// of 1.2.
						if ( castingInfo.retrieveSpeed > ( retrieveSpeed * fishWeightCorrection * fishLifeCorrection *
                                            	           Singleton<TackleManager>.Instance.ReelSpeed * TapRetrieveSpeedCorrection * TapRetrieveSpeedCorrection * additionalDistanceMeter ) )
	                    {
	                        castingInfo.retrieveSpeed = ( retrieveSpeed * fishWeightCorrection * fishLifeCorrection * 
	                                                       Singleton<TackleManager>.Instance.ReelSpeed * TapRetrieveSpeedCorrection * TapRetrieveSpeedCorrection * additionalDistanceMeter );
	                    }
					}
                }
            }
            else
            {
                // Outside a fight the speed ramps at NormalRitriaveSpeed per second up to 0.7, or
                // 0.35 for a sinking lure that is not in fast retrieve.
                reelMoment = 1f;
                castingInfo.retrieveSpeed += ((NormalRitriaveSpeed * reelMoment) * Time.deltaTime);
				
				// 沈むタイプのルアー
				float retrieveSpeedCenter = 1.0f;
				if( Bass3Define.IsFallLure[ (int)mCurrentEquipBassLure ] == true )
				{
					if( Singleton<PlayerManager>.Instance.getLureStateInfo().IsFastRitriave == false )
					{
						retrieveSpeedCenter	= 0.5f;
					}
				}
                
                if (castingInfo.retrieveSpeed > (NormalRitriaveSpeed * retrieveSpeedCenter))
                {
                    castingInfo.retrieveSpeed = (NormalRitriaveSpeed * retrieveSpeedCenter);
                }
            }
        }
        else if (mReelOut)
        {
            Fish fishingFish = null;

            if (Singleton<FishManager>.Instance.FightFish)
            {
                fishingFish = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
            }

            // Without a hooked fish, holding reel-out leaves retrieveSpeed unchanged.
            if (fishingFish)
            {
                reelMoment = -1f;
                // No lower bound is applied here; the speed keeps falling for as long as reel-out
                // is held.
                castingInfo.retrieveSpeed += ((Singleton<FishManager>.Instance.ReelOutSpd * reelMoment) * Time.deltaTime);
            }
        }
        else
        {
            castingInfo.retrieveSpeed = 0.0f;
        }
    }

    public void SetMotionSpeed(float speed)
    {
        mCurrentPlayerModel.SetMotionSpeed(speed);
    }

    /// <summary>
    /// Activates the model of the given rod type and deactivates the rest; if none matches,
    /// mCurrentPlayerModel keeps its previous value.
    /// </summary>
    public void ChangePlayerType(LureInfo.RodType rodType)
    {
        foreach (PlayerModel model in mPlayerModel)
        {
            if (model != null)
            {
                if (model.RodType == rodType)
                {
                    model.gameObject.SetActive(true);
                    mCurrentPlayerModel = model;
                }
                else
                {
                    model.gameObject.SetActive(false);
                }
            }
        }
    }
    
    /// <summary>
    /// スタミナ関係の処理
    /// 要素１別テーブルを作るなら別クラスにしたほうがいい
    /// 要素２ 物々しくするなら ScoreManagerみたいに別マネージャにする方がいい
    /// </summary>
    private void StaminaUpdate()
    {
		// During a fight stamina falls at the table rate for DecreaseStaminaCorrection per second;
		// otherwise it recovers by GameRecoveryStamina per 1/30 s. Either result is clamped to
		// 0..MaxStamina.
		if( Singleton<FishManager>.Instance.IsFighting )
		{
			NowStamina		= Mathf.Clamp( NowStamina - ( DecreaseStamina * Time.deltaTime ), 0, MaxStamina );
		}
		else
		{
			NowStamina		= Mathf.Clamp( NowStamina + ( Singleton<PlayerManager>.Instance.PlayerInfoData.PlayerStamina.GameRecoveryStamina * 30 * Time.deltaTime ), 0, MaxStamina );
		}
    }

	public void InitStamina()
	{
		NowStamina		= MaxStamina;
	}
    
    private void CheckRotation()
    {
    }

	/// <summary>
	/// Turns the player by a drag amount: the input is divided by ResolutionScaleMin so different
	/// screen sizes turn alike, then scaled by deltaTime; x turns the yaw by _RotationRate and y
	/// builds up the camera offset, clamped to 0.._MaxCameraYOffset.
	/// </summary>
	public void AddRotation(Vector3 add_move_vec)
	{
		add_move_vec	/= Singleton<AppInfo>.Instance.ResolutionScaleMin;

		add_move_vec	*= Time.deltaTime;
		transform.Rotate( new Vector3( 0f, add_move_vec.x * _RotationRate, 0f ) );
		mAddCameraYOffset += add_move_vec.y * _AddCameraYOffsetRate;

		if( mAddCameraYOffset < 0.0f )
		{
			mAddCameraYOffset = 0.0f;
		}
		
		if( mAddCameraYOffset > _MaxCameraYOffset )
		{
			mAddCameraYOffset = _MaxCameraYOffset;
		}

		CheckRotation();
	}

	/// <summary>
	/// Tests whether check_angle lies strictly inside base_angle ± limit_angle, widened by the
	/// offsets, on a 0–360 circle. If the range crosses 0 or 360, MinMaxAngle turns it into the
	/// complementary range and the result is inverted. Example: base 350, limit 20 gives 330..370,
	/// stored as 10..330 reversed; 355 is outside 10..330, so the result is true, while 100 is
	/// inside, so false.
	/// </summary>
	private bool CheckAngle(float check_angle, float base_angle, float limit_angle, float min_offset, float max_offset)
	{
		float min_angle	= base_angle - limit_angle + min_offset;
		float max_angle	= base_angle + limit_angle + max_offset;
		
		bool reverce	= MinMaxAngle(ref min_angle, ref max_angle);
		
		if( ( check_angle > min_angle ) && ( check_angle < max_angle ) )
		{
			return ( !( reverce ) );
		}
		
		return (reverce);
	}

	/// <summary>
	/// Wraps a range that runs below 0 or above 360 back into 0–360 and swaps the ends, returning
	/// true so the caller tests the outside of the swapped range.
	/// </summary>
	private bool MinMaxAngle(ref float min_angle, ref float max_angle)
	{
		bool reverce	= false;
		
		if( min_angle < 0.0f )
		{
			min_angle		+= 360.0f;
			reverce		= true;

			Common.Swap( ref min_angle, ref max_angle );
		}
		else if( max_angle > 360.0f )
		{
			max_angle		-= 360.0f;
			reverce		= true;

			Common.Swap( ref min_angle, ref max_angle );
		}
		
		return reverce;
	}

	/// <summary>
	/// LeftMove and RightMove step along the map path at _MoveRate segments per second, backward
	/// and forward.
	/// </summary>
	public void LeftMove()
	{
		MoveProcess( -1.0f * _MoveRate * Time.deltaTime );
	}
	
	public void RightMove()
	{
		MoveProcess( 1.0f * _MoveRate * Time.deltaTime );
	}

	public void SetStartData( StartPoint.StartData data )
	{
	}

	/// <summary>
	/// Moves the player along the mission map's path points by interpolating between point mPointNo
	/// and the next with mMoveParcent in 0..1. Going above 1 advances to the next segment, going
	/// below 0 steps back to the previous one, and both ends of the path are clamped. With fewer
	/// than two points nothing moves.
	/// </summary>
	private void MoveProcess( float move_power )
	{
		Map.MoveData	move	= Singleton<MissionManager>.Instance.Mission.Map.GetMoveData();

		if( move.movePoint.Length <= 1 )
		{
			return;
		}
		
		mMoveParcent		+= move_power;
		
		if( mMoveParcent > 1.0f )
		{
			// Any overshoot is dropped: the new segment starts at 0 rather than carrying the
			// excess over.
			mPointNo++;
			mMoveParcent		= 0.0f;
			
			// Example with 4 points: segments are 0..2, so stepping past the end of segment 2
			// keeps mPointNo at 2 with mMoveParcent 1, the last point.
			if( mPointNo >= ( move.movePoint.Length - 1 ) )
			{
				mPointNo			= move.movePoint.Length - 2;
				mMoveParcent		= 1.0f;
			}
		}
		
		if( mMoveParcent < 0.0f)
		{
			mPointNo--;
			mMoveParcent		= 1.0f;
			
			if( mPointNo < 0 )
			{
				mPointNo			= 0;
				mMoveParcent		= 0.0f;
			}
		}
		
		Vector3	vec	= move.movePoint[ mPointNo + 1 ].point.localPosition - move.movePoint[ mPointNo ].point.localPosition;
		
		vec				*= mMoveParcent;
		vec				+= move.movePoint[ mPointNo ].point.localPosition;
		
		transform.localPosition	= vec;
	}
	

	/// <summary>
	/// Starts the named animation on the model; the rod animator always goes back to Wait whatever
	/// name is given.
	/// </summary>
	public void startAnimation( string animation )
	{
		mCurrentPlayerModel.startAnimation( animation );
		
		m_RodAnimator.Play( "Wait" );
	}

	/// <summary>
	/// Only Wait and boat_sitting are recognised; any other name leaves the position unchanged.
	/// </summary>
	public void setLocalPosition( string animation )
	{
		// インゲームスタートではWaitでいいはず
		if( "Wait" == animation )
		{
			transform.localPosition = Singleton<DefineTable>.Instance.PlayerParame.CastingLocalPosition;
		}
		else if( "boat_sitting" == animation)
		{
			transform.localPosition = SittingLocalPosition;
		}
	}
	
	/// <summary>
	/// Shows or hides the rod and lure objects together.
	/// </summary>
	public void setActiveFishingRod( bool isActive )
	{
		for( int i=0; i<_FishingRod.Length; i++ )
		{
			_FishingRod[ i ].SetActive( isActive );
		}
	}
	
	// ルアーと船の距離
	public float getBoatToLureDistance()
	{
		return mLureDist;
	}

	// 竿のしなりオブジェクト取得
	public GameObject getBendingRod()
	{
		return m_BendingRodBone;
	}

	// 穂先揺れ用ボーン取得
	public GameObject getRodBoneTop()
	{
		return m_RodBoneTop;
	}


    public Player.Direction getDirection()
    {
        return mRitriaveDir;
    }

    public float getRodPower()
    {
        return RodPower;
    }

	// 船の上を取るよ.
	public Vector3 GetBoatPos()
	{
		// The boat top's position flattened to y = 0.
		Vector3 ret;
		
		ret.x = _BoatTop.transform.position.x;
		ret.y = 0.0f;
		ret.z = _BoatTop.transform.position.z;
		
		return ret;
	}

	// ターゲットアイテム関連の処理.
	private void targetItemUpdate()
	{
		// Radar step while not locked on: with item flag 4 set, a fish found by checkFishBoxRange
		// that the cast camera does not show is projected from the cast camera's viewport into the
		// GUI camera's world space to place its marker.
		if ( !mTargetCamera )
		{
			// ターゲットレーダーの表示処理.
			if ( Singleton<ItemManager>.Instance.FlagCheck( 4 ) )
			{
				// -1 means no fish is in range.
				int fishArrayIndex = Singleton<FishManager>.Instance.checkFishBoxRange();

				// ターゲットレーダー＝魚箱に入っている魚がターゲットレーダーの可視範囲を何とか検知.
				if ( fishArrayIndex != -1 )
				{
					// カメラに写っていないなら.
					if ( !Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag )
					{
						// カメラの位置から見える魚座標を見る
						// ビューポート座標を
						m_Target3D = Singleton<FishManager>.Instance.getFishGameObject( fishArrayIndex ).gameObject;
						Camera castCam = Singleton<StageCameraManager>.Instance.getCastPointCamera().getCastPointCamera();
						Camera guiCam = Singleton<StageCameraManager>.Instance.getGUICamera();
						
						Vector3 pos = castCam.WorldToViewportPoint( m_Target3D.transform.position );
						m_ViewportPosition = guiCam.ViewportToWorldPoint( pos );

						m_TargetFishIndex = fishArrayIndex;
					}
					else
					{
						m_ViewportPosition = Singleton<StageCameraManager>.Instance.getCastPointCamera().getCastPointCamera().WorldToViewportPoint( m_Target3D.transform.position );
						m_ViewportPosition = Singleton<StageCameraManager>.Instance.getGUICamera().ViewportToWorldPoint( m_ViewportPosition );
					}
				}

				// The target is cleared only when no fish is in range and the camera shows none
				// either.
				if ( ( fishArrayIndex == -1 ) && !Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag )
				{
					m_Target3D = null;
					m_TargetFishIndex = -1;
				}
			}

			// 距離みたいなやつ
			Singleton<InGameGUIManager>.Instance.m_CommonGUI.TargetDist = 1;
			Singleton<InGameGUIManager>.Instance.m_CommonGUI.TargetDistMax = 1;

			Singleton<InGameGUIManager>.Instance.m_CommonGUI.targetItemUpdate();

		}

	}
	
	/// <summary>
	/// While locked on with item flag 4 and the fish off camera, projects the locked fish into GUI
	/// space and reports its distance from the cast-point camera; the GUI target update runs in
	/// every case.
	/// </summary>
	private void targetSubItemUpdate()
	{
		if (Singleton<ItemManager>.Instance.FlagCheck(4) && !Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag && mTargetCamera) {
				m_Target3D = Singleton<FishManager>.Instance.getFishGameObject( mTargetFishIndex ).gameObject;

				Camera castCam = Singleton<StageCameraManager>.Instance.getCastPointCamera().getCastPointCamera();
				Camera guiCam = Singleton<StageCameraManager>.Instance.getGUICamera();
				
				Vector3 pos = castCam.WorldToViewportPoint( m_Target3D.transform.position );
				m_ViewportPosition = guiCam.ViewportToWorldPoint( pos );
				m_TargetFishIndex = mTargetFishIndex;

				float targetDistance = Vector3.Distance(Singleton<StageCameraManager>.Instance.getCastPointCamera().getCastPointCamera().transform.position, m_Target3D.transform.position);

				Singleton<InGameGUIManager>.Instance.m_CommonGUI.TargetDist = targetDistance;
			}
			Singleton<InGameGUIManager>.Instance.m_CommonGUI.targetItemUpdate();
	}

	/// <summary>
	/// Debug overlay and buttons. Label rectangles are laid out for a 960×640 reference and scaled
	/// to the screen. OnGUI can run several times per frame, but GUI.Button is true only for the
	/// click event, so each button acts once per click.
	/// </summary>
	void OnGUI()
	{
		if ( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode )
		{
			float guiX = (float)Screen.width / 960.0f;
			float guiY = (float)Screen.height / 640.0f;

			// 共通.
			GUIStyleState headerTextStyleState = new GUIStyleState();
			headerTextStyleState.textColor = Color.cyan;
			GUIStyle headerTextStyle = new GUIStyle();
			headerTextStyle.normal = headerTextStyleState;
			GUI.Label( new Rect( 0 * guiX, 0 * guiY , 500 * guiX , 100 * guiY ), "■PlayerDebugMenu", headerTextStyle );

			// ラインの長さ.
			GUI.Label( new Rect( 0 * guiX, 20 * guiY , 500 * guiX , 100 * guiY ), "ラインの長さ:" + Singleton<PlayerManager>.Instance.LineInfo.len, headerTextStyle );
			// リトリーブスピード.
			GUI.Label( new Rect( 0 * guiX, 40 * guiY , 500 * guiX , 100 * guiY ), "リトリーブ速度:" + Singleton<PlayerManager>.Instance.CastingInfo.retrieveSpeed, headerTextStyle );
			// プレイヤーとの距離
			GUI.Label( new Rect( 0 * guiX, 60 * guiY , 500 * guiX , 100 * guiY ), "プレイヤーとの距離:" + mLureDist, headerTextStyle );
			// 通常テンション
			GUI.Label( new Rect( 0 * guiX, 80 * guiY , 500 * guiX , 100 * guiY ), "通常テンション:" + Singleton<PlayerManager>.Instance.CastingInfo.tension );
			// ファイト中テンション.
			GUI.Label( new Rect( 0 * guiX, 100 * guiY , 500 * guiX , 100 * guiY ), "フィッシィング中テンション:" + Singleton<PlayerManager>.Instance.CastingInfo.fishingTension );
			// 張り
			GUI.Label( new Rect( 0 * guiX, 120 * guiY , 500 * guiX , 100 * guiY ), "張り:" + Singleton<PlayerManager>.Instance.LineInfo.hari );
			// 状態:キャストポイント/Wait
			GUI.Label( new Rect( 0 * guiX, 140 * guiY , 500 * guiX , 100 * guiY ), "状態:" +  mPhase.ToString() );

			headerTextStyleState.textColor = Color.red;
			headerTextStyle.normal = headerTextStyleState;
			headerTextStyle.fontSize = (int)(20 * guiX);
			GUI.Label( new Rect( 200 * guiX, 80 * guiY , 500 * guiX , 100 * guiY ), "時間　" + 
			                  Singleton<StageFlow>.Instance.AfterTime.ToString ("D2") + ":" + 
			                  Mathf.FloorToInt( Singleton<StageFlow>.Instance.getTimesCountTimer() ).ToString ("D2") , headerTextStyle );

		}

		// ファイト終了ボタン
		if( Singleton<FishManager>.Instance.IsFighting 
        && Singleton<DebugManager>.Instance.DebugParams.IsDebugMode 
        && GUI.Button( new Rect( 295, 120, 100, 40 ), "FightEnd" ) 
        && ! (Singleton<FishManager>.Instance.FightFishGameObject.HookOffFlag) )
		{
            // Read by LiftingJudgment on its next run, which then ends the fight.
            mDebugIsRitriaveEnd = true;
        }
		
		
		// ミッション終了ボタンを表示
		if( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode
		&& Singleton<DebugManager>.Instance.DebugParams.IsMissionClearButtonFlag
		&& Singleton<GameManager>.Instance.getCurrentScene() == "Game" )	// 本当はここに ゲームマネージャのStatus見ないといけない
		{
			if( ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )
				|| ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) )			// ここに MISSIONであることを確認
			{
				if( Singleton<FishManager>.Instance.IsFighting == false )	// fishingが終わったら
				{
					// Each button sets the star count to award; once the flag is set the mission
					// is scored, saved and the scene changes to MainMenu.
					int	starNum3 = 3;
					int starNum2 = 2;
					int starNum1 = 1;
					int missionPoint = 0;

					// ★１獲得
					if( GUI.Button( new Rect( 295, 100, 130, 40 ), "MissionEnd Star1" ) )		// Clear前提
					{
						mDebugIsMissionEnd = true;
						missionPoint = starNum1;
					}
					// ★２獲得
					if( GUI.Button( new Rect( 295, 140, 130, 40 ), "MissionEnd Star2" ) )		// Clear前提
					{
						mDebugIsMissionEnd = true;
						missionPoint = starNum2;
					}
                    // ★３獲得
					if( GUI.Button( new Rect( 295, 180, 130, 40 ), "MissionEnd Star3" ) )		// Clear前提
					{
						mDebugIsMissionEnd = true;
						missionPoint = starNum3;
					}

					if( GUI.Button( new Rect( 295, 220, 130, 40 ), "MissionEnd Failed" ) )
					{
						// This button only raises the debug time-up flag for other code to act on.
						Singleton<DebugManager>.Instance.debugTimeUp = true;
					}

					// 上で使うフラグ、ミッション終了ボタン要素
					if( mDebugIsMissionEnd )
					{
						MissionInfoTbl.MissionInfo mi = Singleton<GameManager>.Instance.GetMissionInformation;	// ミッション情報
						float limitTime = Singleton<StageFlow>.Instance.getGameTime();								// 経過時間
						GameManager.CourseType courseType = Singleton<GameManager>.Instance.getCourseType();	// コース種別
						int msnNo = Singleton<GameManager>.Instance.MissionNum;								// ミッションナンバー

						// ミッションクリァ時に獲得した★数をセットする
						Singleton<GameManager>.Instance.setStarNum( courseType, msnNo, missionPoint );

						// 積んでるFish情報を調べてPlayerDateのミッション情報セット　(ミッション達成状況などなど)
						Singleton<GameManager>.Instance.Save();

						// ファイト終了
						Singleton<StageFlow>.Instance.IsTimeTimer = false;
						Singleton<GameManager>.Instance.NpcPauseFlag = false;

						// １回クリアでミッション解禁
						Singleton<GameManager>.Instance.checkReleaseCourse( GameManager.GameStatusNum.Mission );

						 Singleton<GameManager>.Instance.LoadNextScene( "MainMenu" );
						mDebugIsMissionEnd = false;
					}
				}
			}
		}




    }
    
    //------------------//
    //  アクセサメソッド //
    //------------------//
    public Phase CurrentPhase
    {
        get
        {
            return mPhase;
        }
    }

	public  float AddCameraYOffset
	{
		get
		{
			return mAddCameraYOffset;
		}
	}

    public bool ReelIn
    {
        get
        {
            return mReelIn;
        }
        set
        {
            mReelIn = value;
        }
    }
    
    public bool ReelOut
    {
        get
        {
            return mReelOut;
        }
        set
        {
            mReelOut = value;
        }
    }
    
    public BassLure.LureType CurrentEquipBassLure
    {
        get
        {
            return mCurrentEquipBassLure;
        }
        set
        {
            mCurrentEquipBassLure = value;
        }
    }
	
    public TackleManager.TackleType CurrentEquipRod
    {
        get
        {
            return mEquipRodType;
        }
        set
        {
            mEquipRodType = value;
        }
    }

	// アピールポイント.
	public float AppealPoint
	{
		get
		{
			return mAppealPoint;
		}
		set
		{
			mAppealPoint = value;
		}
	}
	
	public bool IsLineDistDrawDelay
	{
		get
		{
			return mIsLineDistDrawDelay;
		}
		set
		{
			mIsLineDistDrawDelay = value;
		}
	}
	
	public void AddCastingNum()
	{
		mCastingNum++;
	}
	
	public int GetCastingNum()
	{
		return mCastingNum;
	}

	/// <summary>
	/// Runs after each retrieve in mission and VS modes. When the cast count equals
	/// castingRestriction exactly (-1 meaning no limit), it tests the mission condition against the
	/// catch so far and shows the failure object if it is unmet. An Any target tests the whole
	/// catch; otherwise each named fish type is tested and a shortfall on any one fails the
	/// mission.
	/// </summary>
	public void CheckCastingNum()
	{

		if( ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )
			|| ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) )
		{
			MissionInfoTbl.MissionInfo mi	= Singleton<GameManager>.Instance.GetMissionInformation;

			if( ( mi.castingRestriction != -1 ) && ( mCastingNum == mi.castingRestriction ) )
			{
				bool	missionFailed		= false;

				if( mi.targetFishName[0].Equals( FishManager.FishType.Any ) )
				{
					switch( mi.conditionType )
					{
					case GameManager.ConditionType.Solo_FishNum:
						if( Singleton<PlayerManager>.Instance.getFishNum() < mi.necessaryFishNum )
						{
							missionFailed		= true;
						}
						break;

					case GameManager.ConditionType.Solo_FishTotalWeigtht:
						if( Singleton<PlayerManager>.Instance.getTotalWeight() < mi.fishGrossWeight )
						{
							missionFailed		= true;
						}
						break;

					case GameManager.ConditionType.Solo_FishNumKide:
						if( Singleton<PlayerManager>.Instance.getFishKindNum() < mi.necessaryFishNum )
						{
							missionFailed		= true;
						}
						break;

					case GameManager.ConditionType.Solo_FishWeigthtThatsAll:
						if( Singleton<PlayerManager>.Instance.getFishNum( (float)mi.necessaryFishWeight ) < mi.necessaryFishNum )
						{
							missionFailed		= true;
						}
						break;
					}
				}
				else
				{
					for( int i=0; i<mi.targetFishName.Length; i++ )
					{
						if( !mi.targetFishName[i].Equals( FishManager.FishType.Any ) )
						{
							switch( mi.conditionType )
							{
							case GameManager.ConditionType.Solo_FishNum:
								if( Singleton<PlayerManager>.Instance.getFishNum( mi.targetFishName[i] ) < mi.necessaryFishNum )
								{
									missionFailed		= true;
								}
								break;

							case GameManager.ConditionType.Solo_FishTotalWeigtht:
								if( Singleton<PlayerManager>.Instance.getTotalWeight( mi.targetFishName[i] ) < mi.fishGrossWeight )
								{
									missionFailed		= true;
								}
								break;

							case GameManager.ConditionType.Solo_FishNumKide:
								if( Singleton<PlayerManager>.Instance.getFishKindNum() < mi.necessaryFishNum )
								{
									missionFailed		= true;
								}
								break;

							case GameManager.ConditionType.Solo_FishWeigthtThatsAll:
								if( Singleton<PlayerManager>.Instance.getFishNum( mi.targetFishName[i], (float)mi.necessaryFishWeight ) < mi.necessaryFishNum )
								{
									missionFailed		= true;
								}
								break;
							}
						}
					}
				}

				if( missionFailed )
				{
					mMissionFailed.SetActive( true );
				}
			}
		}
	}

	// ファイトボタンの当たり判定切り替え
	public void FightButtonCollisionActive( bool Active )
	{
		// Toggles the rod touch area on the reel control and, when FishManager has one, on the rod
		// button GUI as well.
		m_ReelRotation.RodCollisionSetActive( Active );

		if( Singleton<FishManager>.Instance.getRodButtonGUI() )
		{
			Singleton<FishManager>.Instance.getRodButtonGUI().RodCollisionSetActive( Active );
		}
	}

	/// <summary>
	/// Index with FishingRod.Rod or FishingRod.Lure.
	/// </summary>
	public GameObject getFishingRod( FishingRod fishingRod )
	{
		return _FishingRod[ (int)fishingRod ];
	}
    
    //-----------------//
    //  転用用
    //-----------------//
	// ターゲットにしている
	public GameObject Target3D
	{
		get
		{
			return m_Target3D;
		}
	}
	
	public Vector3 ViewportPosition
	{
		get
		{
			return m_ViewportPosition;
		}
	}
	
	/// <summary>
	/// Public view of m_TargetFishIndex, which Update reads back through PlayerManager.Player; -1
	/// means no target.
	/// </summary>
	public int TargetFishIndex
	{
		get
		{
			return m_TargetFishIndex;
		}
		set
		{
			m_TargetFishIndex = value;
		}
	}

	// キャストポイント
	public GameObject Cast_Point
	{
		get
		{
			return m_CastPoint.gameObject;
		}
	}

	public bool IsSplashdown
	{
		get
		{
			return mIsSplashdown;
		}
	}
	
	/// <summary>
	/// Fish index CastLoop steers the throw toward; -1 disables steering, and LiftingJudgment sets
	/// it back to -1.
	/// </summary>
	public int TargetFishNum
	{
		get
		{
			return mTargetFishNum;
		}
		set
		{
			mTargetFishNum = value;
		}
	}
    
    /// <summary>
    /// Per-second stamina drain during a fight, looked up by DecreaseStaminaCorrection.
    /// </summary>
    private float DecreaseStamina
    {
        get
        {
            return Singleton<PlayerManager>.Instance.PlayerInfoData.PlayerStamina.FightDecreaseStamina[ DecreaseStaminaCorrection ];
        }
    }

	/// <summary>
	/// True while the reel control is being touched.
	/// </summary>
	public bool IsReelInTouch
	{
		get
		{
			return m_ReelRotation.IsReelTouch;
		}
	}
	
	public int FishGetNum
	{
		get
		{
			return mFishGetNum;
		}
		set
		{
			mFishGetNum = value;
		}
	}
	
	public bool[] GetFishFlag
	{
		get
		{
			return mGetFishFlag;
		}
		set
		{
			mGetFishFlag = value;
		}
	}

} // Player
