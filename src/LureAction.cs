/*
 * Drives the equipped lure frame by frame after a cast. Update runs a state machine: Start clears
 * per-cast fields, Init loads the lure's parameters, SplashDown waits for the lure to hit the
 * water, and then the InputButtonWait and InputButtonMove pair runs the retrieve and actions.
 * DepthDivingWait, Reset and the fishing states sit alongside them. Depth is set mainly by writing
 * PlayerManager's shared CastingInfo.lurePos.y, alongside Player.ReelIn and LureStateInfo. Each
 * frame it also raycasts for the ground and water depth and switches between fight and underwater
 * cameras. Outside code starts a cast with startLureAction, and the setters steer the action and
 * reel state.
 */
using UnityEngine;

public class LureAction : MonoBehaviour
{

	/// <summary>
	/// Pairs a text message with a numeric value.
	/// </summary>
	struct GUIInfo
	{
		public string textMessage;
		public float value;

		public GUIInfo( string message, float val )
		{
			textMessage = message;
			value = val;
		}
	};
	//ビットマスクにするためにint型ではなくBassLure.LureTypeにする
	static private BassLure.LureType TopMask = BassLure.LureType.TrawlingLure;
	static private BassLure.LureType ShallowMask = (BassLure.LureType)48;
	/// <summary>
	/// TopActive and TopShallowActive treat the integer value of these masks as a set of bits,
	/// testing bit number (int)mBassLureType, so a mask is read as bit positions rather than as one
	/// enum value.
	/// </summary>
	static private BassLure.LureType TopShallowMask = TopMask | ShallowMask;
	/// <summary>
	/// Motion ids passed to LureAnimController.changeMotion; Num only counts the entries before it.
	/// </summary>
	public enum MotionFlag
	{
		wait = 0,
		twitch,
		jerking,
		dancing,
		dogwalk,
		hopping,
		posing,
		reeling,

		lift_fall,
		search,
		wave,
		bottom_bump,
		step,
		snake,
		slalom,
		flash,
		jigging,
		dive,
		tornado,

		Num
	};

	/// <summary>
	/// Row selector for mRotationSpeedX: the Insidious row is used while the nose tilts down during
	/// a move, and the Return row while it tilts back during a wait.
	/// </summary>
	public enum RotationSpeedX
	{
		Insidious = 0,
		Return,
	}

	public enum DepthData
	{
		MaxDepth = 0,
		RangeDepth,
		AngleDepth,
		RodDepth
	}

	public enum SpeedData
	{
		UpSpeed = 0,
		DownSpeed
	}

	public enum LureShapeStatus
	{
		None =-1,
		Small = 0,
		Big,
		Num
	}
	/// <summary>
	/// Update compares these values by order (&gt;= InputButtonWait, &gt;= InputButtonMove), so
	/// inserting or reordering entries changes which states count the dive frames and switch
	/// cameras.
	/// </summary>
	public enum BassLureState
	{
		Wait,
		Start,
		Init,
		SplashDown,
		InputButtonWait,
		InputButtonMove,
		RitriaveWait,
		RitriaveMove,
		DepthDivingWait,
		Reset,
		FishingInit,
		FishingUpdate,
		FastRitriaveReset,
	}

	/// <summary>
	/// Target y (negative is below the surface) that a diving action must reach before its motion
	/// starts; it is also the floor for reel-in sinking.
	/// </summary>
	private float m_ratePosY;
	private bool m_LureActFlag;
	private bool mIsMoveComp;
	/// <summary>
	/// Added once to the fish appeal when the lure first crosses its splash-down depth.
	/// </summary>
	private float SplashDownAppealPoint;

	private const float LureUpDist = 8f;
	private const float WaveSpeed = 30f;
	private const float WaitCameraChangeTime = 0.5f;
	/// <summary>
	/// A lure whose transform y is below this counts as underwater for camera switching in
	/// non-diving mode; at exactly this value neither switch happens.
	/// </summary>
	private const float CameraChangePos = -0.15f;
	/// <summary>
	/// divingMarginCheck flags the margin when mMaxDepth minus the lure y falls below this.
	/// </summary>
	private const float DivingMarginValue = -0.25f;

	private BassLure.LureType mBassLureType;
	/// <summary>
	/// Public so other code can read or force a state; Update acts on it once per frame.
	/// </summary>
	public BassLureState mBassLureState = BassLureState.Wait;

	/// <summary>
	/// Layers hit by every ground raycast in this class.
	/// </summary>
	[SerializeField]
	private LayerMask mLayerMask;

	private CastingInfo mCastingInfo;
	private LineInfo mLineInfo;
	private Player mPlayer;
	private float mLureDownSpeed;
	private float mLureUpSpeed;
	/// <summary>
	/// Computed once per cast, the first time the lure is within 8 units of the boat: half the lure
	/// depth, capped at 0.8.
	/// </summary>
	private float mLureNearDistanceSpeed;
	private float mMaxDepth;
	/// <summary>
	/// Bobbing amplitude factor from 0 to 1, raised by lureActTopWater while the lure is below the
	/// wave start height.
	/// </summary>
	private float mLureActWaveVal;
	private float mWaveTimer;
	private float mLureRotationTimer;
	/// <summary>
	/// Retrieve counter from 0 to 100. It rises 150 per second while moving and falls 60 per second
	/// while waiting, and the nose tilt is gated at 30. From 0 it passes 30 after 0.2 s of moving.
	/// </summary>
	private float mLureCount;

	/// <summary>
	/// Distance from the water surface (y = 0) down to the ground under the lure, minus a
	/// correction, and capped for some lure types. It keeps its last value when the ray misses.
	/// </summary>
	private float mWaterSurfaceDepth;
	/// <summary>
	/// Tilt weight from 0 to 1: it grows while retrieving and shrinks during actions.
	/// </summary>
	private float mRotationAxisYZPower;
	/// <summary>
	/// Fraction of the lure's target depth; 1 means the lure sits at the target. The wait states
	/// drive it toward 1.
	/// </summary>
	private float mDepthRate;
	private float mPreHeight;

	private bool mInitPositionY;
	private bool mIsDepthCalculation;
	private bool mIsVirtualPadInput;
	private bool mIsReelInButton;
	private bool mIsActionLock;
	private bool mIsUnderGround;
	private bool mIsUnderWaterCameraLock;
	private bool mIsInterruptAction;
	private bool mIsUnderWaterCamera;
	private bool mIsDivingActionWait;
	private bool mIsFall;
	private bool mIsDeepCrankKnockStart;
	private bool mIsDeepCrankKnockUp;
	private bool mIsPencilBaitOperation;

	private bool mIsPencilBaitMoveRight = true;
	private bool mIsPencilBaitRotationEnd;

	private BassLure.ActionType m_CurrentActionType;

	//ダブルスイッシャー
	private GameObject m_DoubleSwisherPropeller0;
	private GameObject m_DoubleSwisherPropeller1;
	private float mPropellerAccel;
	private float PropellerAccel = 1000f;
	private float PropellerRotationSpeed = 1440f;

	private LayerMask GroundMask = (LayerMask)(1 << 8);
	private float cameraChangeTimer;

	private PlayerManager.LureStateInfo mLureStateInfo;
	/// <summary>
	/// Estimated number of frames for a diving lure to sink to its action depth. Set in
	/// inputButtonWait and compared against the table in LureTargetcalc.
	/// </summary>
	private float mLureMaxTimeDiving;
	/// <summary>
	/// Frames counted since the cast started; Update adds one per frame in qualifying states.
	/// </summary>
	private float mLureNowTimeDiving;
	private BassLure m_DebugBassLure;
	/// <summary>
	/// Length of the groundCheck ray direction, which is unit length, so 1. Used negated as the
	/// depth limit for m_ratePosY and the initial dive y.
	/// </summary>
	private float mRayDirection;
	/// <summary>
	/// True from splash-down until Reset; only then may the diving camera switch in Update.
	/// </summary>
	private bool mIsChangeCamera;

	/// <summary>
	/// Starts above the 0.5 s interval, so the first spray in UndertowEffect fires on its first
	/// call.
	/// </summary>
	private float mUndertowAppearTimer = 5f;
	private float mDoubleSwisherSplashTimer = 5f;
	private LureShapeStatus mLureShapeStatus = LureShapeStatus.None;

	private float[] mLureAngleSpeed = new float[]
	{
		10.0f,		//ポッパー
		10.0f,		//トローリングルアー
		10.0f,		//フローティング
		10.0f,		//サスペンド
		10.0f,		//シンキング
		10.0f,		//ロングビルミノー
		10.0f,		//ペンシルベイト
		10.0f,		//メタルバイブ
		10.0f,		//スプーン
		10.0f,		//ダブルスイッシャー
	};

	private Vector3[] mSwingWidth = 
	{
		new Vector3( 0.0f,	0.0f,	0.0f ),		//ポッパー
		new Vector3( 0.0f,	0.0f,	0.0f ),		//トローリングルアー
		new Vector3( 0.0f,	0.0f,	0.0f ),		//フローティング
		new Vector3( 0.0f,	0.0f,	0.0f ),		//サスペンド
		new Vector3( 0.0f,	20.0f,	45.0f ),	//シンキング
		new Vector3( 0.0f,	20.0f,	45.0f ),	//ロングビルミノー
		new Vector3( 0.0f,	45.0f,	20.0f ),	//ペンシルベイト
		new Vector3( 0.0f,	20.0f,	45.0f ),	//メタルバイブ
		new Vector3( 0.0f,	0.0f,	0.0f ),		//スプーン
		new Vector3( 0.0f,	0.0f,	0.0f ),		//ダブルスイッシャー
	};

	//ルアーのX軸限界角度
	private float[] mLimitRotationAxisX = new float[]
	{
		-30.0f,	//ポッパー
		-30.0f,	//トローリングルアー
		-30.0f,	//フローティング
		-30.0f,	//サスペンド
		-35.0f,	//シンキング
		-35.0f,	//ロングビルミノー
		-40.0f,	//ペンシルベイト
		-30.0f,	//メタルバイブ
		-30.0f,	//スプーン
		-30.0f,	//ダブルスイッシャー
	};

	/// <summary>
	/// Degrees per second of nose pitch. Rows are indexed by RotationSpeedX and columns by lure
	/// type in the order of the labels above. Example: Floating's Insidious speed is 10, so tilting
	/// from 0 down to its -30 limit in mLimitRotationAxisX takes 3 s.
	/// </summary>
	private float[,] mRotationSpeedX = new float[,]
	{
		// ポッパー	・トローリングルアー、	・フローティング、	・サスペンド、		・シンキング、		・ロングビルミノー、	・ペンシルベイト、	・メタルバイブ、	・スプーン、			・ダブルスイッシャー
		// ゆっくり攻め
		{80.0f,			80.0f,			10.0f,				60.0f,				60.0f,				60.0f,					60.0f,				60.0f,				10.0f,				10.0f			},	// 限界角度 - X( sec )

		// 戻り
		{10.0f,			10.0f,			10.0f,				60.0f,				60.0f,				60.0f,					60.0f,				60.0f,				10.0f,				10.0f			},	// X( sec )
	};

	private readonly Vector3 LureDefaultLocalAngles = new Vector3( 0.0f, 0.0f , 0.0f );

	private void Awake()
	{
		// Same-object BassLure; when absent the debug block in Update is skipped.
		m_DebugBassLure = GetComponent< BassLure >();
	}

	private void Start()
	{
		// Cached once; PlayerManager.Instance must exist by the time Start runs.
		mLureStateInfo = PlayerManager.Instance.getLureStateInfo();
	}

	public void setLureActionType( BassLure.ActionType actionType )
	{
		// The next inputButtonWait or inputButtonMove call dispatches on this value.
		m_CurrentActionType = actionType;
	}

	// Update is called once per frame
	private void Update()
	{
		//PlayerManager.Instanceが参照エラーの対策
		if ( PlayerManager.Instance == null )
		{
			return;
		}
		if ( PlayerManager.Instance.Player == null )
		{
			return;
		}

		// Refreshed every frame so all helpers below see the current casting info, line info and
		// player.
		mCastingInfo = PlayerManager.Instance.CastingInfo;
		mLineInfo = PlayerManager.Instance.LineInfo;
		mPlayer = PlayerManager.Instance.Player;

		// One state step per frame: a cast needs at least three frames (Start, Init, then
		// SplashDown) before the lure can react to water.
		switch ( mBassLureState )
		{
			case BassLureState.Wait:
				break;
			case BassLureState.Start:
				// Clears per-cast dive and camera bookkeeping so a new cast starts counting dive
				// frames from zero.
				mBassLureState = BassLureState.Init;
				mInitPositionY = false;
				mIsUnderWaterCamera 	= false;
				m_ratePosY = 0.0f;
				mLureNowTimeDiving	= 0.0f;
				mLureMaxTimeDiving	= 0.0f;
				cameraChangeTimer 	= 0.0f;
				mIsChangeCamera		= false;
				break;
			case BassLureState.Init:
				// Must run before splashDown, whose switch reads the mBassLureType set here.
				setupLureInfo();
				mBassLureState = BassLureState.SplashDown;
				break;
			case BassLureState.SplashDown:
				// Set on every SplashDown frame; this enables the diving-camera check further
				// down.
				mIsChangeCamera = true;
				splashDown();
				break;
			case BassLureState.InputButtonWait:
				// Input handling runs first so any state or action change it makes is seen by the
				// retrieve step in the same frame.
				inputButtonWait();
				retrieveWait();
				break;
			case BassLureState.InputButtonMove:
				inputButtonMove();
				retrieveMove();
				break;
			case BassLureState.DepthDivingWait:
				depthDivingWait();
				break;
			case BassLureState.Reset:
				// Returns to idle and disables diving-camera switching until the next splash-down.
				lureReset();
				mBassLureState = BassLureState.Wait;
				mIsChangeCamera = false;
				break;
			case BassLureState.FishingInit:
				// Clears action state, then snaps the lure to the fighting fish; FishingUpdate
				// does nothing here.
				lureReset();

				//ルアーの位置を魚の結合ボーンにする
				transform.position = FishManager.Instance.FightFish.transform.position;
				
				mBassLureState = BassLureState.FishingUpdate;
				break;
			case BassLureState.FastRitriaveReset:
				// Restarts reeling for fall lures and hands back to InputButtonWait.
				faseRitriaveReset();
				break;
			case BassLureState.FishingUpdate:
				break;
		}

		// どくろウットウを使っているときだけに、ダイビングカメラの切替とルアーのダイビング深度を見る
		if( Singleton< PlayerManager >.Instance.LureInfoData.pDepthRate[ ( int )( Singleton< PlayerManager >.Instance.Player.CurrentEquipBassLure ) ].IsActionDivingLure == true )
		{
			// Lures flagged IsActionDivingLure switch cameras by elapsed dive frames
			// (LureTargetcalc). Other lures use the depth test in the else-branch below.
			UnderwaterFightCamera underwaterCam = ( UnderwaterFightCamera )Singleton< StageCameraManager >.Instance.GetCameraBase( StageCameraManager.CameraType.UnderwaterFightCamera );
			// ダイビングカメラはルアーが竿の角度の深さに到達したら呼び出す
			if( LureTargetcalc() == true && 
				mIsUnderWaterCamera == false &&
				Singleton< FishManager >.Instance.BiteDownWaitFlag == false &&
				mIsChangeCamera == true )
			{
				// ChangeCamera is only called when the underwater camera is inactive, but the
				// timer and flag are set either way so this block runs once per cast.
				if( underwaterCam.gameObject.activeInHierarchy == false )
				{
					Singleton< StageCameraManager >.Instance.ChangeCamera( StageCameraManager.CameraType.UnderwaterFightCamera );
				}	
				cameraChangeTimer = 0.0f;
				mIsUnderWaterCamera = true;
			}

			if( mBassLureState >= BassLureState.InputButtonMove ||
				mBassLureState == BassLureState.FishingUpdate )
			{
				// Multiplying deltaTime by its inverse adds about one per frame whatever the frame
				// time, so this counter is in frames like mLureMaxTimeDiving. Example: at 30 fps,
				// one second adds 30.
				float debug = 1.0f / Time.deltaTime;
				mLureNowTimeDiving += Time.deltaTime * debug; 
			}
			//その場アクションルアー
			else if( PlayerManager.Instance.Player.CurrentEquipBassLure == BassLure.LureType.MetalBug ||
					 PlayerManager.Instance.Player.CurrentEquipBassLure == BassLure.LureType.Spoon )
			{
				// MetalBug and Spoon also count frames in the earlier wait states.
				float debug = 1.0f / Time.deltaTime;
				mLureNowTimeDiving += Time.deltaTime * debug; 
			}

			// 使っている場合のみ
			// 水面から下に何メートル潜るか判定
			if( underwaterCam != null && underwaterCam.gameObject.activeSelf == true )
			{
				//リグとルアーの初期位置を調整する
				if( mInitPositionY == false && 
					Singleton< PlayerManager >.Instance.LureInfoData.pDepthRate[ ( int )( Singleton< PlayerManager >.Instance.Player.CurrentEquipBassLure ) ].IsActionDivingLure == true )
				{
					// Runs once per cast, when the underwater camera is first active: places the
					// lure at its minimum action diving depth, but not below -mRayDirection.
					mCastingInfo.lurePos.y = Bass3Define.MinActionDivingDepth[(int)PlayerManager.Instance.Player.CurrentEquipBassLure];
					if( mCastingInfo.lurePos.y < -mRayDirection )
					{
						mCastingInfo.lurePos.y = -mRayDirection; 
					}
	
					//今潜っている深さに対してルアーの進行直を決める
					float depth = Mathf.Abs( Bass3Define.FastReelingFallLureDepthRate[((int)Singleton< PlayerManager >.Instance.Player.CurrentEquipBassLure)] * mWaterSurfaceDepth );	//高速リトリーブで最大水深まで沈んだ時点での水深
					// Sets the rate so that -(mDepthRate × FastRate × mWaterSurfaceDepth)
					// reproduces this y. Example: y -0.6, fast rate 0.5, depth 2 gives 0.6 / 1 =
					// 0.6.
					mDepthRate = Mathf.Abs( mCastingInfo.lurePos.y / depth );
					mInitPositionY = true;

					// どくろウットウの場合はＢＧＭを潜水状態として再生する
					if( Singleton< FishManager >.Instance.IsFighting == false )
					{
						Singleton< SoundManager >.Instance.PlayFadeBGM( "bgmUnder", SoundManager.BGMType.Primary );
					}
				}				
			}
		}
		// どくろウットウイベント以外ではルアー着水時か、使っているリグで水深が６０センチぐらいになったらダイビングカメラを呼び出す
		else if( (int)mBassLureState >= (int)BassLureState.InputButtonWait )
		{
			// At least 0.5 s must pass since the last switch, which keeps the camera from flapping
			// when the lure hovers near -0.15.
			if( cameraChangeTimer >= 0.5f )
			{
				if( transform.position.y < CameraChangePos &&
					mIsUnderWaterCamera == false &&
					Singleton< FishManager >.Instance.BiteDownWaitFlag == false										// 魚に食われたらカメラ切り替えしない
					)
				{
					Singleton< StageCameraManager >.Instance.ChangeCamera( StageCameraManager.CameraType.UnderwaterFightCamera );
					cameraChangeTimer = 0.0f;
					mIsUnderWaterCamera = true;
				}
				else if(transform.position.y > CameraChangePos &&
					mIsUnderWaterCamera == true &&
					Singleton< FishManager >.Instance.IsFighting == false
				)
				{
					//水面ならどくろウットウでもシンキングでも通常カメラに戻す
					Singleton< StageCameraManager >.Instance.ChangeCamera( StageCameraManager.CameraType.FightCamera );
					cameraChangeTimer = 0.0f;
					mIsUnderWaterCamera = false;
				}
			}
		}

		// ワイヤーのルアーの接続付近に地面にあたっているかどうか
		groundCheck();
		cameraChangeTimer += Time.deltaTime;

		// ﾊﾞｰﾁｬﾙﾊﾟﾂﾞの入力状況
		if( ( VirtualPad.Instance.getAxisY() > 0.2f ) ||
			( VirtualPad.Instance.getAxisY() < -0.2f ) )
		{
			// Axis values beyond ±0.2 count as input; smaller values are a dead zone.
			mIsVirtualPadInput = true;
		}
		else
		{
			mIsVirtualPadInput = false;
		}

		///////////////////////////////////////////////////
		// デバッグ用
		///////////////////////////////////////////////////
		if( m_DebugBassLure != null )
		{
			int currentLure = (int)mBassLureType;
			int currentLureLevel = Singleton<GameManager>.Instance.PlayerData.getLureLv( (int)currentLure );
			int currentActionType = (int)m_CurrentActionType;
			for( int i = 0; i < 3 ; ++i )
			{
				float appealRange = m_DebugBassLure.getAppealRange( currentLureLevel, currentLure, m_CurrentActionType, i );
			}
		}
	}

	private void groundCheck()
	{
		// ロングビルミノー付近に地面何回ぐらいが、反応してるかどうか
		RaycastHit hit;
		Vector3 direction = Vector3.down;
		// Starts 0.05 above the lure and 0.01 to the side, casting straight down.
		Vector3 ray_pos = new Vector3( transform.position.x + 0.01f, transform.position.y + 0.05f, transform.position.z );
		Ray ray = new Ray( ray_pos, direction );

		float rayDirection = Bass3Define.RayHitDirection;
		if( PlayerManager.Instance.getLureStateInfo().IsAction == false )
		{
			rayDirection = Bass3Define.RayHitDirection;
		}
		else
		{
			rayDirection = Bass3Define.ActionRayHitDirection;
		}

		// When the chosen range is below the lure's minimum action diving depth, the range becomes
		// the ray direction's length, 1.
		if( rayDirection < Bass3Define.MinActionDivingDepth[ ( int )( PlayerManager.Instance.Player.CurrentEquipBassLure ) ] )
		{
			rayDirection = ray.direction.magnitude;
		}
		// True when ground on mLayerMask lies within range below the ray start.
		mIsUnderGround = Physics.Raycast( ray, out hit, rayDirection, mLayerMask );

		mRayDirection = ray.direction.magnitude;

		//sceneView Display
		if(mIsUnderGround)
		{ 
			// Debug.DrawRay only shows in the editor scene view: red for a hit, blue for none.
			Debug.DrawRay(ray.origin , ray.direction, Color.red);
		}
		else
		{
			Debug.DrawRay(ray.origin , ray.direction, Color.blue);
		}

		// ルアーが藻のような塊に当たっているかどうか
		RaycastHit hit2;
		Vector3 direction2 = new Vector3( 0.0f, -1.0f,0.0f );
		Vector3 ray_pos2 = new Vector3( transform.position.x, transform.position.y + 0.05f, transform.position.z );
		Ray ray2 = new Ray( ray_pos2, direction2 );
		// Ground within 0.5 of a point 0.05 above the lure, so within about 0.45 below the lure,
		// sets this lock flag.
		mIsUnderWaterCameraLock = Physics.Raycast(ray2,out hit2,0.5f,mLayerMask);

		//sceneView Display
		if(mIsUnderWaterCameraLock)
		{ 
			Debug.DrawRay(ray2.origin ,ray2.direction, Color.red);
		}
		else
		{
			Debug.DrawRay(ray2.origin ,ray2.direction, Color.yellow);
		}

		//水深に対してのルアー技を行うかどうか
		Vector3 tmpDir = Vector3.down;
		// Casts from the water surface (y = 0) at the lure's x and z with unlimited length to
		// measure the full water depth there.
		Vector3 tmpPos = new Vector3( transform.position.x+0.01f,0f,transform.position.z );
		Ray tmpRay = new Ray( tmpPos, tmpDir );
		RaycastHit hitInfo;
		if( Physics.Raycast( tmpRay, out hitInfo, float.PositiveInfinity, mLayerMask ) )
		{
			mWaterSurfaceDepth = hitInfo.distance - Singleton< DefineTable >.Instance.LureParame.Common_HitGroundCorrection;

			// ある程度浅くなったら水深を一定値に
			if( Singleton< PlayerManager >.Instance.Player.CurrentEquipBassLure == BassLure.LureType.Floating ||
				Singleton< PlayerManager >.Instance.Player.CurrentEquipBassLure == BassLure.LureType.Thinking ||
				Singleton< PlayerManager >.Instance.Player.CurrentEquipBassLure == BassLure.LureType.Suspend ||
				Singleton< PlayerManager >.Instance.Player.CurrentEquipBassLure == BassLure.LureType.LongBuilMinnow ||
				Singleton< PlayerManager >.Instance.Player.CurrentEquipBassLure == BassLure.LureType.MetalBug ||
				Singleton< PlayerManager >.Instance.Player.CurrentEquipBassLure == BassLure.LureType.Spoon )
			{
				// Caps the depth for these six lure types. Example: a parameter of -3 with a
				// measured depth of 5 gives -5 < -3, so the depth becomes 3.
				if( -mWaterSurfaceDepth < Singleton< DefineTable >.Instance.LureParame.Common_EachMaxWaterDepth[ ( int )( PlayerManager.Instance.Player.CurrentEquipBassLure ) ].m_Parameter )
				{
					mWaterSurfaceDepth = Singleton< DefineTable >.Instance.LureParame.Common_EachMaxWaterDepth[ ( int )( PlayerManager.Instance.Player.CurrentEquipBassLure ) ].m_Parameter * -1.0f;
				}
			}
		}

		// とりあえずダイビングルアーの状態判定になればフッキ＿を出すフラグは立てる
		if( transform.position.y < -0.05f )
		{
			// Ratio of lure depth to water depth. Example: y -1 over depth 4 gives 0.25. Above
			// -0.05 it is 0.
			Singleton< PlayerManager >.Instance.getLureStateInfo().LureDivingRate = Mathf.Abs( transform.position.y / mWaterSurfaceDepth );
		}
		else
		{
			Singleton< PlayerManager >.Instance.getLureStateInfo().LureDivingRate = 0.0f;
		}
	}

	private void setupLureInfo()
	{
		// Runs once per cast in Init: copies the lure's speeds, maximum depth and appeal from the
		// depth table indexed by lure type.
		mBassLureType = PlayerManager.Instance.Player.CurrentEquipBassLure;

		mLureShapeStatus = Singleton< DefineTable >.Instance.LureParame.GetLureShapeStatus( mBassLureType );

		mLureDownSpeed = PlayerManager.Instance.LureInfoData.pDepthRate[ (int)( mBassLureType ) ].LureDownSpeed;
		mLureUpSpeed = PlayerManager.Instance.LureInfoData.pDepthRate[ (int)( mBassLureType ) ].LureUPSpeed;
		mMaxDepth = PlayerManager.Instance.LureInfoData.pDepthRate[ (int)( mBassLureType ) ].SlowReelingFallLureDepthMax;

		SplashDownAppealPoint 	= PlayerManager.Instance.LureInfoData.pDepthRate[ (int)( mBassLureType ) ].SplashDownAppealPoint;
	}

	private void splashDown()
	{
		//ルアーの位置をリセット
		GameObject currentLure = PlayerManager.Instance.CurrentEquipLure;
		// Zeroes the equipped lure model's local offset so it starts centred on this object.
		currentLure.transform.localPosition = new Vector3(0, 0, 0);

		// ルアー水中速度の呼び出し
		transform.GetComponent< BassLure >().StartRitriave();

		switch( mBassLureType )
		{
			case BassLure.LureType.Popper:
			case BassLure.LureType.TrawlingLure:
			case BassLure.LureType.Floating:
			case BassLure.LureType.Suspend:
			case BassLure.LureType.Thinking:
			case BassLure.LureType.LongBuilMinnow:
			case BassLure.LureType.Spoon:
			case BassLure.LureType.MetalBug:
				// The lure sinks 1.5 per second (below), so from y 0 it passes -0.1 after about
				// 0.07 s. The state change inside makes this block run only once.
				if( mCastingInfo.lurePos.y <= -0.1f )
				{
					//着水アピール
					Singleton<FishManager>.Instance.addAppealPoint( SplashDownAppealPoint );

					//水深フロートルアーなど最初から0.6m沈む場合と浅い場合の初期化をしている
					mWaterSurfaceDepth = 1f;
					mDepthRate = 1;
					mInitPositionY = true;

					Vector3 tmpDir = Vector3.down;
					Vector3 tmpPos = new Vector3( transform.position.x + 0.01f, 0f, transform.position.z );
					Ray tmpRay = new Ray(tmpPos, tmpDir );
					RaycastHit hitInfo;
					if( Physics.Raycast( tmpRay, out hitInfo, float.PositiveInfinity, mLayerMask ) )
					{
						mWaterSurfaceDepth = hitInfo.distance - Singleton< DefineTable >.Instance.LureParame.Common_HitGroundCorrection;
						// Same depth cap as in groundCheck.
						if( -mWaterSurfaceDepth < Singleton< DefineTable >.Instance.LureParame.Common_EachMaxWaterDepth[ ( int )( PlayerManager.Instance.Player.CurrentEquipBassLure ) ].m_Parameter )
						{
							mWaterSurfaceDepth = Singleton< DefineTable >.Instance.LureParame.Common_EachMaxWaterDepth[ ( int )( PlayerManager.Instance.Player.CurrentEquipBassLure ) ].m_Parameter * -1.0f;
						}
					}

					//MetalおよびSpoon初回沈下時の演出
					LureAnimController lureAnimController = PlayerManager.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
					// Spoon and MetalBug stop reeling, hold the wait motion at half speed, and
					// place both the casting target and the transform at the slow-reel fall depth.
					if(mBassLureType == BassLure.LureType.Spoon || mBassLureType == BassLure.LureType.MetalBug )
					{
						//Spoon初回沈下時リール巻かないフラグに変更
						PlayerManager.Instance.Player.ReelIn = false;
						
						//Spoon初回沈下時揺らすモーションをwaitに変更
						lureAnimController.changeMotion(MotionFlag.wait, null);
						
						//Spoon潜っている間だけモーションゆっくり再生
						lureAnimController.setMotionSpeed(0.5f);
						
						//Spoon着水直後からMax-3mで定位
						mCastingInfo.lurePos.y = -( mDepthRate * ( Bass3Define.SlowReelingFallLureDepthRate[(int)PlayerManager.Instance.Player.CurrentEquipBassLure] * mWaterSurfaceDepth ) );

						//ルアー位置更新
						Vector3 currentPos = transform.position;
						// mDepthRate is 1 here, so with a slow rate of 0.5 and depth 4 the lure
						// sits at -2.
						currentPos.y = -( mDepthRate * ( Bass3Define.SlowReelingFallLureDepthRate[(int)PlayerManager.Instance.Player.CurrentEquipBassLure] * mWaterSurfaceDepth ) );
						transform.position = currentPos;
						
					}
					//それ以外の早巻き可能ルアーの場合
					else
					{
						Vector3 pos = transform.position;
						mCastingInfo.lurePos.y = -( mDepthRate * ( Bass3Define.FastReelingFallLureDepthRate[(int)PlayerManager.Instance.Player.CurrentEquipBassLure] * mWaterSurfaceDepth ) );
						// The casting target uses the fast-reel rate while the transform uses the
						// slow-reel rate, so the two start at different depths.
						pos.y = -( mDepthRate * ( Bass3Define.SlowReelingFallLureDepthRate[(int)PlayerManager.Instance.Player.CurrentEquipBassLure] * mWaterSurfaceDepth ) );
						transform.position = pos;
					}

					// ルアーの見栄え
					lureAnimController.AnimatorEnabled( true );

					// Leaving SplashDown means this lure-type block will not run again this cast.
					mBassLureState = BassLureState.InputButtonWait;

					//着水時のバイブ
					GameManager.Instance.VibrationActive( DefineTable.Instance.GameParame.Vibration_SplashDown );
					Singleton< SoundManager >.Instance.PlayFadeBGM( "bgmUnder", SoundManager.BGMType.Primary );
					Singleton< StageCameraManager >.Instance.ChangeCamera( StageCameraManager.CameraType.UnderwaterFightCamera );
				}
				// Still applied on the frame of the state change, so the lure drops one more step.
				mCastingInfo.lurePos.y -= 1.5f * Time.deltaTime;	// 着水時の処理
				break;
			case BassLure.LureType.Pencil:
			case BassLure.LureType.DoublesAcmeShah:
				// 着水のアニメーション
				if( mCastingInfo.lurePos.y <= -0.01f )
				{
					//着水アピール
					Singleton<FishManager>.Instance.addAppealPoint( SplashDownAppealPoint );
					//着水時のバイブ
					GameManager.Instance.VibrationActive( DefineTable.Instance.GameParame.Vibration_SplashDown );

					mBassLureState = BassLureState.InputButtonWait;
				}
				mCastingInfo.lurePos.y -= 0.5f * Time.deltaTime;
				break;
		}
		
		// Updates the ground flags right after the splash move; Update calls groundCheck again
		// afterwards.
		groundCheck();
	}

	private void inputButtonWait()
	{
		LureAnimController lureAnimController = PlayerManager.Instance.CurrentEquipLure.GetComponent<LureAnimController>();

		// Most actions go through actionBeforeAngleAdjustment, which decides when to move on to
		// InputButtonMove.
		switch( m_CurrentActionType )
		{
		case BassLure.ActionType.None:
			// Estimates the frames needed to sink: the dive depth (at least mRayDirection) divided
			// by the per-frame sink step. Example: depth 1.5, speed 1.5, 60 fps gives 1.5 / 0.025
			// = 60 frames.
			if( Singleton< PlayerManager >.Instance.LureInfoData.pDepthRate[ ( int )( Singleton< PlayerManager >.Instance.Player.CurrentEquipBassLure ) ].IsActionDivingLure == true )
			{
				//ダイビングアクションルックームで1.0mのルアーが何フレームで沈み切るか計算
				float mRatePosY   = -Bass3Define.MinActionDivingDepth[ (int)( PlayerManager.Instance.Player.CurrentEquipBassLure ) ];
				if( mRayDirection > mRatePosY )
				{
					mRatePosY = mRayDirection; 
				}
				mLureMaxTimeDiving = mRatePosY / ( mLureDownSpeed * Time.deltaTime );
				Singleton< DebugManager >.Instance.DebugLog("mLureMaxTimeDiving" + mLureMaxTimeDiving);
			}			
			break;
		case BassLure.ActionType.LeeRingAndPause:
			// The reel and animation only start while the reel button is held, but the state
			// always advances to InputButtonMove this frame.
			if( mIsReelInButton == true )
			{
				PlayerManager.Instance.Player.ReelIn = true;

				if( PlayerManager.Instance.LureInfoData.pActionParameter[ ( int )( mBassLureType ) ].ReeringAnimationEnable == true )
				{
					lureAnimController.changeMotion( MotionFlag.reeling, null );
				}

				//リトリーブでアニメーションが止まるルアーだけアニメーションスピードを変える
				if( Bass3Define.AmountSpeedReeling[ (int)( PlayerManager.Instance.Player.CurrentEquipBassLure ) ] == true )
				{
					lureAnimController.setMotionSpeed( 1.0f );
				}
			}
			mBassLureState = BassLureState.InputButtonMove;
			break;
		case BassLure.ActionType.Twitch:
			actionBeforeAngleAdjustment( MotionFlag.twitch );
			break;
		case BassLure.ActionType.Jerk:
			actionBeforeAngleAdjustment( MotionFlag.jerking );
			break;
		case BassLure.ActionType.Dancing:
			actionBeforeAngleAdjustment( MotionFlag.dancing );
			break;
		case BassLure.ActionType.DogWalk:
			actionBeforeAngleAdjustment( MotionFlag.dogwalk );
			break;
		case BassLure.ActionType.Hopping:
			actionBeforeAngleAdjustment( MotionFlag.hopping );
			break;
		case BassLure.ActionType.LiftAndFall:
			actionBeforeAngleAdjustment( MotionFlag.lift_fall );
			break;
		case BassLure.ActionType.Search:
			actionBeforeAngleAdjustment( MotionFlag.search );
			break;
		case BassLure.ActionType.Wave:
			actionBeforeAngleAdjustment( MotionFlag.wave );
			break;
		case BassLure.ActionType.BottomBumping:
			actionBeforeAngleAdjustment( MotionFlag.bottom_bump );
			break;
		case BassLure.ActionType.Step:
			actionBeforeAngleAdjustment( MotionFlag.step );
			break;
		case BassLure.ActionType.Snake:
			actionBeforeAngleAdjustment( MotionFlag.snake );
			break;
		case BassLure.ActionType.Slalom:
			actionBeforeAngleAdjustment( MotionFlag.slalom );
			break;
		case BassLure.ActionType.Flash:
			actionBeforeAngleAdjustment( MotionFlag.flash );
			break;
		case BassLure.ActionType.Dive:
			actionBeforeAngleAdjustment( MotionFlag.dive );
			break;
		case BassLure.ActionType.Jigging:
			actionBeforeAngleAdjustment( MotionFlag.jigging );
			break;
		case BassLure.ActionType.Tornado:
			actionBeforeAngleAdjustment( MotionFlag.tornado );
			break;
		default:
			// Unlisted actions go straight to the move state.
			mBassLureState = BassLureState.InputButtonMove;
			break;
		}
	}

	private void inputButtonMove()
	{
		switch( m_CurrentActionType )
		{
		// Non-fall lures stop reeling and go back to waiting; fall lures pass through
		// FastRitriaveReset to resume a fast retrieve.
		case BassLure.ActionType.None:
			//fallLure用の早巻き
			if( Bass3Define.IsFallLure[( int )PlayerManager.Instance.Player.CurrentEquipBassLure] == false )
			{
				//フォールルアー以外はアクションが無くなり通常時は巻かないようにする
				PlayerManager.Instance.Player.ReelIn = false;
				mBassLureState = BassLureState.InputButtonWait;
			}
			//フォールルアーの場合は
			else
			{
				mBassLureState = BassLureState.FastRitriaveReset;
			}
			break;
		case BassLure.ActionType.LeeRingAndPause:
			// On button release the lure poses, or waits if it has no posing motion. The action
			// becomes None, so the next frame takes the None branch above.
			if( mIsReelInButton == false )
			{
				if( PlayerManager.Instance.LureInfoData.pActionParameter[ ( int )( mBassLureType ) ].ReeringAnimationEnable == true )
				{
					LureAnimController lureAnimController = PlayerManager.Instance.CurrentEquipLure.GetComponent<LureAnimController>();


					if( PlayerManager.Instance.LureInfoData.pActionParameter[ ( int )( mBassLureType ) ].PosingAnimationEnable == true )
					{
						lureAnimController.changeMotion( MotionFlag.posing, null );
					}
					// posingがモーションに無い場合はWaitに入れる
					else
					{
						lureAnimController.changeMotion( MotionFlag.wait, null );
					}
				}
				m_CurrentActionType = BassLure.ActionType.None;
			}
			break;
		case BassLure.ActionType.Twitch:
			moveAction( MotionFlag.twitch );
			break;
		case BassLure.ActionType.Jerk:
			moveAction( MotionFlag.jerking );
			break;
		case BassLure.ActionType.Dancing:
			moveAction( MotionFlag.dancing );
			break;
		case BassLure.ActionType.DogWalk:
			moveAction( MotionFlag.dogwalk );
			break;
		case BassLure.ActionType.Hopping:
			moveAction( MotionFlag.hopping );
			break;
		case BassLure.ActionType.LiftAndFall:
			moveAction( MotionFlag.lift_fall );
			break;
		case BassLure.ActionType.Search:
			moveAction( MotionFlag.search );
			break;
		case BassLure.ActionType.Wave:
			moveAction( MotionFlag.wave );
			break;
		case BassLure.ActionType.BottomBumping:
			moveAction( MotionFlag.bottom_bump );
			break;
		case BassLure.ActionType.Step:
			moveAction( MotionFlag.step );
			break;
		case BassLure.ActionType.Snake:
			moveAction( MotionFlag.snake );
			break;
		case BassLure.ActionType.Slalom:
			moveAction( MotionFlag.slalom );
			break;
		case BassLure.ActionType.Flash:
			moveAction( MotionFlag.flash );
			break;
		case BassLure.ActionType.Dive:
			moveAction( MotionFlag.dive );
			break;
		case BassLure.ActionType.Jigging:
			moveAction( MotionFlag.jigging );
			break;
		case BassLure.ActionType.Tornado:
			moveAction( MotionFlag.tornado );
			break;
		}
		// Only a reel-and-pause retrieve keeps the held-button flag; any other action clears it
		// every frame.
		if( m_CurrentActionType != BassLure.ActionType.LeeRingAndPause )
		{
			mIsReelInButton = false;
		}
	}

	private void retrieveWait()
	{
		// Retrieve-wait movement only applies when no action is running; the tilt weight below
		// still grows either way.
		if( PlayerManager.Instance.getLureStateInfo().IsAction == false )
		{
			bool isFightCameraActive = false;
			switch( mBassLureType )
			{ 
				case BassLure.LureType.Pencil:
				case BassLure.LureType.DoublesAcmeShah:
					// Top-water lures ripple every 1.25 s while at or above -0.005, and bob on the
					// surface.
					RippleEffect( 1.25f, -0.005f );
					lureActTopWater ( 0, 0.002f );
					break;
				case BassLure.LureType.Popper:
				case BassLure.LureType.TrawlingLure:
					if( Singleton< StageCameraManager >.Instance.IsCameraActive( StageCameraManager.CameraType.FightCamera ) )
					{
						RippleEffect( 1.25f, 0.0f );
						lureActTopWater( 0, 0.002f );
					}
					// Early in a wait (counter at or below 30), a nose-down lure pitches back up
					// at the Return speed. eulerAngles.x is mapped from 0–360 to a signed angle,
					// so 350 reads as -10.
					if( mLureCount <= 30.0f )
					{
						float rotateX = ( ( transform.eulerAngles.x > 180.0f ) ? ( transform.eulerAngles.x - 360.0f ) : ( transform.eulerAngles.x ) ) ;
						if( rotateX <= 0 )
						{
							transform.eulerAngles += new Vector3( mRotationSpeedX[ (int)( RotationSpeedX.Return ),(int)( mBassLureType ) ] * Time.deltaTime, 0.0f, 0.0f );
						}
					}
					break;
				case BassLure.LureType.Floating:
				case BassLure.LureType.Suspend:
					if( Singleton< StageCameraManager >.Instance.IsCameraActive( StageCameraManager.CameraType.FightCamera ) )
					{
						RippleEffect( 1.25f, 0.0f );
						
						lureActTopWater ( 0, 0.002f );
					}
					// Drives mDepthRate toward 1: below 1 it rises at down speed over depth per
					// second, above 1 it falls ten times slower, and it clamps at 1. Example:
					// speed 0.5, depth 2 gives 0.25 per second, so 0.5 to 1 takes 2 s.
					if( mDepthRate < 1 )
					{
						mDepthRate += ( mLureDownSpeed / mWaterSurfaceDepth ) * Time.deltaTime;
						if( mDepthRate > 1 )
						{
							mDepthRate = 1;
						}
					}
					else if( mDepthRate > 1 )
					{
						mDepthRate -= 0.1f * ( mLureDownSpeed / mWaterSurfaceDepth ) * Time.deltaTime;
						if( mDepthRate < 1 )
						{
							mDepthRate = 1;
						}
					}
					
					// The target depth follows the rate: -(rate × fast-reel fraction × water
					// depth).
					mCastingInfo.lurePos.y = -( mDepthRate * ( Bass3Define.FastReelingFallLureDepthRate[(int)PlayerManager.Instance.Player.CurrentEquipBassLure] * mWaterSurfaceDepth ) );
					break;

				case BassLure.LureType.Thinking:
				case BassLure.LureType.LongBuilMinnow:
					if( Singleton< StageCameraManager >.Instance.IsCameraActive( StageCameraManager.CameraType.FightCamera ) )
					{
						RippleEffect( 1.25f, 0.0f );

						lureActTopWater ( 0, 0.002f );
					}

					if( mLureCount <= 30.0f )
					{
						float rotateX = ( ( transform.eulerAngles.x > 180.0f ) ? ( transform.eulerAngles.x - 360.0f ) : ( transform.eulerAngles.x ) );
						if( rotateX <= -0f )
						{
							transform.eulerAngles += new Vector3( mRotationSpeedX[ (int)( RotationSpeedX.Return ),(int)( mBassLureType ) ] * Time.deltaTime, 0.0f, 0.0f );
						}
					}
					break;

				// Same convergence as Floating, but with the slow-reel depth fraction and no
				// ripples.
				case BassLure.LureType.Spoon:
				case BassLure.LureType.MetalBug:
					if( mDepthRate < 1 )
					{
						mDepthRate += ( mLureDownSpeed / mWaterSurfaceDepth ) * Time.deltaTime;
						if( mDepthRate > 1 )
						{
							mDepthRate = 1;
						}
					}
					else if( mDepthRate > 1 )
					{
						mDepthRate -= 0.1f * ( mLureDownSpeed / mWaterSurfaceDepth ) * Time.deltaTime;
						if( mDepthRate < 1 )
						{
							mDepthRate = 1;
						}
					}
					
					mCastingInfo.lurePos.y = -( mDepthRate * ( Bass3Define.SlowReelingFallLureDepthRate[(int)PlayerManager.Instance.Player.CurrentEquipBassLure] * mWaterSurfaceDepth ) );
					break;
			}
			// The counter decays 60 per second down to 0; from 100 it drops below 30 in about 1.17
			// s.
			mLureCount -= 60.0f * Time.deltaTime;
			if( mLureCount < 0.0f )
			{
				mLureCount = 0.0f;
			}
		}
		// Tilt weight grows 0.4 per second to 1, so 0 to full takes 2.5 s.
		mRotationAxisYZPower += 0.4f * Time.deltaTime;

		if( mRotationAxisYZPower >= 1.0f )
		{
			mRotationAxisYZPower = 1.0f;
		}
		divingMarginCheck();
		// Marks the fall phase; fall lures also drop their fast-retrieve flag while waiting.
		mIsFall = true;
		if( Bass3Define.IsFallLure[( int )PlayerManager.Instance.Player.CurrentEquipBassLure] == true )
		{
			PlayerManager.Instance.getLureStateInfo().IsFastRitriave = false;
		}
	}

	private void retrieveMove()
	{
		if( PlayerManager.Instance.getLureStateInfo().IsAction == false )
		{
			float rodDepth = mMaxDepth;
			float angleDepth = mMaxDepth;
			
			// 当たり判定系判定
			bool isDiving = false;
			switch( mBassLureType )
			{
			// Top-water lures throw spray every 0.5 s and rise back toward the surface at their up
			// speed whenever below 0.
			case BassLure.LureType.Pencil:
			case BassLure.LureType.DoublesAcmeShah:
				UndertowEffect();
				if( mCastingInfo.lurePos.y <= 0.0f )
				{
					mCastingInfo.lurePos.y += mLureUpSpeed * Time.deltaTime;
				}
				break;
			// 一定の位置まで回転させる
			case BassLure.LureType.Popper:
			case BassLure.LureType.TrawlingLure:
				if( PlayerManager.Instance.getLureStateInfo().IsAction == false )
				{
					// Within 8 units of the boat the near-distance speed is fixed once per cast.
					// Example: y -1 gives 0.5, while y -2 gives 1, capped to 0.8.
					if( mPlayer.getBoatToLureDistance() <= 8.0f )
					{
						if( mIsDepthCalculation == false )
						{
							mLureNearDistanceSpeed = Mathf.Abs( mCastingInfo.lurePos.y/2 );
							if( mLureNearDistanceSpeed >= 0.8f )
							{
								mLureNearDistanceSpeed = 0.8f;
							}
							mIsDepthCalculation = true;
						}
						float rotateX = ( ( transform.eulerAngles.x > 180.0f ) ? ( transform.eulerAngles.x - 360.0f ) : ( transform.eulerAngles.x ) );
					}
					UnderwaterFightCamera underwaterCam = ( UnderwaterFightCamera )Singleton< StageCameraManager >.Instance.GetCameraBase( StageCameraManager.CameraType.UnderwaterFightCamera );
					if( underwaterCam != null && underwaterCam.gameObject.activeSelf == true && Singleton< PlayerManager >.Instance.LureInfoData.pDepthRate[ ( int )( Singleton< PlayerManager >.Instance.Player.CurrentEquipBassLure ) ].IsActionDivingLure == true )
					{
						isDiving = true;
					}				
				}
				break;
			// Near the boat only the near speed is fixed. Farther out, reeling sinks the lure at
			// its down speed until m_ratePosY, and after 0.2 s of moving the nose tilts down to
			// its limit.
			case BassLure.LureType.Floating:
			case BassLure.LureType.Suspend:
				if( mPlayer.getBoatToLureDistance() <= 8.0f )
				{
					if( mIsDepthCalculation == false )
					{
						mLureNearDistanceSpeed = Mathf.Abs( mCastingInfo.lurePos.y/2 );
						if( mLureNearDistanceSpeed >= 0.8f )
						{
							mLureNearDistanceSpeed = 0.8f;
						}
						mIsDepthCalculation = true;
					}
				}
				else
				{
					UnderwaterFightCamera underwaterCam = ( UnderwaterFightCamera )Singleton< StageCameraManager >.Instance.GetCameraBase( StageCameraManager.CameraType.UnderwaterFightCamera );
					if( underwaterCam != null && underwaterCam.gameObject.activeSelf == true && Singleton< PlayerManager >.Instance.LureInfoData.pDepthRate[ ( int )( Singleton< PlayerManager >.Instance.Player.CurrentEquipBassLure ) ].IsActionDivingLure == true )
					{
						isDiving = true;
					}

					if( PlayerManager.Instance.Player.ReelIn == true && 
						isDiving == false && 
						mCastingInfo.lurePos.y >= m_ratePosY )
					{
						mCastingInfo.lurePos.y -= mLureDownSpeed * Time.deltaTime;
					}

					if( mLureCount >= 30.0f )
					{
						float rotateX = ( ( transform.eulerAngles.x > 180.0f ) ? ( transform.eulerAngles.x - 360.0f ) : ( transform.eulerAngles.x ) ) ;
						if( rotateX >= mLimitRotationAxisX[ (int)( mBassLureType ) ] )
						{
							transform.eulerAngles -= new Vector3( mRotationSpeedX[ (int)( RotationSpeedX.Insidious ),(int)( mBassLureType ) ] * Time.deltaTime, 0.0f, 0.0f );
						}
					}
				}
				// In diving mode the rate rises toward 1 and y closes 10% of the gap to the target
				// each frame. Example: a gap of 1 leaves 0.9, then 0.81.
				if( isDiving == true )
				{
					//水中に合わせて深度を調整する
					if( mDepthRate <= 1 )
					{
						mDepthRate += ( mLureDownSpeed / mWaterSurfaceDepth ) * Time.deltaTime;
						if( mDepthRate > 1 )
						{
							mDepthRate = 1;
						}
					}
					float calcPos = -( mDepthRate * Bass3Define.FastReelingFallLureDepthRate[ (int)( PlayerManager.Instance.Player.CurrentEquipBassLure ) ] * mWaterSurfaceDepth );
					mCastingInfo.lurePos.y += ( calcPos - mCastingInfo.lurePos.y )*0.1f;
				}
				break;
			case BassLure.LureType.Thinking:
			case BassLure.LureType.LongBuilMinnow:

				// While reeling, a ray along the lure's local down axis measures the distance to
				// the ground for the bottom-knocking behaviour.
				if( PlayerManager.Instance.Player.ReelIn == true )
				{
					RaycastHit hit;
					Ray ray = new Ray( transform.position, -transform.up );
					Physics.Raycast( ray,out hit,float.PositiveInfinity,mLayerMask );

					UnderwaterFightCamera underwaterCam = ( UnderwaterFightCamera )Singleton< StageCameraManager >.Instance.GetCameraBase( StageCameraManager.CameraType.UnderwaterFightCamera );
					if( underwaterCam != null && underwaterCam.gameObject.activeSelf == true && Singleton< PlayerManager >.Instance.LureInfoData.pDepthRate[ ( int )( Singleton< PlayerManager >.Instance.Player.CurrentEquipBassLure ) ].IsActionDivingLure == true )
					{
						isDiving = true;
					}
					if( mIsDeepCrankKnockStart == false )
					{
						// Before first contact the lure sinks until within 0.1 of the ground.
						if( hit.distance <= 0.1f )
						{
							mIsDeepCrankKnockStart = true;
						}
						else if( mCastingInfo.lurePos.y >= m_ratePosY && isDiving == false )
						{
							mCastingInfo.lurePos.y -= mLureDownSpeed * Time.deltaTime;
						}
					}
					else
					{
						// After contact, hysteresis keeps the lure bouncing: within 0.05 it rises,
						// beyond 0.2 it sinks, at 0.2 per second both ways.
						if( hit.distance <= 0.05f )
						{
							if( mIsDeepCrankKnockUp == false )
							{
								mIsDeepCrankKnockUp = true;
							}
						}
						else if( hit.distance >= 0.2f ) 
						{
							if( mIsDeepCrankKnockUp == true )
							{
								mIsDeepCrankKnockUp = false;
							}
						}
						
						if( mIsDeepCrankKnockUp == true )
						{
							mCastingInfo.lurePos.y += 0.2f * Time.deltaTime;
						}
						else
						{
							mCastingInfo.lurePos.y -= 0.2f * Time.deltaTime;
						}
					}

					if( mLureCount >= 30.0f )
					{
						float rotateX = ( ( transform.eulerAngles.x > 180.0f ) ? ( transform.eulerAngles.x - 360.0f ) : ( transform.eulerAngles.x ) ) ;
						if( rotateX >= mLimitRotationAxisX[ (int)( mBassLureType ) ] )
						{
							transform.eulerAngles -= new Vector3( mRotationSpeedX[ (int)( RotationSpeedX.Insidious ),(int)( mBassLureType ) ] * Time.deltaTime, 0.0f, 0.0f );
						}
					}
				}
				if( isDiving == true )
				{
					//深さを深度に合わせる
					if( mDepthRate <= 1 )
					{
						mDepthRate += ( mLureDownSpeed / mWaterSurfaceDepth ) * Time.deltaTime;
					}
					float calcPos = -( mDepthRate * Bass3Define.FastReelingFallLureDepthRate[ (int)( PlayerManager.Instance.Player.CurrentEquipBassLure ) ] * mWaterSurfaceDepth );
					mCastingInfo.lurePos.y += ( calcPos - mCastingInfo.lurePos.y )*0.1f;
				}
				break;
			case BassLure.LureType.Spoon:
			case BassLure.LureType.MetalBug:
				{
					UnderwaterFightCamera underwaterCam = ( UnderwaterFightCamera )Singleton< StageCameraManager >.Instance.GetCameraBase( StageCameraManager.CameraType.UnderwaterFightCamera );
					// Spoon and MetalBug count as diving only once they are also at or below
					// m_ratePosY.
					if( underwaterCam != null && underwaterCam.gameObject.activeSelf == true && Singleton< PlayerManager >.Instance.LureInfoData.pDepthRate[ ( int )( Singleton< PlayerManager >.Instance.Player.CurrentEquipBassLure ) ].IsActionDivingLure == true && mCastingInfo.lurePos.y <= m_ratePosY )
					{
						isDiving = true;
					}				
				}

				if( PlayerManager.Instance.Player.ReelIn == true && 
					isDiving == false &&
					mCastingInfo.lurePos.y >= m_ratePosY )
				{
					mCastingInfo.lurePos.y -= mLureDownSpeed * Time.deltaTime;
				}

				// Moves these lures toward their fast-reel fall depth.
				fallLureTargetMove();

				break;
			}
			// Rises 150 per second up to 100; after 0.2 s the nose-down tilt above is allowed.
			mLureCount += 150.0f * Time.deltaTime;
			if( mLureCount > 100.0f )
			{
				mLureCount = 100.0f;
			}

			// 移動時ルアーを傾ける
			if( PlayerManager.Instance.getLureStateInfo().IsAction == false )
			{
				mRotationAxisYZPower += 0.4f * Time.deltaTime;

				if( mRotationAxisYZPower >= 1.0f )
				{
					mRotationAxisYZPower = 1.0f;
				}
			}
			// アクション時ルアーを戻す
			else
			{
				mRotationAxisYZPower -= 1.2f * Time.deltaTime;
				if( mRotationAxisYZPower <= 0.0f )
				{
					mRotationAxisYZPower = 0.0f;
				}
			}
		}
		else
		{
			// During an action the tilt weight falls 1.2 per second, so from 1 to 0 takes about
			// 0.83 s.
			mRotationAxisYZPower -= 1.2f * Time.deltaTime;
			if( mRotationAxisYZPower <= 0.0f )
			{
				mRotationAxisYZPower = 0.0f;
			}
		}

		// Fall lures are flagged as fast-retrieving while moving, the opposite of retrieveWait.
		divingMarginCheck();
		mIsFall = false;
		if( Bass3Define.IsFallLure[( int )PlayerManager.Instance.Player.CurrentEquipBassLure] == true )
		{
			PlayerManager.Instance.getLureStateInfo().IsFastRitriave = true;
		}
	}

	private void LateUpdate()
	{
		// LateUpdate runs after every Update in the frame, so a flag raised during Update stays
		// true only for the rest of that frame.
		if( PlayerManager.Instance.LureMoveAfterPosCalcFlag == true )
		{
			PlayerManager.Instance.LureMoveAfterPosCalcFlag = false;
		}
	}

	// ダイビング深度カメラを切替判定
	private bool LureTargetcalc()
	{
		// True when some table row with both bounds set (not -1) has Min < mLureMaxTimeDiving ≤
		// Max and the frame count has reached that row's Flame. Example: Min 20, Max 40, Flame 30
		// and an estimate of 30 gives true from frame 30.
		bool isChange = false;
		int lureFrameParamNum = Singleton< GameManager >.Instance.m_LureDivingFlame.getLureFlameInfoTbl().Length;
		for( int num = 0; num < lureFrameParamNum; ++num )
		{
			if( Singleton< GameManager >.Instance.m_LureDivingFlame.getLureFlameInfoTbl(num).FlameMaxParam != -1 && 
				Singleton< GameManager >.Instance.m_LureDivingFlame.getLureFlameInfoTbl(num).FlameMinParam != -1 && 
				Singleton< GameManager >.Instance.m_LureDivingFlame.getLureFlameInfoTbl(num).FlameMaxParam >= mLureMaxTimeDiving && 
				Singleton< GameManager >.Instance.m_LureDivingFlame.getLureFlameInfoTbl(num).FlameMinParam < mLureMaxTimeDiving && 
				mLureNowTimeDiving >= Singleton< GameManager >.Instance.m_LureDivingFlame.getLureFlameInfoTbl(num).Flame )
			{
				isChange = true;
			}
		}
		return isChange;
	}

	private void fallLureTargetMove()
	{
		// ルアー位置の目標ベクトルを作って、その方向にルアーを追従させる
		Vector3 targetPos = mCastingInfo.lurePos;
		targetPos.y = -Bass3Define.FastReelingFallLureDepthRate[ (int)( PlayerManager.Instance.Player.CurrentEquipBassLure ) ] * mWaterSurfaceDepth;

		Vector3 dir = targetPos - mCastingInfo.lurePos;
		dir.Normalize();
		
		// Hysteresis: movement stops within 0.05 of the target and only restarts after drifting
		// 0.5 away. It moves at 0.25 units per second.
		if( Vector3.Distance( targetPos, mCastingInfo.lurePos ) <= 0.05f && 
			mIsMoveComp == false )
		{
			mIsMoveComp = true;
		}
		else if( Vector3.Distance( targetPos, mCastingInfo.lurePos ) >= 0.5f ) 
		{
			mIsMoveComp = false;
		}
		if( mIsMoveComp == false )
		{
			mCastingInfo.lurePos += dir * 0.25f * Time.deltaTime;
		}
	}

	public void EffectsInit()
	{
		// Calls NowDestroy on each DestroyEffectTimer found on this object or its children.
		DestroyEffectTimer[] destroyTimers = this.GetComponentsInChildren<DestroyEffectTimer> ();
		for( int i = 0; i < destroyTimers.Length; ++i )
		{
			destroyTimers[i].NowDestroy();
		}
	}

	private void actionBeforeAngleAdjustment( MotionFlag motionFlag )
	{
		// The action's target depth starts at the lure's minimum action diving depth and is
		// clamped at the end of this method.
		m_ratePosY = Bass3Define.MinActionDivingDepth[ (int)( PlayerManager.Instance.Player.CurrentEquipBassLure ) ];

		mIsActionLock = true;
		if( Singleton< PlayerManager >.Instance.LureInfoData.pDepthRate[ ( int )( PlayerManager.Instance.Player.CurrentEquipBassLure ) ].IsActionDivingLure == false )
		{
			// Non-diving lures count as acting at once; diving lures only once they reach depth.
			mLureStateInfo.IsAction = true;
		}

		LureAnimController lureAnimController = PlayerManager.Instance.CurrentEquipLure.GetComponent<LureAnimController>();

		//リトリーブでアニメーションが止まるルアーだけアニメーションスピードを変える
		if( Bass3Define.AmountSpeedReeling[ (int)( PlayerManager.Instance.Player.CurrentEquipBassLure ) ] == true )
		{
			lureAnimController.setMotionSpeed( 1.0f );
		}

		//ルアーにより動作完了条件を変更する
		switch( (int)PlayerManager.Instance.Player.CurrentEquipBassLure )
		{
		// Suspend pitches up at 400° per second until its signed pitch reaches 0, then starts the
		// motion. Example: from -30 it takes about 0.075 s.
		case (int)BassLure.LureType.Suspend:
			// 浮上・回転
			// ルアーの回転完了判定
			transform.eulerAngles += new Vector3( 400f, 0.0f, 0.0f ) * Time.deltaTime;
			
			float rotateX = ( ( transform.eulerAngles.x > 180.0f ) ? ( transform.eulerAngles.x - 360.0f ) : ( transform.eulerAngles.x ) ) ;
			if( rotateX >= 0.0f )
			{
				lureAnimController.changeMotion( motionFlag,transform );
				mBassLureState = BassLureState.InputButtonMove;
			}
			break;
		default:
			// 他ルアー
			if( Singleton< PlayerManager >.Instance.LureInfoData.pDepthRate[ ( int )( PlayerManager.Instance.Player.CurrentEquipBassLure ) ].IsActionDivingLure == true )
			{
				bool isActionEnd = false;
				if( PlayerManager.Instance.CastingInfo.lurePos.y <= m_ratePosY )
				{
					isActionEnd = true;
				}
				
				if( isActionEnd == true )
				{
					PlayerManager.Instance.Player.ReelIn = false;

					lureAnimController.changeMotion( motionFlag,transform );
					mIsDivingActionWait = false;
					mLureStateInfo.IsAction = true;
					mBassLureState = BassLureState.InputButtonMove;
				}
				else
				{
					// 水深4mぐらいで設定する
					m_ratePosY = Bass3Define.MinActionDivingDepth[ (int)( PlayerManager.Instance.Player.CurrentEquipBassLure ) ];

					mIsDivingActionWait = true;
					PlayerManager.Instance.Player.ReelIn = true;
					mBassLureState = BassLureState.DepthDivingWait;
				}
			}
			else
			{
				lureAnimController.changeMotion( motionFlag, transform );
				mBassLureState = BassLureState.InputButtonMove;
			}
			break;
		}

		//水深よりh酷好い場合
		if( -mRayDirection > m_ratePosY )
		{
			m_ratePosY = -( mRayDirection - 0.05f ); 
		}
	}

	private void moveAction( MotionFlag motionFlag )
	{
		// Runs every frame of an active action in InputButtonMove, starting the motion or
		// detecting its end.
		LureAnimController lureAnimController = PlayerManager.Instance.CurrentEquipLure.GetComponent<LureAnimController>();

		mIsActionLock = true;

		// ダイビング中に潜らかになるモード
		if( Singleton< PlayerManager >.Instance.LureInfoData.pDepthRate[ ( int )( PlayerManager.Instance.Player.CurrentEquipBassLure ) ].IsActionDivingLure == true )
		{
			bool isActionEnd = false;
			if( Singleton< PlayerManager >.Instance.CastingInfo.lurePos.y <= m_ratePosY )
			{
				isActionEnd = true;
			}

			if( isActionEnd == true )
			{
				mIsDivingActionWait = false;
			}
			else
			{
				// 水深4mぐらいで設定する
				m_ratePosY = Bass3Define.MinActionDivingDepth[ (int)( PlayerManager.Instance.Player.CurrentEquipBassLure ) ];
				if( mIsActionLock == false )
				{
					mIsDivingActionWait = true;
					mBassLureState = BassLureState.DepthDivingWait;
				}
			}
		}

		// Reeling stops while the action plays. If the motion has ended, the lure returns to
		// posing or waiting. With the interrupt flag set it resumes a held-reel retrieve,
		// otherwise the action becomes None.
		if( mIsDivingActionWait == false )
		{
			PlayerManager.Instance.Player.ReelIn = false;
			// すでにアクション中の場合は1 モーション再生完了の場合の終了
			if( mLureStateInfo.IsAction == true )
			{
				if( lureAnimController.isEndAnimation() == true )
				{
					//waitに戻す
					if( PlayerManager.Instance.LureInfoData.pActionParameter[ ( int )( mBassLureType ) ].PosingAnimationEnable == true )
					{
						lureAnimController.changeMotion( MotionFlag.posing, null );
					}
					else
					{
						lureAnimController.changeMotion( MotionFlag.wait, null );
					}
					
					// 中断動作以外で終了した場合のみに、リトリーブモードに戻る  trueはロングビルミノー、フロート、コースレルアー
					if( mIsInterruptAction == true )
					{
						actionReset ();
						
						actionToRitrieve();
					}
					else
					{
						actionReset ();

						m_CurrentActionType = BassLure.ActionType.None;
					}
					// Restarting the counter at 0 means a later retrieve needs 0.2 s of moving
					// before the nose tilts.
					mLureCount = 0f;

					// フォールルアーの場合はアクション終了にフォールの状態に戻る。
					if( Bass3Define.IsFallLure[ ( int )PlayerManager.Instance.Player.CurrentEquipBassLure ] == true )
					{
						// After a 0.1 s delay, Invoke calls FallActionAfter by name, which must
						// stay in sync with that method's name.
						Invoke( "FallActionAfter", 0.1f );
					}
				}
			}
			else
			{
				// 0 アクションが始まってない場合の開始
				mLureStateInfo.IsAction = true;
				mIsInterruptAction = true;
				lureAnimController.changeMotion( motionFlag, transform );
			}
		}

		//水深よりh酷好い場合
		if( -mRayDirection > m_ratePosY )
		{
			m_ratePosY = -( mRayDirection - 0.05f ); 
		}
	}

	private void depthDivingWait()
	{
		// Keeps the retrieve movement running so the lure keeps sinking while it waits for depth.
		retrieveMove();

		mIsActionLock = true;

		if( PlayerManager.Instance.CastingInfo.lurePos.y <= m_ratePosY )
		{
			// 水深4mぐらいで設定する
			m_ratePosY = Bass3Define.MinActionDivingDepth[ (int)( PlayerManager.Instance.Player.CurrentEquipBassLure ) ];
			
			// On reaching depth it returns to the move state with the wait flag set; moveAction
			// clears that flag the next frame once it sees the lure at depth.
			mIsDivingActionWait = true;
			mBassLureState = BassLureState.InputButtonMove;

			//水深よりh酷好い場合
			if( -mRayDirection > m_ratePosY )
			{
				m_ratePosY = -( mRayDirection - 0.05f ); 
			}
		}
	}

	void FallActionAfter()
	{
		// Restores the reeling motion and ends the action, so the fall lure resumes its retrieve
		// animation.
		LureAnimController lureAnimController = PlayerManager.Instance.CurrentEquipLure.GetComponent<LureAnimController>();

		lureAnimController.changeMotion( MotionFlag.reeling, null );

		PlayerManager.Instance.getLureStateInfo().IsAction = false;
	}

	private void actionReset()
	{
		// Zeroed timers make the next ripple and spray wait their full interval.
		mLureRotationTimer = 0.0f;
		mRotationAxisYZPower = 0.0f;
		mUndertowAppearTimer = 0.0f;
		mDoubleSwisherSplashTimer = 0.0f;
		mRippleTimer = 0.0f;
	}

	private void actionToRitrieve()
	{
		// Switches to a held-button reel-and-pause retrieve, which continues until
		// setIsReelInButton(false) is called.
		mIsInterruptAction = false;

		mIsReelInButton = true;
		PlayerManager.Instance.Player.ReelIn = true;

		m_CurrentActionType = BassLure.ActionType.LeeRingAndPause;
		mBassLureState = BassLureState.InputButtonMove;
	}

	private void UndertowEffect()
	{
		// Every 0.5 s spawns spray on this object, turned to its axes and nudged slightly up and
		// forward.
		if( mUndertowAppearTimer >= 0.5f )
		{
			GameObject effect = Singleton< EffectManager >.Instance.callEffect( EffectManager.EffectType.Spray00,gameObject );
			effect.transform.localEulerAngles = new Vector3( 0,0,0 );
			effect.transform.localPosition += new Vector3( 0.0f,0.01f,0.02f );
			mUndertowAppearTimer = 0.0f;
		}
		mUndertowAppearTimer += Time.deltaTime;
	}

	/// <summary>
	/// Starts above any delay used, so the first ripple fires on the first call.
	/// </summary>
	float mRippleTimer = 10f;
	private void RippleEffect( float delayTime, float apperHeight = 0.0f )
	{
		// The timer keeps growing while the lure is submerged, so a ripple fires as soon as it
		// resurfaces.
		if( mRippleTimer >= delayTime )
		{
			//沈んでいるときは波紋エフェクトを抑止
			if( transform.position.y >= apperHeight )
			{
				GameObject currentLure = PlayerManager.Instance.CurrentEquipLure;
				Vector3 lurePosZ = new Vector3(currentLure.transform.localPosition.x, currentLure.transform.localPosition.y + 0.0065f, currentLure.transform.localPosition.z + 0.025f);
				
				GameObject effect = Singleton< EffectManager >.Instance.callEffect( EffectManager.EffectType.Ripple, currentLure);
				effect.transform.localPosition = lurePosZ;
				
				// Unparenting leaves the ripple where it spawned instead of following the lure.
				effect.transform.parent = null;
				
				mRippleTimer = 0.0f;
			}
		}
		mRippleTimer += Time.deltaTime;
	}

	private void lureReset()
	{
		//アクションで角度が変わるのでリセット
		transform.localEulerAngles	= new Vector3(0f, 0f, 0f);

		cameraChangeTimer		= 0.0f;
		mLureRotationTimer 		= 0f;
		// With the 1.25 s ripple delay, a timer of 2 makes the first ripple after a reset fire at
		// once.
		mRippleTimer			= mRippleTimer = 2.0f;;
		// Depth convergence restarts from the surface on the next wait.
		mDepthRate				= 0.0f;
		mPreHeight 				= 0.0f;

		mIsDepthCalculation		= false;
		mIsActionLock 			= false;
		mIsDeepCrankKnockStart	= false;
		mIsDeepCrankKnockUp		= false;
		mIsDivingActionWait		= false;
		mIsMoveComp				= false;

		m_CurrentActionType 	= BassLure.ActionType.None;
		PlayerManager.Instance.Player.ReelIn = false;
		if( Bass3Define.IsFallLure[ ( int )PlayerManager.Instance.Player.CurrentEquipBassLure ] == true )
		{
			PlayerManager.Instance.getLureStateInfo().IsFastRitriave = false;
		}

		//アニメ[ション速度を元に戻す
		LureAnimController lureAnimController = PlayerManager.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
		// Undoes the half-speed motion set during Spoon and MetalBug sinking or fast retrieve.
		lureAnimController.setMotionSpeed( 1.0f );
	}

	/// <summary>
	/// フォールルアーに早巻きを行うリセット
	/// </summary>
	private void faseRitriaveReset()
	{
		// Turns reeling back on; lures whose animation depends on reeling play at half speed.
		PlayerManager.Instance.Player.ReelIn = true;
		LureAnimController lureAnimController = PlayerManager.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
		if( Bass3Define.AmountSpeedReeling[ (int)( PlayerManager.Instance.Player.CurrentEquipBassLure ) ] == true )
		{
			lureAnimController.setMotionSpeed( 0.5f );
		}
		// Rebases the rate on the slow-reel depth so the wait-state convergence continues from the
		// current y. Example: y -1, depth 4, slow fraction 0.5 gives 0.5.
		mDepthRate			= Mathf.Abs( mCastingInfo.lurePos.y / ( mWaterSurfaceDepth * Bass3Define.SlowReelingFallLureDepthRate[ ( int )( PlayerManager.Instance.Player.CurrentEquipBassLure ) ] ) );
		mIsMoveComp			= false;
		
		mBassLureState = BassLureState.InputButtonWait;
	}
	
	public void setLureStateInputWait()
	{
		// Forces the wait state without changing the current action.
		mBassLureState = BassLureState.InputButtonWait;
	}

	private void lureActTopWater ( float posY , float rate = 0.002f )
	{
		// 着水5cm前あたりで表面のちゃぷちゃぷ処理に入る。
		if ( mCastingInfo.lurePos.y < posY )
		{
			mLureActWaveVal += 0.1f;
			if ( mLureActWaveVal > 1.0f )
			{
				mLureActWaveVal = 1.0f;
			}
		}

		// The phase advances 30 per second over a 50-unit period, one wave about every 1.67 s,
		// with a per-frame offset of at most 0.00075.
		mWaveTimer += 30f * Time.deltaTime;
		mCastingInfo.lurePos.y += Mathf.Sin( ( mWaveTimer % 50 ) * 2 * Mathf.PI / 50 ) * 0.00075f * mLureActWaveVal;

		// While below 0, y moves a sixteenth of the way back to the surface each call (for example
		// -0.16 to -0.15). When a fight fish exists, this only happens while its hook-off flag is
		// clear.
		if ( Singleton< FishManager >.Instance.FightFishGameObject != null )
		{
			if ( !Singleton< FishManager >.Instance.FightFishGameObject.HookOffFlag && mCastingInfo.lurePos.y < 0 )
			{
				mCastingInfo.lurePos.y -= mCastingInfo.lurePos.y / 16f;
			}
		}
		else
		{
			if ( mCastingInfo.lurePos.y < 0 )
			{
				mCastingInfo.lurePos.y -= mCastingInfo.lurePos.y / 16f;
			}
		}
	}

	private void lureSpeedAveSet()
	{
		return;
	}

	private void lureSpeedAveSet2()
	{
		return;
	}

	public void startLureAction()
	{
		// The next Update handles Start, beginning a new cast.
		mBassLureState = BassLureState.Start;
	}

	public void resetLureAction()
	{
		// Clears the action and reel button; the next Update resets the lure and returns to Wait.
		Singleton< DebugManager >.Instance.DebugLog("ResetLureAction");
		m_CurrentActionType = BassLure.ActionType.None;
		mBassLureState = BassLureState.Reset;
		mIsReelInButton = false;
	}

	public void fishingLureAction()
	{
		// The next Update resets the lure and snaps it to the fighting fish.
		mBassLureState = BassLureState.FishingInit;
	}

	public void InputButtonWaitMove()
	{
		// Returns to waiting with no action selected.
		mBassLureState = BassLureState.InputButtonWait;
		m_CurrentActionType = BassLure.ActionType.None;

	}

	private void divingMarginCheck()
	{
		// Flags the margin while the lure is more than 0.25 above mMaxDepth. Example: mMaxDepth -2
		// and y -1.5 give -0.5 < -0.25.
		if( mMaxDepth - mCastingInfo.lurePos.y < DivingMarginValue )
		{
			PlayerManager.Instance.getLureStateInfo().IsDivingMargin = true;
		}
		else
		{
			PlayerManager.Instance.getLureStateInfo().IsDivingMargin = false;
		}
	}

	public float CastingAfterYPosition()
	{
		// Top lures stay on the surface. Others measure the water depth under the lure as
		// splashDown does and return -(slow-reel fraction × depth). It also overwrites
		// mWaterSurfaceDepth, mDepthRate and mInitPositionY, and relies on mBassLureType from the
		// last setupLureInfo.
		if ( TopActive ) return 0.0f;

		//水深フロートルアーなど最初から0.6m沈む場合と浅い場合の初期化をしている
		mWaterSurfaceDepth = 1f;
		mDepthRate = 1;
		mInitPositionY = true;
		
		Vector3 tmpDir = Vector3.down;
		//目の前の地面で分岐させるのでルアーの座標は意味がない
		Vector3 tmpPos = new Vector3( transform.position.x+0.01f,0f,transform.position.z );
		Ray tmpRay = new Ray(tmpPos, tmpDir );
		RaycastHit hitInfo;
		if( Physics.Raycast(tmpRay, out hitInfo, float.PositiveInfinity, mLayerMask ) )
		{
			mWaterSurfaceDepth = hitInfo.distance - Singleton< DefineTable >.Instance.LureParame.Common_HitGroundCorrection;
			if( -mWaterSurfaceDepth < Singleton< DefineTable >.Instance.LureParame.Common_EachMaxWaterDepth[ ( int )( PlayerManager.Instance.Player.CurrentEquipBassLure ) ].m_Parameter )
			{
				mWaterSurfaceDepth = Singleton< DefineTable >.Instance.LureParame.Common_EachMaxWaterDepth[ ( int )( PlayerManager.Instance.Player.CurrentEquipBassLure ) ].m_Parameter * -1.0f;
			}
		}
		
		//MetalおよびSpoon初回沈下時の演出
		if(mBassLureType == BassLure.LureType.Spoon || mBassLureType == BassLure.LureType.MetalBug )
		{
			//Spoon着水直後からMax-3mで定位
			return -( mDepthRate * ( Bass3Define.SlowReelingFallLureDepthRate[(int)PlayerManager.Instance.Player.CurrentEquipBassLure] * mWaterSurfaceDepth ) );
		}
		//それ以外の早巻き可能ルアーの場合
		else
		{
			return -( mDepthRate * ( Bass3Define.SlowReelingFallLureDepthRate[(int)PlayerManager.Instance.Player.CurrentEquipBassLure] * mWaterSurfaceDepth ) );
		}
	}

	private void OnGUI()
	{
	}

	public void setIsReelInButton( bool isReelIn )
	{
		// Read by inputButtonWait and inputButtonMove to start or stop a reel-and-pause retrieve.
		mIsReelInButton = isReelIn;
	}

	public bool getIsReelInButton()
	{
		return mIsReelInButton;
	}

	public BassLure.ActionType getCurrentLureAction()
	{
		return m_CurrentActionType;
	}

	public bool getIsActiongButtonLock()
	{
		// True from the first action frame until lureReset or setIsActionButtonLock(false).
		return mIsActionLock;
	}

	public void setIsActionButtonLock( bool isLock )
	{
		mIsActionLock = isLock;
	}

	public bool getIsUnderGroundHit()
	{
		// Result of groundCheck's short downward ray this frame.
		return mIsUnderGround;
	}

	public bool getIsUnderCameraLock()
	{
		// Ground within about 0.45 below the lure this frame.
		return mIsUnderWaterCameraLock;
	}

	public BassLureState getBassLureState()
	{
		return mBassLureState;
	}

	
	/// <summary>
	/// Propeller objects assigned from outside.
	/// </summary>
	public GameObject DoubleSwisher0 { get{ return m_DoubleSwisherPropeller0; } set{ m_DoubleSwisherPropeller0 = value; } }
	public GameObject DoubleSwisher1 { get{ return m_DoubleSwisherPropeller1; } set{ m_DoubleSwisherPropeller1 = value; } }

	public BassLure.LureType BassLureType { get{ return mBassLureType; } }
	/// <summary>
	/// True when bit (int)mBassLureType is set in TopMask's integer value; the ShallowMask bits are
	/// added in TopShallowActive.
	/// </summary>
	public bool TopActive { get { return ( ( int )TopMask & 1 << (int)mBassLureType ) != 0; } }
	public bool TopShallowActive { get { return ( ( int )TopShallowMask & 1 << (int)mBassLureType ) != 0; } }
	public LureShapeStatus LureShapeState { get{ return mLureShapeStatus; } }
	
}
