/*
 * Runs the first-launch shop as a phase machine that advances once per frame. It fades out, grants
 * the starting coins, and opens the strength category with the intro text. It then places the boat
 * and player, lets a short timer run, fades back in and idles. Fade completion reaches the machine
 * through the CompleteFadeOut callback and the one-shot checkFadeEnd flag. Opening a category
 * saves the old scroll position, swaps the active category and camera type, and restarts the
 * sequence from Init.
 */
using UnityEngine;

public class FirstStartShopGUIManager : Singleton<FirstStartShopGUIManager>
{
	/// <summary>
	/// Steps run in declaration order; End stays idle until OpenShopCategory sets Init again.
	/// </summary>
	public enum CameraMovePhase
	{
		 Wait
		,FadeOutWait
		,Init
		,Move
		,FadeIn
		,FadeInWait
		,End
	}
	public enum CameraType
	{
		NormalCamera
		,FaceCamera
	}

	// -----------------------定数----------------------- //
	private const int StrengthIndex = 0;		// ゲージの力
	private const int ClothesIndex = 1;			//　服

	[SerializeField]
	private GameObject[] m_ShopCategory;

	[SerializeField]
	private GameObject m_CoinShortageGUI;

	[SerializeField]
	private GameObject m_PurchaseWarningGUI;

	[SerializeField]
	private GameObject m_MainCamera;

	[SerializeField]
	private Camera m_Main3DCamera;

	[SerializeField]
	private GameObject m_BoatCamera;

	[SerializeField]
	private GameObject[] m_CourseObject;

	[SerializeField]
	private GameObject m_Boat;

	[SerializeField]
	private GameObject m_Player;

	[SerializeField]
	private SettingMenuTransTbl m_SettingMenuTransTbl;

	[SerializeField]
	private MeshRenderer m_SkyTexture;

	[SerializeField]
	private GameObject mShopMenuGUI;				// ショップメニュー

	[SerializeField]
	private GameObject mFacePurchaseGUI;			// 顔の商品を購入するためのGUI


	[SerializeField]
	private RectTransform[] m_ScrollBar;			// カテゴリ毎のスクロールバー

	[SerializeField]
	private GameObject m_FastText;

	private CameraMovePhase m_CameraMovePhase = CameraMovePhase.Wait;
	private CameraType m_CurrentCameraType = CameraType.NormalCamera;
	private CameraType m_PreCameraType = CameraType.NormalCamera;

	private readonly Vector3 NormalCameraPos = new Vector3( -62.5f, 1.7f, -0.5f );		// 初期位置
	private readonly Vector3 FaceCameraPos = new Vector3( -60.7f, 2.2f, -0.9f );		// 顔を見るためのカメラ位置

	/// <summary>
	/// Tracks progress of the Move phase; it is reset to 0 in Init and raised by 2 per second, so
	/// Move lasts about half a second.
	/// </summary>
	private float mCameraMoveDamping = 0;
	private bool mIsCameraMoveCompleate = true;

	/// <summary>
	/// Set by CompleteFadeOut and cleared by the first read of checkFadeEnd.
	/// </summary>
	private bool mFadeEndFlag = false;					// フェードが終わったかどうか

	private int mCurrentIndex = 0;	// 現在のインデックス
	private int mPreIndex = 0;


	void Start()
	{
	}
	
	void Update()
	{
		MainCameraMoveUpdate();
	}

	private void MainCameraMoveUpdate()
	{
		switch( m_CameraMovePhase )
		{
				// ロードシーンから。
				case CameraMovePhase.Wait:
				Singleton<Fade>.Instance.FadeOut( Singleton<Fade>.Instance.DefaultFadeTime , this.gameObject ,"CompleteFadeOut" );
				// Runs only once, because the phase advances right after; it overwrites any money
				// value with the starting coin amount.
				Singleton<GameManager>.Instance.PlayerData.Money = (int)Bass3Define.FastStartCoin;
				m_CameraMovePhase = CameraMovePhase.FadeOutWait;
				break;

				case CameraMovePhase.FadeOutWait:
				if( checkFadeEnd )
				{
					OpenShopCategory( StrengthIndex );
					m_FastText.SetActive( true );
					mFacePurchaseGUI.SetActive( false );
					m_CameraMovePhase = CameraMovePhase.Init;
					Singleton<GameManager>.Instance.IsTutorialAd = true;
				}
				break;

				case CameraMovePhase.Init:
				mCameraMoveDamping = 0;

				float w = Singleton<AppInfo>.Instance.ResolutionScale.x;
				float h = Singleton<AppInfo>.Instance.ResolutionScale.y ;

				// Landscape screens use the normal boat position; portrait screens switch to the
				// iPad position only when height exceeds width by more than ChangeBoatIpadPos.
				if( w > h )
				{
					m_Boat.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl(1).BoatPos;
				}
				else
				{
					if( h-w > Bass3Define.ChangeBoatIpadPos )
					{
						m_Boat.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl(1).BoatPos_iPad;
					}
					else
					{
						m_Boat.transform.position = m_SettingMenuTransTbl.getSettingMenuTransTbl(1).BoatPos;
					}
				}

				m_Boat.transform.eulerAngles = m_SettingMenuTransTbl.getSettingMenuTransTbl(1).BoatAngle;
				m_Player.transform.localPosition = m_SettingMenuTransTbl.getSettingMenuTransTbl(1).PlayerLocalPos;
				m_Player.transform.localEulerAngles = m_SettingMenuTransTbl.getSettingMenuTransTbl(1).PlayerLocalAngle;
				Singleton<PlayerManager>.Instance.PlayMotion( "DemoWaiting" );

				m_CameraMovePhase = CameraMovePhase.Move;
				break;

				case CameraMovePhase.Move:

				// このカメラの視野角を設定
				m_Main3DCamera.fieldOfView = Bass3Define.MainCameraPerspective2;

				if( m_CurrentCameraType == CameraType.NormalCamera )
				{
				}
				else if( m_CurrentCameraType == CameraType.FaceCamera )
				{
				}

				// The check comes before the increment, so the phase switches on the frame after
				// the damping reaches 1.
				if( mCameraMoveDamping >= 1 )
				{
					m_CameraMovePhase = CameraMovePhase.FadeIn;
				}

				mCameraMoveDamping += 2.0f * Time.deltaTime;
				break;

				case CameraMovePhase.FadeIn:
				Singleton<Fade>.Instance.InitFade( 0.0f );
				// Uses the same completion callback as the fade out, so FadeInWait waits on the
				// same flag.
				Singleton<Fade>.Instance.FadeIn( Singleton<Fade>.Instance.DefaultFadeTime , this.gameObject ,"CompleteFadeOut" );
				m_CameraMovePhase = CameraMovePhase.FadeInWait;
				break;

				case CameraMovePhase.FadeInWait:
				if( checkFadeEnd )
				{
					m_CameraMovePhase = CameraMovePhase.End;
				}
				break;

				case CameraMovePhase.End:
				break;
		}
	}

	// -------------------------------------------------- //
	private void OpenShopCategory( int openIndex )
	{
		// Stores the scroll bar height of the category being left, under its own index, before
		// mCurrentIndex changes; openIndex must be a valid index for both m_ShopCategory and
		// m_ScrollBar.
		Singleton<GameManager>.Instance.SetTitleShopScrollBarPosY( mCurrentIndex , m_ScrollBar[mCurrentIndex].transform.localPosition.y );

		mCurrentIndex = openIndex;

		for( int i = 0; i < m_ShopCategory.Length; i++ )
		{
			m_ShopCategory[i].SetActive( false );
		}

		m_ShopCategory[openIndex].SetActive(true);

		// メインカメラを有効にする
		if( openIndex == ClothesIndex )
		{
			// Both categories enable the main camera; they differ only in the camera type that is
			// recorded.
			m_MainCamera.SetActive(true);
			m_BoatCamera.SetActive(false);
			m_CurrentCameraType = CameraType.NormalCamera;
		}
		else if( openIndex == StrengthIndex )
		{
			m_MainCamera.SetActive(true);
			m_BoatCamera.SetActive(false);
			m_CurrentCameraType = CameraType.FaceCamera;
		}

		mPreIndex = mCurrentIndex;

		// Sends the phase machine back to Init, so the boat is placed again and the fade in
		// replays.
		m_CameraMovePhase = CameraMovePhase.Init;
	}

	private void FastTextFilterTouch()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");

		m_FastText.SetActive( false );

		mShopMenuGUI.SetActive( true );
	}

	private void CloseCoinShortageGUI()
	{
		m_CoinShortageGUI.SetActive(false);
	}

	private void ClosePurchaseWarningGUI()
	{
		m_PurchaseWarningGUI.SetActive(false);
	}

	/// <summary>
	/// Read each frame by the shop menu to decide which category icon is lit.
	/// </summary>
	public int CurrentShopIndex
	{
		get{ return mCurrentIndex; }
	}

	/// <summary>
	/// Reading it consumes the flag: a true result comes back once, and later reads give false
	/// until the next CompleteFadeOut.
	/// </summary>
	public bool checkFadeEnd
	{
		get
		{
			bool ret = mFadeEndFlag;
			if( mFadeEndFlag )
			{
				mFadeEndFlag = false;
			}
			return ret;
		}
	}

	/// <summary>
	/// Named as the completion callback in both the FadeOut and FadeIn calls above.
	/// </summary>
	private void CompleteFadeOut()
	{
		mFadeEndFlag = true;
	}

	/// <summary>
	/// Handlers for categories 0 and 1 (strength and clothes); each plays the button sound before
	/// switching.
	/// </summary>
	private void OpenShopCategory0()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		OpenShopCategory(0);
	}

	private void OpenShopCategory1()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		OpenShopCategory(1);
	}
}
