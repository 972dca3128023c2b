/*
 * Drives the warning sprite shown while a hooked fish's tension is high. OpenStart caches the
 * fight fish and hides the sprite. Update pulses the sprite's alpha while the tension gauge is at
 * or above the tension threshold, and fades it out otherwise. OnDisable stops the electric-current
 * sound effect.
 */
using UnityEngine;

public class FightGUI : GUIBase {

	[Header("テンションがある程度上った時の表記")]
	[SerializeField]
	private tk2dSprite m_TensionHighSprite;

	private Fish mFightFish;

	private Color mMoveColor = Color.white;

	private readonly Color AlphaColor = new Color( 1, 1, 1, 0 );

	/// <summary>
	/// Holds +1 or -1 and flips whenever alpha reaches 0 or 1, so the pulse bounces between the
	/// two.
	/// </summary>
	private float correctionSign = 1;

	void Start()
	{

	}

	public override void OpenStart()
	{
		if( Singleton<FishManager>.Instance.FightFish )
		{
			mFightFish = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
		}

		m_TensionHighSprite.color = AlphaColor;
		mMoveColor = AlphaColor;
	}

	void OnDisable()
	{
		if( Singleton<SoundManager>.IsCreateAlive )
		{
			Singleton<SoundManager>.Instance.StopSE( "seElectricCurrent" );
		}
	}

	void Update()
	{
		if( !GUI.activeInHierarchy ) return;

		// Nothing animates until OpenStart has found a fight fish.
		if( !mFightFish ) return;

		if( Singleton<DefineTable>.Instance.FishParame.TensionDepthsRunMAX <= mFightFish.TensionGaugeValue )
		{
			mMoveColor.a += Singleton<DefineTable>.Instance.GameParame.FightControl_TensionHighSpeed * Time.deltaTime * correctionSign;
			if( mMoveColor.a >= 1.0f || mMoveColor.a <= 0.0f )
			{
				correctionSign *= -1;
				mMoveColor.a = Mathf.Clamp01( mMoveColor.a );
			}

			m_TensionHighSprite.color = mMoveColor;
		}
		else
		{
			mMoveColor.a += Singleton<DefineTable>.Instance.GameParame.FightControl_TensionHighSpeed * Time.deltaTime * -1;

			if( mMoveColor.a <= 0.0f )
			{
				mMoveColor.a = 0.0f;
			}

			m_TensionHighSprite.color = mMoveColor;
		}
	}
}
