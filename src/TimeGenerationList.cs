using UnityEngine;

/// <summary>
/// 魚の出現時間のパターン: for one fish kind (the row index is the FishType), the chance in percent
/// that a fish is active, by hour of the day.
/// </summary>
[System.Serializable]
public class TimeGenerationList
{
	//時間帯毎の出現確率
	[System.Serializable]
	public class TimeProbability
	{
		[Header("開始時間(時)")]
		public int StartTime;

		[Header("出現確率(%)")]
		public int Probability;
	}

	[SerializeField, Header("魚の名前")]
	private string m_FishName;

	/// <summary>
	/// Bands in rising StartTime order; each lasts until the next one starts.
	/// </summary>
	[SerializeField, Header("時間帯毎の出現確率(開始時間順)")]
	private TimeProbability[] m_TimeProbability;

	/// <summary>
	/// 時間から出現確率を取得する
	/// </summary>
	/// <param name="hour">時間(時)</param>
	/// <returns>出現確率(%)</returns>
	public int GetTimeProbability(int hour)
	{
		// The last band that has started by this hour applies, so an hour past the final start
		// (the preview passes 99) keeps the final band. An hour before the first band, or an
		// empty pattern, gives 0: the fish does not appear.
		int probability = 0;
		if (m_TimeProbability == null)
		{
			return probability;
		}
		for (int i = 0; i < m_TimeProbability.Length; i++)
		{
			if (m_TimeProbability[i].StartTime <= hour)
			{
				probability = m_TimeProbability[i].Probability;
			}
		}
		return probability;
	}
}
