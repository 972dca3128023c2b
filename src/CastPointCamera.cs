//
// Camera Based on a target 軸基軸カメラ.
//
using UnityEngine;

/// <summary>
/// Also runs in the editor; FollowTarget returns early until the PlayerManager singleton is alive
/// and holds a player.
/// </summary>
[ExecuteInEditMode]
public class CastPointCamera : PivotBasedCamera
{
	//--------------------------------------------
	// Public.
	//--------------------------------------------
	public Vector3 TopViewRotation = new Vector3(11.5f,0,0);
	/// <summary>
	/// TopViewRotation and this are applied to m_CameraPos in FollowTarget: lure types from Pencil
	/// to Popper in enum order get the top view, all others this one.
	/// </summary>
	public Vector3 BottomViewRotation = new Vector3(25,0,0);
	public float mSettingDist = 5.0f;
	/// <summary>
	/// Distance ahead of the target that the camera heads for while FishFlag is set.
	/// </summary>
	public float mSettingOffsetDist;
	public float mSettingRot = 0;
	public Vector3 mNewTargetOffset = Vector3.zero;
	public Vector3 mNewTarget = Vector3.zero;
	
	//--------------------------------------------
	// Private SerializeField.
	//--------------------------------------------
	[SerializeField] private bool m_FollowVelocity = false;

	// 慣性量
	[SerializeField] private float m_MoveSpeed = 3f;
	//　回転の慣性量
	[SerializeField] private float m_TurnSpeed = 1f;
	[SerializeField] private float m_RollSpeed = 0.2f;
	
	// ターゲットの角度を考慮するかどうか
	[SerializeField] private bool m_FollowTilt = true;

	// 角度補正 角度をX度以上で急激に曲がる時制限
	[SerializeField] private float m_SpinTurnLimit = 90f;

	// 角度補正制限
	[SerializeField] private float m_TargetVelocityLowerLimit = 4f;

	// 角度補正する時
	[SerializeField] private float m_SmoothTurnTime = 0.2f;

	[SerializeField] private bool m_IgnoredRotationXZ = true;
	
	[SerializeField] private Transform m_CameraPos;
	
	[SerializeField] private GameObject m_CastPoint;
	
	[SerializeField] private GameObject m_CastPointTarget;
	
	/// <summary>
	/// Repositioned every FollowTarget: height from DefineTable plus a per-lure offset, lifted
	/// clear of the ground, then its local z reset.
	/// </summary>
	[SerializeField] private GameObject m_FishRangeBox;
	
	/// <summary>
	/// Indexed by the equipped lure type cast to int, so it needs an entry for every lure type
	/// value that can be equipped.
	/// </summary>
	[SerializeField] private float[] FishRangeBoxOffset = new float[10];
	
	// 水中時のカメラ初期位置
	[SerializeField] private Vector3 m_UnderwaterViewPos = new Vector3(0f, -1.1f, -3.5f);
	
	// 現在のカメラのタイプ
	private CameraType mCameraType = CameraType.UnderwaterView;
	
	//--------------------------------------------
	// Value
	//--------------------------------------------
	private readonly float[] PivotHeightRate = new float[]{ 0.2f,0.2f,0.2f,0.2f,0.35f,0.35f,0.5f,0.5f,0.6f,0.6f };
	private readonly float[] PivotHeight = new float[]{ 0.4f,0.4f,0.6f,0.6f,0.8f,0.8f,1.2f,1.2f,1.4f,1.4f };
	/// <summary>
	/// Selects only physics layer 8 for the ground raycast under the fish range box.
	/// </summary>
	private LayerMask GroundMask = 1 << 8;
	private Vector3 m_RollUp = Vector3.up;
	private float m_LastFlatAngle = 0.0f;
	private float m_CurrentTurnAmount = 0.0f;
	private float m_TurnSpeedVelocityChange = 0.0f;
	private const float HeightMax = 40;
	private const float HeightMin = -40;
	/// <summary>
	/// -1 means no fish; startFishTarget does nothing while it is -1.
	/// </summary>
	[SerializeField]  private int m_FishArrayIndex = -1;
	/// <summary>
	/// While true, FollowTarget eases toward a point ahead of the target instead of the target
	/// itself.
	/// </summary>
	[SerializeField]  private bool m_FishFlag = false;
	[SerializeField]  private float m_FishRangeBoxLocalPosZ;
	private Rect mDefaultViewRect;		// Cameraのデフォルトの設定
	
	//--------------------------------------------
	// Const.
	//--------------------------------------------	
    private readonly Rect mFullScreenViewRect = new Rect( 0.0f , 0.0f , 1.0f , 1.0f );
    /// <summary>
    /// User-controlled offset in degrees added to the player's rotation: x is pitch from AddHeight,
    /// y is yaw from AddRotation; reset in OnEnable.
    /// </summary>
    private Vector3 mControlAngle;
	
	private enum CameraType
	{
		BackView = 0,		// 釣れなかった時
		UnderwaterView,		// 水中にルアーがある時
		MAX,
	};

	/// <summary>
	/// Saves the camera's starting viewport once so ScreenSwitching(false) can restore it after
	/// full-screen use.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		// カメラの設定を保存しておく
		mDefaultViewRect = m_Camera.rect;
	}
	
	/// <summary>
	/// Each enable discards the accumulated yaw and restarts pitch from the DefineTable value,
	/// including reactivation through ScreenSwitching(true).
	/// </summary>
	void OnEnable()
	{
		mControlAngle = Vector3.zero;
		mControlAngle.x = Singleton<DefineTable>.Instance.CameraParame.CastPointCamera_InitAngleX;
	}

	// 初期化
	protected override void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterCastPointCamera(this);
	}
	
	/// <summary>
	/// 追跡開始関数
	/// </summary>
	protected override void FollowTarget (float deltaTime) 
    {
    	// ゲーム開始直後にわんセットする
        if( deltaTime <= 0 || m_Target == null || !Singleton<PlayerManager>.IsAlive || Singleton<PlayerManager>.Instance.Player == null )
            return;
      
		
        // find the smoothed direction, depending on the turn speed and turn smoothing speed.
        Vector3 targetForward = m_Target.forward;
        Vector3 targetUp = m_Target.up;

        if (m_FollowVelocity && Application.isPlaying)
        {
        	// ターゲットが移動しているのでターゲットの向き目指す
            if (targetRigidbody.velocity.magnitude > m_TargetVelocityLowerLimit)
            {
                targetForward = targetRigidbody.velocity.normalized;
                targetUp = Vector3.up;
            }
        	// ターゲットが移動していないのでブレーキ
            else
            {
                targetUp = Vector3.up;
            }
            m_CurrentTurnAmount = Mathf.SmoothDamp(m_CurrentTurnAmount, 1, ref m_TurnSpeedVelocityChange, m_SmoothTurnTime);
        }
        else
        {
        	// カメラのムーブ方向を決める
            // rally to cope with direction changes
            float turnAngle = Mathf.Atan2 (targetForward.x, targetForward.z) * Mathf.Rad2Deg;
	        // limit the spin of the camera
	        if (m_SpinTurnLimit > 0)
	        {
	        	// スピンを制限
	            float turnSpeed = Mathf.Abs (Mathf.DeltaAngle (m_LastFlatAngle, turnAngle)) / deltaTime;
				
				// 急激な方向転換を避けるために補正している
	            float targetTurnAmount = Mathf.InverseLerp (m_SpinTurnLimit, m_SpinTurnLimit * 0.75f, turnSpeed);

	            // 現在の向きとの誤差 少き場合 滑らかに移動するように速度を落とす
	            float turnReactSpeed = (m_CurrentTurnAmount > targetTurnAmount) ? 0.1f : 1f;

				// 向きを変更
	            if(Application.isPlaying)
	             m_CurrentTurnAmount = Mathf.SmoothDamp (m_CurrentTurnAmount, targetTurnAmount, ref m_TurnSpeedVelocityChange, turnReactSpeed);
				else
					m_CurrentTurnAmount = targetTurnAmount;
	        }
	        else 
	        {
	        	// 補正なし
	            m_CurrentTurnAmount = 1;
	        }
            m_LastFlatAngle = turnAngle;
        }

		// camera position moves towards target position:
        // カメラの位置をターゲットに向かって移動させる
		if( m_FishFlag )
		{
		}
		else
		{
        // Without FishFlag the camera covers deltaTime*m_MoveSpeed of the gap each frame, e.g.
        // 0.02*3 = 6%.
        transform.position = Vector3.Lerp(transform.position, m_Target.position, deltaTime*m_MoveSpeed);
		}
		
        if(!m_FollowTilt) 
        {
        	// ターゲットのピッチを使わない
            targetForward.y = 0;
			
			// 方向ベクトルが短すぎる場合に現在の方向ベクトルに設定
            if (targetForward.sqrMagnitude < float.Epsilon)
            {
                targetForward = transform.forward;
            }
        }
        
		// Rotation is set outright to the player's euler angles plus mControlAngle, not eased, so
		// the view turns with the player at once.
		transform.eulerAngles = Singleton<PlayerManager>.Instance.Player.transform.eulerAngles + mControlAngle;
		
		// Up
		if(Singleton<PlayerManager>.Instance.Player)
		{
			// ヘッドバス・バッグリップ画面下向き
			if( Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure >= BassLure.LureType.Pencil && Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure <= BassLure.LureType.Popper )
			{
				m_CameraPos.localEulerAngles = TopViewRotation;
			}
			else
			{
				m_CameraPos.localEulerAngles = BottomViewRotation;
			}
		}
		
		if( m_FishFlag )
		{
			// The offset uses only the x and z of the camera's forward without normalising, so
			// pitch shortens it: at 30° pitch, mSettingOffsetDist 5 gives about 4.33.
			Vector3 ForwardVec = transform.forward;
			mNewTarget.x = m_Target.position.x + (ForwardVec.x * mSettingOffsetDist);
			mNewTarget.y = m_Target.position.y;
			mNewTarget.z = m_Target.position.z + (ForwardVec.z * mSettingOffsetDist);
	        transform.position = Vector3.Lerp(transform.position, mNewTarget, deltaTime*m_MoveSpeed);
	    }
		
		// ピボット位置の補正(プレイヤー位置から下ろす)
		Ray DownRay = new Ray(new Vector3(m_Pivot.transform.position.x,0,m_Pivot.transform.position.z),new Vector3(0,-1,0));
		
		// 地形との判定
		m_Pivot.transform.SetPositionY(-Singleton<DefineTable>.Instance.CameraParame.CastPointCamera_PosY);
		
		// Box adjustment runs only when the box, m_Cam and a player are all set.
		if (m_FishRangeBox && m_Cam && Singleton<PlayerManager>.Instance.Player)
		{
			// 衝突したかのレイキャストを格納

			m_FishRangeBox.transform.SetPositionY( -Singleton<DefineTable>.Instance.CameraParame.CastPointCamera_PosY + FishRangeBoxOffset[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure] );
			RaycastHit FishHit;
			
			// Casts straight down from y = 0 under the box against the ground layer, so only
			// ground below y = 0 is found.
			Ray FishRay = new Ray(new Vector3(m_FishRangeBox.transform.position.x,0,m_FishRangeBox.transform.position.z),new Vector3(0,-1,0));
			
			if( Physics.Raycast(FishRay,out FishHit,Mathf.Infinity,GroundMask) )
			{
				// 明示的に-1を掛けている
				float Height = -(FishHit.distance-m_FishRangeBox.transform.localScale.y);
				// Ground lies at -distance, so the box is lifted to sit its y scale above it: a
				// hit at 10 with y scale 2 gives -8, a box at -9 moves up to -8 and one at -7
				// stays.
				if (m_FishRangeBox.transform.position.y<Height)
				{
					m_FishRangeBox.transform.SetPositionY(-(FishHit.distance-m_FishRangeBox.transform.localScale.y));
				}
			}
			m_FishRangeBox.transform.SetLocalPositionZ(m_FishRangeBoxLocalPosZ);
		}
    }
	
	/// <summary>
	/// Returns in radians the direction of p2 seen from p1, from Atan2(dy, dx) in -π..π; p1 (0,0)
	/// and p2 (0,1) give π/2.
	/// </summary>
	public float GetAim(Vector2 p1 , Vector2 p2 ) 
    {  
        float dx = p2.x - p1.x;
        float dy = p2.y - p1.y;
        
        //p1を基準としてp2の方向を求める ラジアン
		var rad = Mathf.Atan2(dy , dx);
        return rad;     
    }
	
	public float GetAim2( float x , float y , float x2 , float y2 )
	{
		var rad = Mathf.Atan2(y2 - y , x2 - x );
        return rad;     
	}
    
	// 自身のカメラを検索
	public Camera getCastPointCamera()
	{
		return m_Camera;
	}

	// ターゲット方向向ける
	public Quaternion getTargetQuaternion()
	{
		// Returns a rotation facing along the vector from m_CastPointTarget to m_Target, height
		// difference included.
		Vector2 point1,point2;
		point1.x = m_Target.position.x;
		point1.y = m_Target.position.z;
		point2.x = m_CastPointTarget.transform.position.x;
		point2.y = m_CastPointTarget.transform.position.z;

		// 2点間の方向に向きを変えるクォータニオンを返します。
		return Quaternion.LookRotation (m_Target.position - m_CastPointTarget.transform.position);
	}

	void Update()
	{
	}
	
	// フィッシュレンジ有効化
	public void startFishTarget()
	{
		// Retargets only when ItemManager.FlagCheck(4) passes, a fish index is set and FishFlag is
		// true; the index is also written to the player's TargetFishNum.
		if (Singleton<ItemManager>.Instance.FlagCheck(4) && m_FishArrayIndex != -1 && m_FishFlag == true )
		{
			SetTarget (Singleton<FishManager>.Instance.getFishGameObject(m_FishArrayIndex).gameObject.transform);
			Singleton<PlayerManager>.Instance.Player.TargetFishNum = m_FishArrayIndex;
		}
	}
	// フィッシュレンジ無効化
	public void endFishTarget()
	{
		// Acts only once FishFlag has been cleared; then drops the fish index and targets the cast
		// point again.
		if( m_FishFlag == false )
		{
			m_FishArrayIndex = -1;
			SetTarget(m_CastPoint.transform);
			m_FishFlag = false;
		}
	}
	//　フィッシュレンジの設定取得
	public bool FishFlag
	{
		// Setting the flag alone does not retarget; startFishTarget or endFishTarget must follow.
		set { m_FishFlag = value; }
		get { return m_FishFlag; }
	}
	// 獲物のインデックス
	public int FishArrayIndex
	{
		set { m_FishArrayIndex = value; }
		get { return m_FishArrayIndex; }
	}
	
	public void ScreenSwitching( bool Active )
	{
		// Active gives a full-screen viewport with the camera pulled 0.6 back along its local z;
		// inactive restores the saved viewport and local origin before the object is deactivated.
		m_Camera.rect = Active == true ? mFullScreenViewRect : mDefaultViewRect;
		m_Camera.transform.localPosition = Active == true ? Vector3.forward * -0.6f : Vector3.zero;
		gameObject.SetActive( Active );
	}
	
	public void AddHeight( float Height )
	{
		// Pitch changes by 120° per second per unit of input, e.g. 1 at deltaTime 0.02 adds 2.4°,
		// then is clamped to -40..40.
		mControlAngle.x += Height * 120 * Time.deltaTime;
		
		
		if( mControlAngle.x <= HeightMin )
		{
			mControlAngle.x = HeightMin;
		}
		
		if( mControlAngle.x >= HeightMax )
		{
			mControlAngle.x = HeightMax;
		}
		
		mControlAngle.x += Height * Time.deltaTime;
	}
	
	public void AddRotation( float Rotation )
	{
		// The yaw offset is unclamped and moves 1° per second per unit of input.
		mControlAngle.y += Rotation * Time.deltaTime;
	}
	
	// プレイヤーのY軸にどれだけ追尾したか
	public float GetRotation()
	{
		return mControlAngle.y;
	}
	
	public Vector3 GetFishRangeBoxPos()
	{
		return m_FishRangeBox.transform.position;
	}
}
