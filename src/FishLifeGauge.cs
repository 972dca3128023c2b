/*
 * Draws the hooked fish's life gauge each frame. The bar is scaled by current over max life and
 * colored green, yellow or red by that rate. While the fish rampages, the frame flashes, the fish
 * icon animates and turns red along with the bar, and an indicator is shown; otherwise these
 * return to their resting look. A defense success then forces the indicator on with its success
 * sprite.
 */
using UnityEngine;

public class FishLifeGauge : MonoBehaviour {

	public enum ColorBarState
	{
		Green,
		Yellow,
		Red,
	}
	/// <summary>
	/// Bands: above 0.5 is green, above 0.25 up to 0.5 is yellow, and 0.25 or less is red.
	/// </summary>
	private const float GreenRate = 0.5f;
	private const float YellowRate = 0.25f;

	[SerializeField]
	private tk2dSprite m_FishLifeGaugeBar;

	[SerializeField]
	private tk2dSprite m_FishLifeGaugeFrame;

	[SerializeField]
	private tk2dSprite m_FishLifeGaugeFishIcon;

	[SerializeField]
	private tk2dSprite m_DontReel;

	[SerializeField]
	private float mColorChange;

	/// <summary>
	/// The current band and the band before the last change; the previous band gives the starting
	/// color of a transition.
	/// </summary>
	private ColorBarState mColorBarState;
	private ColorBarState mPrevColorBarState;

	Color[] ColorTable = new Color[]{ Color.green
									, Color.yellow
									, Color.red
									};
	
	private Color mCurrentColor;
	private Color mTargetColor;
	private float mColorTimer;

	private bool mIsRampage = false;
	private float alpha = 0.0f;

	private int mAnimeTextureIndex = 0;
	private float mFrameTime = 0.0f;
	private int mLoopNum = 0;
	private const int mMaxAnimeTextureIndex = 4;

	private Color mLifeColor;
	void Start () {
	
	}


	void OnEnable()
	{
		m_FishLifeGaugeBar.color = Color.green;
		mCurrentColor = Color.green;
		mTargetColor = Color.green;
		mColorBarState = ColorBarState.Green;
		mPrevColorBarState = ColorBarState.Green;
		m_DontReel.gameObject.SetActive( false );

	}

	// Update is called once per frame
	void Update () {
		// For example, 30 of 120 life gives 0.25, which falls in the red band because yellow needs
		// more than 0.25.
		float lifeRate = ( Singleton<FishManager>.Instance.getFightFishCurrentLife() ) / Singleton<FishManager>.Instance.getFightFishMaxLife();

		m_FishLifeGaugeBar.transform.localScale = new Vector3( lifeRate, 1.0f, 1.0f );

		// 色変更フラグ
		bool mColorChangeFlag = false;

		if( GreenRate < lifeRate )
		{
			if( mColorBarState != ColorBarState.Green )
			{
				mPrevColorBarState = mColorBarState;
				mColorBarState = ColorBarState.Green;
				mColorChangeFlag = true;
			}
		}
		else if( ( YellowRate < lifeRate )&&( lifeRate <= GreenRate ) )
		{
			if( mColorBarState != ColorBarState.Yellow )
			{
				mPrevColorBarState = mColorBarState;
				mColorBarState = ColorBarState.Yellow;
				mColorChangeFlag = true;
			}
		}
		else
		{
			if( mColorBarState != ColorBarState.Red )
			{
				mPrevColorBarState = mColorBarState;
				mColorBarState = ColorBarState.Red;
				mColorChangeFlag = true;
			}
		}

		// ゼロだったら消える
		if( lifeRate <= 0.01f )
		{
			lifeRate = 0.01f;
		}

		// Only a band change resets the blend, so mColorTimer grows from 0 toward 1; Color.Lerp
		// clamps values above 1.
		if( mColorChangeFlag )
		{
			mCurrentColor = ColorTable[ (int)mPrevColorBarState ];
			mTargetColor = ColorTable[ (int)mColorBarState ];
			mColorTimer = 0.0f;
		}

		m_FishLifeGaugeBar.color = Color.Lerp( mCurrentColor, mTargetColor, mColorTimer );

		mColorTimer += Time.deltaTime * Singleton<GameManager>.Instance.FishLifeGaugeTbl.getFishLifeGaugeTbl().ColorChangeSpeed;

		if( Singleton<FishManager>.Instance.IsRampageFlag() )
		{
			// Grows by mColorChange every frame, independent of deltaTime; when color animation is
			// on, its sine sets the frame's green and blue.
			alpha += mColorChange;

			Color mCol = m_FishLifeGaugeFrame.color;
			if( Singleton<GameManager>.Instance.FishLifeGaugeTbl.getFishLifeGaugeTbl().IsColorAnimation )
			{
				mCol.g = Mathf.Sin( alpha );
				mCol.b = Mathf.Sin( alpha );
			}
			else
			{
				mCol.g = 1.0f;
				mCol.b = 1.0f;
			}


			m_FishLifeGaugeFrame.color = mCol;

			// どう？？とアイコンを表示
			m_DontReel.gameObject.SetActive( true );

			// アイコンを回す
			mFrameTime += Singleton<GameManager>.Instance.FishLifeGaugeTbl.getFishLifeGaugeTbl().IconChangeTime * Time.deltaTime;
			// The wait counter grows by IconChangeTime per second; each time it reaches
			// IconChangeWaitTime, the icon steps one frame and the counter restarts at 0.
			if( mFrameTime >= Singleton<GameManager>.Instance.FishLifeGaugeTbl.getFishLifeGaugeTbl().IconChangeWaitTime )
			{
				mAnimeTextureIndex++;

				if( mAnimeTextureIndex == mMaxAnimeTextureIndex )
				{
					mAnimeTextureIndex = 0;
				}
				mFrameTime = 0.0f;

				m_FishLifeGaugeFishIcon.SetSprite( "g_fish_hp_gage_icon" + mAnimeTextureIndex.ToString( "D2" ) );

				mLoopNum++;

			}
			mCol = m_FishLifeGaugeFishIcon.color;
			mCol.r = 1.0f;
			mCol.g = 0.0f;
			mCol.b = 0.0f;
			mCol.a = 1.0f;
			m_FishLifeGaugeFishIcon.color = mCol;
			m_FishLifeGaugeBar.color = mCol;
		}
		else
		{
			// ランピフラグを落とす
			mIsRampage = false;
			// Leaving rampage resets the flash phase and icon animation, so the next rampage
			// starts from the first frame.
			alpha = 0.0f;
			
			Color mCol = m_FishLifeGaugeFrame.color;
			mCol.r = 1.0f;
			mCol.g = 1.0f;
			mCol.b = 1.0f;
			mCol.a = 1.0f;
			m_FishLifeGaugeFrame.color = mCol;
			
			m_DontReel.gameObject.SetActive( false );
			mAnimeTextureIndex = 0;
			mFrameTime = 0.0f;
			mLoopNum = 0;

			m_FishLifeGaugeFishIcon.SetSprite( "g_fish_hp_gage_icon00" );
			mCol= m_FishLifeGaugeFishIcon.color;
			mCol.r = 1.0f;
			mCol.g = 1.0f;
			mCol.b = 1.0f;
			mCol.a = 1.0f;
			m_FishLifeGaugeFishIcon.color = mCol;
			m_FishLifeGaugeBar.color = ColorTable[ (int)mColorBarState ];
		}

		// うなずき失敗の警告
		if( Singleton<FishManager>.Instance.IsDefenseSucces )
		{
			// Runs after the rampage branch, so a defense success shows the indicator even when
			// that branch hid it.
			m_DontReel.gameObject.SetActive( true );
			m_DontReel.SetSprite( "e_defense_success" );
		}
		else
		{
			// Without a success, only the sprite is swapped; visibility stays as the rampage
			// branch left it.
			m_DontReel.SetSprite( "e_warning" );
		}

	}

	
}
