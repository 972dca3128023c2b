using UnityEngine;

/// <summary>
/// 魚のコンディション毎の生成確率: for one fish kind (the row index is the FishType), the rates
/// that scale a spot's spawn weight by weather and by hour.
/// </summary>
[System.Serializable]
public class FishConditionGenerationRate
{
	//時間帯毎の倍率
	[System.Serializable]
	public class TimeRate
	{
		[Header("開始時間(時)")]
		public int StartTime;

		[Header("倍率")]
		public float Rate;
	}

	[SerializeField, Header("魚の名前")]
	private string m_FishName;

	[SerializeField, Header("天候毎の倍率(0:晴れ 1:曇り 2:雨)")]
	private float[] m_WeatherRate;

	/// <summary>
	/// Bands in rising StartTime order; each lasts until the next one starts.
	/// </summary>
	[SerializeField, Header("時間帯毎の倍率(開始時間順)")]
	private TimeRate[] m_TimeRate;

	/// <summary>
	/// 天候と時間で補正した生成確率を取得する
	/// </summary>
	/// <param name="probability">補正前の生成確率</param>
	/// <param name="hour">時間(時)</param>
	/// <param name="weather">天候</param>
	/// <returns>補正後の生成確率(四捨五入)</returns>
	public int GetStageGenerationRate(int probability, int hour, GameManager.Weather weather)
	{
		// A weather or hour with no row leaves the weight unscaled (rate 1), so missing rows never
		// remove a fish; a weight of 0 stays 0 whatever the rates.
		float weatherRate = 1.0f;
		int weatherIndex = (int)weather;
		if (m_WeatherRate != null && weatherIndex >= 0 && weatherIndex < m_WeatherRate.Length)
		{
			weatherRate = m_WeatherRate[weatherIndex];
		}

		float timeRate = 1.0f;
		if (m_TimeRate != null)
		{
			for (int i = 0; i < m_TimeRate.Length; i++)
			{
				if (m_TimeRate[i].StartTime <= hour)
				{
					timeRate = m_TimeRate[i].Rate;
				}
			}
		}

		// For example 40 with rain 1.5 and morning 1.2 gives 72.
		return Mathf.RoundToInt(probability * weatherRate * timeRate);
	}
}
