using UnityEngine;

/// <summary>
/// 魚の体力ゲージの演出パラメータ. One set of values, read each frame by FishLifeGauge.
/// </summary>
public class FishLifeGaugeTbl : MonoBehaviour {
	#region Variable declaration
	[System.Serializable]
	public struct FishLifeGaugeInfo
	{
		//ゲージの色が変わる速さ(1秒あたり)
		public float ColorChangeSpeed;
		//暴れている時に枠の色を点滅させるか
		public bool IsColorAnimation;
		//アイコンのコマ送りの速さ
		public float IconChangeTime;
		//アイコンが次のコマに変わるまでの値
		public float IconChangeWaitTime;
	}

	[SerializeField] private FishLifeGaugeInfo m_FishLifeGaugeInfo;
	#endregion

	#region Function
	/// <summary>
	/// 体力ゲージの演出パラメータを取得する
	/// </summary>
	public FishLifeGaugeInfo getFishLifeGaugeTbl()
	{
		return m_FishLifeGaugeInfo;
	}
	#endregion
}
