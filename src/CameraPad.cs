/*
 * Implements an on-screen analog pad that rotates and raises or lowers whichever stage camera is
 * active. Pressing the pad starts a per-frame coroutine that moves the key sprite to the finger,
 * clamped to mMoveRadius, and widens the collider to the screen. Update turns the key's offset
 * into axis values, and CameraRotation applies them. Releasing ends in EndTouch, which resets the
 * key and collider and clears the lure's pad-control flag 0.4 seconds later. A camera model and a
 * rotation UI follow the active camera's heading.
 */
using UnityEngine;
using System.Collections;

// カメラ用仮想パッド
public class CameraPad : MonoBehaviour
{
	[SerializeField]
	private tk2dButton AnalogPad;	
	[SerializeField]
	private tk2dSprite AnalogKey;

	// ズーム率
	[SerializeField]
	private UnderwaterFightCamera m_UnderFightCamera;
	[SerializeField]
	private FightCamera m_FightCamera;
	[SerializeField]
	private CastPointCamera m_CastPointCamera;
	[SerializeField]
	private GameObject m_CameraModel;
	[SerializeField]
	private GameObject m_RotationUI;	// ボタンUIの回転用（U字にカーブしてるSprite）

	/// <summary>
	/// Index of the finger that drives the pad, or -1 when none is recorded.
	/// </summary>
	private int touchIndex = -1;
	private bool mTouchFlg = false;	// タッチされているフラグ
	private Vector2 mScreenSize = Vector2.zero;		// 画面サイズ
	private Vector3 mStartPoint = Vector3.zero;
	private float mMoveRadius = 0.0f;		// 移動範囲の半径
	private float axisX = 0.0f;
	private float axisY = 0.0f;

	private const float BOX_COLLIDER_OFFSET_RATE = 3.0f;	// タッチ判定を元の大きさから何倍大きくするか
	private BoxCollider mBoxCollider;
	private Vector3 mInitialColliderSize = Vector3.zero;	// 初期のBoxColider.size
	private Vector3 mInitialColliderCenter = Vector3.zero;	// 初期のBoxColider.center

	// 進む力の倍率
	private const float AnalogPadAxisXMin = 0.20f;
	private const float AnalogPadAxisYMin = 0.20f;
	
	private const float AddRotation = 45.0f;
	private const float AddHeight = 0.2f;
	
	private bool mIsWaterSurfaceCameraActive = true;
	private Quaternion m_WaterSurfaceCameraRotation;
	private Quaternion m_UnderWaterCameraRotation;

	void Awake()
	{
		this.AnalogPad.ButtonDownEvent += TouchAnalogKey;
		this.AnalogPad.ButtonUpEvent += TouchEndAnalogKey;

		mStartPoint = this.AnalogKey.gameObject.transform.position;

		mScreenSize.x = Screen.width / 2;
		mScreenSize.y = Screen.height / 2;

		tk2dSprite sprite = base.gameObject.GetComponent<tk2dSprite>();
		// 中心から移動できる半径
		mMoveRadius = sprite.GetBounds().size.magnitude / 2.0f - this.AnalogKey.GetBounds().size.magnitude / 2.0f;
		
		mBoxCollider = base.GetComponent<BoxCollider>();
		mInitialColliderSize = mBoxCollider.size;
		mInitialColliderCenter = mBoxCollider.center;

		m_WaterSurfaceCameraRotation = m_CameraModel.transform.rotation;
		m_UnderWaterCameraRotation = m_CameraModel.transform.rotation;
	}

	void Start ()
	{
	}

	void OnEnable()
	{
		EndTouch();
	}
	
	void OnDisable()
	{
	}

	public void setCameraModelVisible ( bool isVisible )
	{
		CameraRotation();
		if ( m_CameraModel && m_CameraModel.GetComponent<MeshRenderer>() )
		{
			m_CameraModel.GetComponent<MeshRenderer>().enabled = isVisible;
		}
	}

	void Update () 
	{
		// Dividing by the radius keeps each axis within -1 to 1 while the key is clamped.
		axisX = this.AnalogKey.gameObject.transform.localPosition.x / mMoveRadius;
		axisY = this.AnalogKey.gameObject.transform.localPosition.y / mMoveRadius;

		// During a fight the pad is released and the axes are zeroed, so no camera input applies.
		if(Singleton<FishManager>.Instance.IsFighting)
		{
			EndTouch();
			axisX = 0.0f;
			axisY = 0.0f;
		}

		CameraRotation();
	}

	private void CameraRotation()
	{
		Vector3 vector = Vector3.zero;
		float horizontal = 0.0f;

		if ( this.m_UnderFightCamera.gameObject.activeSelf )
		{
			vector = this.m_UnderFightCamera.transform.eulerAngles;
			// Axis Y above 0.2 passes -0.2 to AddHeight and below -0.2 passes +0.2, so the
			// vertical direction is inverted.
			if ( axisY >= AnalogPadAxisYMin) { this.m_UnderFightCamera.AddHeight( -AddHeight ); }
			else if ( axisY <= -AnalogPadAxisYMin) { this.m_UnderFightCamera.AddHeight( AddHeight ); }
			horizontal = this.m_UnderFightCamera.GetRotation();
		}
		else if ( this.m_FightCamera.gameObject.activeSelf )
		{
			vector = this.m_FightCamera.transform.eulerAngles;
			horizontal = this.m_FightCamera.GetRotation();
		}
		else if ( this.m_CastPointCamera.gameObject.activeSelf )
		{
			vector = this.m_CastPointCamera.transform.eulerAngles;
			if ( axisY >= AnalogPadAxisYMin) { this.m_CastPointCamera.AddHeight( -AddHeight ); }
			else if ( axisY <= -AnalogPadAxisYMin) { this.m_CastPointCamera.AddHeight( AddHeight ); }
			horizontal = this.m_CastPointCamera.GetRotation();

			// The cast point camera takes the X rotation here; the block below handles it for the
			// other two cameras.
			if ( axisX >= AnalogPadAxisXMin)
			{ 
				this.m_CastPointCamera.AddRotation ( AddRotation ); 
			}
			else if ( axisX <= -AnalogPadAxisXMin)
			{
				this.m_CastPointCamera.AddRotation ( -AddRotation ); 
			}
		}

		if ( !this.m_CastPointCamera.gameObject.activeSelf )
		{
			// The underwater and fight cameras both get the same 45-degree step, whichever of them
			// is active.
			if ( axisX >= AnalogPadAxisXMin) 
			{
				this.m_UnderFightCamera.AddRotation ( AddRotation ); 
				this.m_FightCamera.AddRotation ( AddRotation );
			}
			else if ( axisX <= -AnalogPadAxisXMin)
			{
				this.m_UnderFightCamera.AddRotation ( -AddRotation ); 
				this.m_FightCamera.AddRotation ( -AddRotation ); 
			}
		}

		bool isWaterSurfaceCamera = ( Singleton<StageCameraManager>.Instance.getCameraType_Type() != StageCameraManager.CameraType.CastPointCamera ) ? true : false;

		// If no camera is active, vector and horizontal stay zero and the model faces world zero.
		m_CameraModel.transform.eulerAngles = new Vector3 ( vector.x, horizontal, vector.z );

		// 水上の時
		Vector3 rotation = Vector3.zero;
		// Water-surface cameras offset the UI by -180 degrees, so a model Y of 200 gives Z 20; for
		// the cast point camera Z equals Y.
		rotation.z = isWaterSurfaceCamera ? ( m_CameraModel.transform.localEulerAngles.y - 180.0f ) : m_CameraModel.transform.localEulerAngles.y;
		m_RotationUI.transform.localEulerAngles = rotation;
	}

	private void TouchAnalogKey(tk2dButton source)
	{
		if ( !mTouchFlg )
		{
			// タッチしているのが最後のタッチだった場合
			if ( Input.touchCount == 1 || touchIndex == -1 )
			{
				// Picks the newest touch: with two fingers down and none recorded, the index is 1.
				touchIndex = Input.touchCount - 1;
			}
			mTouchFlg = true;

			// Started by name so EndTouch can stop it with StopCoroutine by the same name.
			StartCoroutine ( "UpdateChaseTouchPoint" );
			
			// Box Colliderを画面全面に広げる
			mBoxCollider.size = new Vector3( Screen.width, Screen.height , AnalogPadAxisYMin );	// クリックの設置判定（depthの方は関係ないので適当に）
			// The collider covers the screen so dragging off the pad still counts as holding it;
			// at 1920x1080 its center is 640, 360.
			mBoxCollider.center = new Vector3( Screen.width / (BOX_COLLIDER_OFFSET_RATE), Screen.height / ( BOX_COLLIDER_OFFSET_RATE ), 0.0f );
		}
	}

	private void TouchEndAnalogKey(tk2dButton source)
	{
		if ( mTouchFlg )
		{
			mTouchFlg = false;
		}
	}
	
	private IEnumerator UpdateChaseTouchPoint()
	{		
		while(true)
		{
			Vector3 touchPos = Vector3.zero;
			// With no touches, touchPos stays zero.
			if ( Input.touchCount == 1) { touchPos = Common.GetTouchPosition (0); }
			else if ( Input.touchCount > 1) { touchPos = Common.GetTouchPosition (touchIndex); }

			Singleton<PlayerManager>.Instance.getLureStateInfo().IsPadControll = true;

			// vector1 - vector2 ... vector2 から vector1に進むベクトル
			this.AnalogKey.gameObject.transform.localPosition = touchPos - new Vector3 ( mScreenSize.x, mScreenSize.y ) - mStartPoint;

			// 移動制限を超えちゃったら、bottonが制限からハミ出さないようにちょっと位置調整
			if ( this.AnalogKey.gameObject.transform.localPosition.sqrMagnitude > mMoveRadius * mMoveRadius )
			{
				// Comparing squared lengths avoids a square root; with radius 50, an offset of
				// (60, 80) becomes (30, 40).
				this.AnalogKey.gameObject.transform.localPosition = this.AnalogKey.gameObject.transform.localPosition.normalized * mMoveRadius;
			}

			// Z制限
			this.AnalogKey.gameObject.transform.localPosition = new Vector3 ( this.AnalogKey.gameObject.transform.localPosition.x, this.AnalogKey.gameObject.transform.localPosition.y, mStartPoint.z );

			// Touch platforms end when no fingers remain or when the release event clears
			// mTouchFlg; other platforms end when Fire1 is released.
			switch ( Application.platform ) 
			{
				//スマホやタブの場合
				case RuntimePlatform.Android:
				case RuntimePlatform.IPhonePlayer:
					// タッチを離したら
					if(Input.touchCount == 0 || mTouchFlg == false)
					{
						EndTouch();
						yield break;
					}
					break;
					
				//PCやMac、WebPlayerの場合
				default:
					
					// クリックを離したら
					if(Input.GetButton("Fire1") == false)
					{
						EndTouch();
						yield break;
					}
					break;
			}
			// Waits one frame before following the touch again.
			yield return 0;
		}
	}
	
	private void EndTouch()
	{
		// カメラ回転コルーチン停止
		StopCoroutine("UpdateChaseTouchPoint");
		// ボタン初期化
		this.AnalogKey.gameObject.transform.localPosition = new Vector3( 0.0f, 0.0f, -1.0f);

		// タッチしていないことにする
		mTouchFlg = false;
		// タッチしてる指の数が0になったら指のインデックスをリセット
		if(Input.touchCount == 0)
		{
			// Reset only when no fingers are down; otherwise the previous index is kept.
			touchIndex = -1;
		}
		
		// Box Colliderサイズをもとに戻す
		mBoxCollider.size = mInitialColliderSize;
		mBoxCollider.center = mInitialColliderCenter;
		
		// The lure keeps its pad-control flag for 0.4 seconds after release.
		StartCoroutine("StopPadControll");	// 艇を動かさない
	}
	
	private IEnumerator StopPadControll()
	{
		yield return new WaitForSeconds(0.4f);	// この時間は艇を動かさない		
		Singleton<PlayerManager>.Instance.getLureStateInfo().IsPadControll = false;	// パッド操作していないことにする
	}

	// 手を離したアニメーション待ち
	private IEnumerator EndTouchAnimationWait()
	{
		yield return new WaitForSeconds(0.5f);
	}

	public float getAxisX()
	{
		return axisX;
	}

	public float getAxisY()
	{
		return axisY;
	}
	
	public bool isTouch()
	{
		return mTouchFlg;
	}
	
	public void setInitAnalogKeyPoint()
	{
		// Unlike EndTouch, this leaves the collider, touchIndex and any running follow coroutine
		// unchanged.
		this.AnalogKey.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
		mTouchFlg = false;
	}
}
