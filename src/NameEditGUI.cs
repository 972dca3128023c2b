/*
 * Drives the first-start setup screen. A tap counter moves through setting text pages, the name
 * edit window and finally the how-to-play tutorial. Update separately runs a small phase machine
 * that turns the player model toward a fixed angle.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameEditGUI : MonoBehaviour
{
	[SerializeField]
	private TextInput	mTextInput;
	[SerializeField]
	private GameObject	mNameEditWindow;
	[SerializeField]
	private GameObject	mTextWindow;
	[SerializeField]
	private AutoTextSetter	mText;
	[SerializeField]
	private tk2dButton		mFilter;
	/// <summary>
	/// Counts filter taps; TouchOkButton forces it to 2 so the next tap reaches OpenNextSecne.
	/// </summary>
	private int				mTouchCount;
	[SerializeField]
	private tk2dButton		mEditButton;
	[SerializeField]
	private GameObject		mMainCamera;
	[SerializeField]
	private Camera			m_Main3DCamera;
	[SerializeField]
	private GameObject		m_Player;
	[SerializeField]
	private GameObject mTitleTutorialGUI;

	private const int OpenNameEditWindowNum = 2;
	private const int OpenNextSecne = 3;
	public const int MaxAvatarNum = 20;

	public enum CameraMovePhase
	{
		Wait,
		Init,
		Move,
		End,
	}

	private readonly Vector3 NextCameraPos = new Vector3(
		81.8f, 1.7f, -78.6f );

	private readonly Vector3 NextCameraAngle = new Vector3( 0, 110.0f, 0 );

	/// <summary>
	/// A Y angle of 360 turns the model a full turn when it is interpolated from a zero rotation.
	/// </summary>
	private readonly Vector3 NextPlayerAngle = new Vector3( 0, 360, 0 );

	private CameraMovePhase	m_CameraMovePhase;

	private float 	mCameraMoveDamping;

	private Vector3	tempAngle;
	private Vector3 playerRot;

	void Start()
	{
	    mTouchCount = 0;
		mNameEditWindow.SetActive( true );
		mTextWindow.SetActive( false );

		// Init only resets the interpolation factor, then switches to Move on the next frame.
		m_CameraMovePhase = CameraMovePhase.Init;
	}

	void Update()
	{
		switch( m_CameraMovePhase )
		{

			case CameraMovePhase.Wait:
				break;

			//カメラを移動する為の情報初期化
			case CameraMovePhase.Init:
				
				mCameraMoveDamping = 0.0f;
				m_CameraMovePhase = CameraMovePhase.Move;

				break;

			//カメラを移動させる処理
			case CameraMovePhase.Move:
				// Vector3.Lerp clamps its factor to 0..1, so once the factor passes 1 the player
				// sits exactly at NextPlayerAngle.
				Vector3 nextPlayeRot = Vector3.Lerp ( playerRot,		NextPlayerAngle,		mCameraMoveDamping );
				Vector3 next    = Vector3.Lerp ( tempAngle,		NextCameraAngle,		mCameraMoveDamping );
				Vector3 nextAngle;

				nextAngle.x = next.x;
				nextAngle.y = next.y;
				nextAngle.z = next.z;

				m_Player.transform.localEulerAngles = nextPlayeRot;

				// The end check runs before the increment. The frame that reaches 1 still applies
				// the final angle, and the phase becomes End on that frame. At 2 per second the
				// turn takes about half a second.
				if( mCameraMoveDamping >= 1.0f )
				{
					m_CameraMovePhase = CameraMovePhase.End;
				}
				mCameraMoveDamping += 2.0f * Time.deltaTime;
				break;


				//移動終了
			case CameraMovePhase.End:

				break;

		}
	}

	private	void	TouchFilter()
	{
		mTouchCount++;
		Singleton< SoundManager >.Instance.PlaySE( "seButton" );
		// With the counter starting at 0, the first tap shows setting_text01, the second opens the
		// name edit window, and after OK sets it to 2 the next tap is the third.
		if( mTouchCount == OpenNameEditWindowNum )
		{
		    mFilter.gameObject.SetActive( false );
			mNameEditWindow.SetActive( true );
			mTextWindow.SetActive( false );
			mEditButton.gameObject.SetActive( false );
		}
		else if( mTouchCount == OpenNextSecne )
		{
			this.gameObject.SetActive( false );
			//アバターの着替え状態を消す
			for( int i = 0; i < MaxAvatarNum; ++i ) 
			{
				if( i != Singleton<GameManager>.Instance.PlayerData.getEquipFace() ) 
				{
					Singleton<GameManager>.Instance.PlayerData.setFacePurchasedFlag( i, false );
				}
				if( i != Singleton<GameManager>.Instance.PlayerData.getEquipClothes() ) 
				{
					Singleton<GameManager>.Instance.PlayerData.setClothesPurchasedFlag( i, false );
				}
			}
			mTitleTutorialGUI.GetComponent < HowToPlayGUI >().Open();
		}
		else
		{
			// The page is chosen by the tap count, so tap 1 loads "firststart/setting_text01".
			string fileName="firststart/setting_text" + mTouchCount.ToString("D2");
			mText.setTextFileName( fileName, 5 );
		}
	}

	private	void	TouchOkButton()
	{
		// Setting 2 shows page 02 here. The next filter tap then increments to 3 and closes this
		// screen.
		mTouchCount = 2;
		Singleton< SoundManager >.Instance.PlaySE( "seButton" );
		mNameEditWindow.SetActive( false );
		mTextWindow.SetActive( true );
		string fileName="firststart/setting_text" + mTouchCount.ToString("D2");
		mText.setTextFileName( fileName,   5 );
		mFilter.gameObject.SetActive( true );
	}
}
