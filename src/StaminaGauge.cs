/*
 * Drives the stamina gauge each frame. The stamina ratio scales the bar's width and places it in a
 * band: green above 0.5, yellow above 0.25, red otherwise. When the band changes, the bar fades
 * from the old band's colour to the new one, and while red the frame pulses. A timer cycles one
 * visible text among stamina, level progress and attack level. The level text is rebuilt each
 * frame from the player's LV and EXP and the experience correction parameters. OnEnable resets the
 * colours, the band and the text cycle, so every activation starts green on the stamina text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スタミナゲージの更新用のスクリプト
/// </summary>
public class StaminaGauge : MonoBehaviour
{
    #region Data...
    /// <summary>
    /// カラーバーでつかうカラー
    /// </summary>
    public enum ColorBarState
    {
        Green,      // 1/2より大きい
        Yellow,     // 1/4より大きい
        Red,        // 1/4以下
    }

    /// <summary>
    /// The order of these values must match m_TextObject, because the index i is compared with the
    /// enum's int value; Num is the count of texts.
    /// </summary>
    private enum TextStatus
    {
        Stamina,        // スタミナ表示
        Level,          // Lvの表示
        AttackLevel,    // 攻撃Lvの表示
        Num,            // 数
    }
#endregion

    // 緑色になる割合
    private const float GreenRate = 0.5f;
    // 黄色になる割合
    private const float YellowRate = 0.25f;
    // 色の変化速度
    private const float ColorChangeSpeed = 5f;
    // 区切り文字
    private const string Slash = "/";

    // 体力ゲージのバー
    [SerializeField]
	tk2dSprite  m_FishLifeGaugeBar;
	// 体力ゲージの枠
	[SerializeField]
	tk2dSprite m_FishLifeGaugeFrame;

	/// <summary>
	/// Added to alpha once per frame while in the red band, so the pulse speed depends on frame
	/// rate.
	/// </summary>
	[SerializeField]
	// 色替わり倍率
	float mColorChange;

	//体力
	[SerializeField]
	UnityEngine.UI.Text m_StaminaNumText;

    /// <summary>
    /// Each of these Text fields is rewritten every frame, even while its object is hidden.
    /// </summary>
    [SerializeField][Header("レベルのText")]
    UnityEngine.UI.Text m_LevelNumText;
    [SerializeField][Header("次のレベルの経験値のText")]
    UnityEngine.UI.Text m_NextLvNumText;
    [SerializeField][Header("アタックのレベル")]
    UnityEngine.UI.Text m_AttackLvText;

    [SerializeField][Header("テキストのオブジェクト")]
    GameObject[] m_TextObject;

    /// <summary>
    /// These label strings are joined in front of the experience numbers in the next-level text.
    /// </summary>
    [SerializeField][Header("Lvのテキスト")]
    private string m_LvText;
    [SerializeField][Header("NextLvのテキスト")]
    private string m_LvNextText;
    [Header("スペーステキスト")]
    [SerializeField]
    private string m_SpacetText;

	// カラーバーの状態
	ColorBarState mColorBarState;
	// 前回のカラーバーの状態
	ColorBarState mPrevColorBarState;

	// 現在の色
	Color mCurrentColor;
	// 目標の色
	Color mTargetColor;
	// 色タイマー
	float mColorTimer;

    // 現在のテキスト表示
    TextStatus m_TextStatus;
    // テキスト切り替えタイマー
    private float mTextChangeTimer;

	// ラッシュ状態
	bool mIsRampage;

	// 枠の点滅用の値
	private float alpha;

	// 線の色テーブル(遷移を設けるのでtk2dSprite.ColorChannelのシンプルな作りでなくUnityの標準色を使用する)
	Color[]	ColorTable = new[] {
		Color.green,
		Color.yellow,
		Color.red,
	};

	/// <summary>
	/// The green state and colours are set directly, so the first Update in the green band starts
	/// no fade.
	/// </summary>
	void OnEnable(){
		m_FishLifeGaugeBar.color = Color.green;
		mCurrentColor = Color.green;
		mTargetColor = Color.green;
		mColorBarState = ColorBarState.Green;
		mPrevColorBarState = ColorBarState.Green;

		m_TextStatus = TextStatus.Stamina;
		// m_TextObject needs at least three entries; only the stamina one is left active.
		for (int i = 0; i < (int) TextStatus.Num; ++i)
			m_TextObject[i].SetActive (i == (int)m_TextStatus);

		// The cycle timer starts at the full interval from GameParame.
		mTextChangeTimer = Singleton<DefineTable>.Instance.GameParame.GUI_StaminaGUITextChangeTime;
		
	}

    void Update()
    {
        // 体力の割合を取得
        float rate = Singleton<PlayerManager>.Instance.Player.NowStamina / Singleton<PlayerManager>.Instance.Player.MaxStamina;

        // GUI体力ゲージに設定
        m_FishLifeGaugeBar.transform.localScale = new Vector3(rate, 1f, 1f);

        // カラーバーの状態が変わったかどうか(クロスフェード処理に使用)
        bool isChange = false;

		// 固定値と体力の割り合いを比較する
		
		if (rate > 0.5f)
		{
			// 前回と状態が違う場合カラーバーの状態変更処理を行う
			if(mColorBarState != StaminaGauge.ColorBarState.Green)
			{
				// 前回のカラーバーの状態を取得
				mPrevColorBarState = mColorBarState;
				// カラーバーの状態を「Green」に設定する
				mColorBarState = StaminaGauge.ColorBarState.Green;
				// カラー変更フラグを立てる
				isChange = true;
			}
		}
		else if(rate <= 0.5f && rate > 0.25f)
		{
			// 前回と状態が違う場合カラーバーの状態変更処理を行う
			if(mColorBarState != StaminaGauge.ColorBarState.Yellow)
			{
				// 前回のカラーバーの状態を取得
				mPrevColorBarState = mColorBarState;
				// カラーバーの状態を「Yellow」に設定する
				mColorBarState = StaminaGauge.ColorBarState.Yellow;
				// カラー変更フラグを立てる
				isChange = true;
			}
		}
		else
		{
			// 前回と状態が違う場合カラーバーの状態変更処理を行う
			if(mColorBarState != StaminaGauge.ColorBarState.Red )
			{
				// 前回のカラーバーの状態を取得
				mPrevColorBarState = mColorBarState;
				// カラーバーの状態を「Red」に設定する
				mColorBarState = StaminaGauge.ColorBarState.Red;
				// カラー変更フラグを立てる
				isChange = true;
			}
		}

        // 体力ゲージが無くなった時に画像が無くなっていしまうので
        // 体力ゲージが無くなる事はしない様に少量入れておく
        if (rate <= 0.01f)
		{
            rate = 0.01f;
		}
		
		// A band change restarts the fade: the start colour comes from the previous band and the
		// target from the current one, looked up through ColorTable in green, yellow, red order.
		if( isChange)
		{
			// 前回の状態のカラーをテーブルから取得
			mCurrentColor = ColorTable[(int)mPrevColorBarState];
			// 現在の状態のカラーをテーブルから取得
			mTargetColor = ColorTable[(int)mColorBarState];
			// タイマーを初期化
			mColorTimer = 0.0f;
		}

		// 色の補完
		m_FishLifeGaugeBar.color = Color.Lerp(mCurrentColor,mTargetColor,mColorTimer);
		// The timer grows by 5 per second, so the fade finishes in 0.2 s; Color.Lerp clamps t, so
		// the timer growing past 1 holds the target colour.
		mColorTimer += Time.deltaTime * 5;
		
		// フレームインの設定
		if( mColorBarState == ColorBarState.Red  )
		{
			// alpha keeps rising while red, so the green and blue channels follow a sine wave. At
			// alpha = π/2 both are 1, and red is left unchanged.
			alpha += mColorChange;
			
			Color color = m_FishLifeGaugeFrame.color;
			color.g = Mathf.Sin(alpha);
			color.b = Mathf.Sin(alpha);
			m_FishLifeGaugeFrame.color = color;
		}
		else
		{
			
			// Leaving the red band resets the pulse phase and sets the frame to opaque white.
			mIsRampage = false;
			alpha = 0;
			
			Color color = m_FishLifeGaugeFrame.color;
			color.r = 1;
			color.g = 1;
			color.b = 1;
			color.a = 1;
			m_FishLifeGaugeFrame.color = color;
			
		}

        // テキスト切り替えタイマーの処理
        mTextChangeTimer -= Time.deltaTime;
        // タイマーが0になったら
        if(mTextChangeTimer < 0)
        {
            // テキスト切り替えタイマーをリセットする
            mTextChangeTimer = Singleton<DefineTable>.Instance.GameParame.GUI_StaminaGUITextChangeTime;

            // テキストの状態を次に進める
            m_TextStatus++;
            // 配列の上限を超えたら最初に戻す
            if(m_TextStatus == TextStatus.Num)
            {
                // Going past the last text wraps back to the stamina text, so the order is
                // stamina, level, attack level, and repeat.
                m_TextStatus = TextStatus.Stamina;
            }
        }

		//体力を更新
		if( Singleton<PlayerManager>.Instance.Player.NowStamina<= 1 )
		{
			// At or below 1 the value is rounded up, so 0.3 shows as 1 until stamina reaches 0;
			// above 1 it is rounded down, so 57.8 shows as 57.
			m_StaminaNumText.text = Mathf.CeilToInt( Singleton<PlayerManager>.Instance.Player.NowStamina ).ToString() +"/" + Singleton<PlayerManager>.Instance.Player.MaxStamina.ToString();
		}else{
			m_StaminaNumText.text = Mathf.FloorToInt( Singleton<PlayerManager>.Instance.Player.NowStamina ).ToString() +"/" + Singleton<PlayerManager>.Instance.Player.MaxStamina.ToString();
		}
        
        /// プレイヤーのレベル情報を更新
        /// 現在LV
        int beforelv = 0;
        // 次のLvまでの経験地
        int NextLvEx = 0;

        // 10LVになるまでの必要経験値を加算
        if (Singleton<DefineTable>.Instance.PlayerParame.EXPCorrectionLevel > Singleton<GameManager>.Instance.PlayerData.LV)
        {
            // Below the correction level, the need is LV × BaseExpNum × EXPCorrectionVolume,
            // rounded.
            NextLvEx += Mathf.RoundToInt(Singleton<GameManager>.Instance.PlayerData.LV * Bass3Define.BaseExpNum * Singleton<DefineTable>.Instance.PlayerParame.EXPCorrectionVolume);
        }
        else
        {
            // At or above it, the need is a corrected part plus an uncorrected part. For example,
            // with correction level 10, LV 12, base 100 and volume 0.5, it is 9 × 100 × 0.5 = 450
            // plus (12 − 9) × 100 = 300, giving 750.
            NextLvEx += Mathf.RoundToInt((Singleton<DefineTable>.Instance.PlayerParame.EXPCorrectionLevel - 1) * Bass3Define.BaseExpNum * Singleton<DefineTable>.Instance.PlayerParame.EXPCorrectionVolume);
            NextLvEx += (Singleton<GameManager>.Instance.PlayerData.LV - (Singleton<DefineTable>.Instance.PlayerParame.EXPCorrectionLevel - 1)) * Bass3Define.BaseExpNum;
        }

        // 現在のLvから10LVまでの経験値
        for (int i = 1; i < Singleton<GameManager>.Instance.PlayerData.LV; i++)
        {
            // beforelv adds up the requirement of each level below the current one. A level whose
            // correction is not 1 uses i × base × correction; otherwise it uses the same two-part
            // formula as NextLvEx with i in place of LV.
            if (Singleton<DefineTable>.Instance.PlayerParame.GetEXPCorrection(i + 1) != 1.0f)
            {
                beforelv += Mathf.RoundToInt(i * Bass3Define.BaseExpNum * Singleton<DefineTable>.Instance.PlayerParame.GetEXPCorrection(i + 1));
            }
            else
            {
                beforelv += Mathf.RoundToInt((Singleton<DefineTable>.Instance.PlayerParame.EXPCorrectionLevel - 1) * Bass3Define.BaseExpNum * Singleton<DefineTable>.Instance.PlayerParame.EXPCorrectionVolume);
                beforelv += Mathf.RoundToInt((i - (Singleton<DefineTable>.Instance.PlayerParame.EXPCorrectionLevel - 1)) * Bass3Define.BaseExpNum);

            }
        }
        // The shown progress is the EXP above the sum of the earlier levels, over the current
        // level's requirement.
        m_NextLvNumText.text = m_SpacetText + m_LvNextText + (Singleton<GameManager>.Instance.PlayerData.EXP - beforelv) + "/" + NextLvEx;
        m_LevelNumText.text = Singleton<GameManager>.Instance.PlayerData.LV.ToString();
        // The attack parameter for PlayerLV is doubled and shown out of 100.
        m_AttackLvText.text = (Singleton<DefineTable>.Instance.PlayerParame.GetAttackParameter(Singleton<GameManager>.Instance.PlayerLV) * 2).ToString() + "/100";

        // 表示する文字情報を更新
        for (int i=0;i<(int)TextStatus.Num;++i)
            m_TextObject[i].SetActive(i == (int)m_TextStatus);
	}
}
