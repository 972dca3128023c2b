/*
 * Scales the gauge each frame by the share of play time that is left; an extension only adds
 * minutes to the limit.
 */
using UnityEngine;

/// <summary>
/// 残り時間ゲージ。開始から終了までのゲーム内時間（分）に対する残りを x スケールで表す。
/// タイムアップ後に動画で延長すると、その分だけ終了が延びてゲージが戻る。
/// </summary>
public class TimeManage : MonoBehaviour {
	private const float FreeFishingExtensionTime = 60f;	// フリーフィッシングの延長時間（分）
	private const float MissionExtensionTime = 30f;		// ミッション・VS の延長時間（分）

	[SerializeField] private tk2dSprite m_TimeGauge;	// 残り時間ゲージ
	private float mExtensionTime;						// 延長した時間の合計（分）
	private float mGaugeScaleX = -1f;					// ゲージが満タンのときの x スケール

	void Update()
	{
		UpdateGauge();
	}

	/// <summary>
	/// タイムアップを戻す：延長時間の分だけ終了を延ばす
	/// </summary>
	public void TimeExtension()
	{
		bool isFree = Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing;
		mExtensionTime += isFree ? FreeFishingExtensionTime : MissionExtensionTime;
	}

	/// <summary>
	/// 延長した分をすぐゲージに反映する
	/// </summary>
	public void ReStartInit()
	{
		UpdateGauge();
	}

	private void UpdateGauge()
	{
		if (m_TimeGauge == null)
		{
			return;
		}
		// The full width is read from the sprite once; -1 marks it as not yet captured.
		if (mGaugeScaleX < 0f)
		{
			mGaugeScaleX = m_TimeGauge.scale.x;
		}
		float limit = (Singleton<GameManager>.Instance.GetEndTime() - Singleton<GameManager>.Instance.GetStartTime()) * 60f + mExtensionTime;
		// Example: a start of 6 and an end of 18 give (18 - 6) × 60 = 720; a 60-minute extension
		// makes 780, and a game time of 390 leaves a rate of 0.5.
		float rate = limit > 0f ? Mathf.Clamp01((limit - Singleton<StageFlow>.Instance.getGameTime()) / limit) : 0f;
		Vector3 s = m_TimeGauge.scale;
		m_TimeGauge.scale = new Vector3(mGaugeScaleX * rate, s.y, s.z);
	}
}
