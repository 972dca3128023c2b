using UnityEngine;

/// <summary>
/// 魚のexcelデータ (Data/FishInfo): the per-fish tables, indexed by FishManager.FishType, and the
/// fight and notice tables that the fishing code looks values up in.
/// </summary>
public class FishExcelData : BaseExcelData
{
	/// <summary>
	/// サイズ帯: Total is the longest length (cm) of the band.
	/// </summary>
	[System.Serializable]
	public class SizeRangeData
	{
		[Header("サイズ帯の最大長さ(cm)")]
		public float Total;
	}

	/// <summary>
	/// 撒き餌で寄ってくる時の生成数とサイズの幅
	/// </summary>
	[System.Serializable]
	public class BaitWindingCreate
	{
		[Header("生成数")]
		public int CreateNum;

		[Header("最大サイズ")]
		public SchoolChild.SizeType MaxSize;

		[Header("最小サイズ")]
		public SchoolChild.SizeType MinSize;
	}

	/// <summary>
	/// 魚一種類分のデータ
	/// </summary>
	[System.Serializable]
	public class BassFish
	{
		[Header("名前")]
		public string name;

		[Header("サイズ帯(0:Monster 1:Big 2:Middle 3:Small)")]
		public SizeRangeData[] SizeRange;

		[Header("撒き餌の大きさ毎の生成(0:小 1:中 2:大)")]
		public BaitWindingCreate[] BaitWinding;
	}

	[SerializeField, Header("====================/魚毎のデータ(FishType順)/===================")]
	private BassFish[] m_BassFishData;
	[SerializeField, Header("====================/気づき値の確率/===================")]
	private FishNoticeProbability m_FishNoticeProbability;
	[SerializeField, Header("====================/ファイトのパラメーター/===================")]
	private FishFightParameterSet m_FishFightParame;

	public BassFish[] BassFishData { get { return m_BassFishData; } }
	public FishFightParameterSet FishFightParame { get { return m_FishFightParame; } }

	/// <summary>
	/// 距離・サイズ・魚種から気づく確率(%)を取得する
	/// </summary>
	/// <param name="distance">ルアーと魚の水平距離</param>
	/// <param name="sizeType">魚のサイズ</param>
	/// <param name="fishType">魚の種類</param>
	/// <param name="lureShape">ルアーの形状(小型・大型で補正表を切り替える)</param>
	public float GetFishNoticeProbability(float distance, SchoolChild.SizeType sizeType, FishManager.FishType fishType, LureAction.LureShapeStatus lureShape)
	{
		// The fish's own band gives the chance; a fish with no row, or a distance outside its
		// bands, is never noticed (0).
		FishNoticeProbability.RangeNotice fishNotice = FindNotice(m_FishNoticeProbability.FishRangeNotice, (int)fishType, distance);
		if (fishNotice == null)
		{
			return 0.0f;
		}

		// The size row scales it, from the big-lure table for big lures and the small one
		// otherwise; with no matching row the chance is left as it is.
		FishNoticeProbability.RangeNoticeParameter[] sizeTable = lureShape == LureAction.LureShapeStatus.Big
			? m_FishNoticeProbability.SizeRangeNoticeCorrection_Big
			: m_FishNoticeProbability.SizeRangeNoticeCorrection;
		FishNoticeProbability.RangeNotice sizeNotice = FindNotice(sizeTable, (int)sizeType, distance);
		float correction = sizeNotice == null ? 1.0f : sizeNotice.NoticeProbability;

		// For example 40 % at 0.5 gives 20 %.
		return fishNotice.NoticeProbability * correction;
	}

	/// <summary>
	/// 重量からオーバーアピールで逃げる確率(%)を取得する. No band for the weight gives 0.
	/// </summary>
	public float GetOverAppealProbability(float weight)
	{
		FishFightParameterSet.SizeProbability band = FindBand(m_FishFightParame.OverAppeal_Probability, weight);
		// Stored as a fraction, returned in percent like EscapeDeepMoveProbability: 0.3 gives 30.
		return band == null ? 0.0f : band.Probability * 100;
	}

	/// <summary>
	/// 重量による巻取り速度の補正値. No band for the weight gives 1 (no change).
	/// </summary>
	public float GetFishWeightSubLineCorrection(float weight)
	{
		FishFightParameterSet.SizeProbability band = FindBand(m_FishFightParame.SubLineFishWeightCorrection, weight);
		return band == null ? 1.0f : band.Probability;
	}

	/// <summary>
	/// 残り体力の割合による巻取り速度の補正値. No band for the rate gives 1 (no change).
	/// </summary>
	public float GetFishLifeSubLineCorrection(float currentLife, float maxLife)
	{
		float lifeRate = maxLife > 0.0f ? currentLife / maxLife : 0.0f;
		FishFightParameterSet.SizeProbability band = FindBand(m_FishFightParame.SubLineFishLifeCorrection, lifeRate);
		return band == null ? 1.0f : band.Probability;
	}

	/// <summary>
	/// コンボ数による追加ダメージの倍率. Counts past the table use its last entry, counts below 0
	/// the first; an empty table adds nothing (0).
	/// </summary>
	public float GetComboDamageRate(int combo)
	{
		float[] table = m_FishFightParame.ComboDamageDecision;
		if (table == null || table.Length == 0)
		{
			return 0.0f;
		}
		return table[Mathf.Clamp(combo, 0, table.Length - 1)];
	}

	/// <summary>
	/// ためたゲージの割合(0～1)による攻撃の補正値. The gauge is split into as many equal steps as
	/// the table has values: with ten values, 0.35 reads the fourth. No table gives 1.
	/// </summary>
	public float GetPlayerAttackGaugeCorrection(float gaugeRate)
	{
		FishFightParameterSet.HookSizeDecision[] table = m_FishFightParame.PlayerAttackGaugeCorrection;
		if (table == null || table.Length == 0 || table[0].HookStrength == null || table[0].HookStrength.Length == 0)
		{
			return 1.0f;
		}
		float[] steps = table[0].HookStrength;
		int index = Mathf.Clamp(Mathf.FloorToInt(gaugeRate * steps.Length), 0, steps.Length - 1);
		return steps[index];
	}

	/// <summary>
	/// プレイヤーのランクと魚のサイズによる攻撃の補正値: row by rank, value by size. A rank or size
	/// with no entry gives 1.
	/// </summary>
	public float GetPlayerRankSizeCorrection(SchoolChild.SizeType sizeType, GameManager.PlayerRankNum rank)
	{
		FishFightParameterSet.HookSizeDecision[] table = m_FishFightParame.PlayerRankWaitCorrection;
		int rankIndex = (int)rank;
		int sizeIndex = (int)sizeType;
		if (table == null || rankIndex < 0 || rankIndex >= table.Length || table[rankIndex].HookStrength == null
			|| sizeIndex < 0 || sizeIndex >= table[rankIndex].HookStrength.Length)
		{
			return 1.0f;
		}
		return table[rankIndex].HookStrength[sizeIndex];
	}

	/// <summary>
	/// 撒き餌の大きさ毎の生成数とサイズの幅を取得する
	/// </summary>
	/// <returns>生成数. A fish or bait size with no row logs an error and gives 0, with Small for
	/// both sizes.</returns>
	public int GetMaxMinCreateSizeAndCount(FishManager.FishType fishType, BaitWindingAreaGenerate.CreateSize createSize, out SchoolChild.SizeType max, out SchoolChild.SizeType min)
	{
		int fishIndex = (int)fishType;
		int sizeIndex = (int)createSize;
		if (m_BassFishData == null || fishIndex < 0 || fishIndex >= m_BassFishData.Length || m_BassFishData[fishIndex].BaitWinding == null
			|| sizeIndex < 0 || sizeIndex >= m_BassFishData[fishIndex].BaitWinding.Length)
		{
			Debug.LogError("GetMaxMinCreateSizeAndCount 生成情報が存在しません:" + fishType + " " + createSize);
			max = SchoolChild.SizeType.Small;
			min = SchoolChild.SizeType.Small;
			return 0;
		}
		BaitWindingCreate create = m_BassFishData[fishIndex].BaitWinding[sizeIndex];
		max = create.MaxSize;
		min = create.MinSize;
		return create.CreateNum;
	}

	/// <summary>
	/// The first band that holds the value, by the rule of EscapeDeepMoveProbability.GetSizeProbability:
	/// {a, b} holds a &lt; v &lt; b; {-1, b} holds v &gt; b; {a, -1} holds v &lt; a. Null when none does.
	/// </summary>
	static FishFightParameterSet.SizeProbability FindBand(FishFightParameterSet.SizeProbability[] bands, float value)
	{
		if (bands == null)
		{
			return null;
		}
		for (int i = 0; i < bands.Length; i++)
		{
			float[] decision = bands[i].SizeDecision;
			if (decision == null || decision.Length < 2)
			{
				continue;
			}
			if (decision[0] < 0)
			{
				if (decision[1] < value) return bands[i];
			}
			else if (decision[1] < 0)
			{
				if (decision[0] > value) return bands[i];
			}
			else if (decision[0] < value && decision[1] > value)
			{
				return bands[i];
			}
		}
		return null;
	}

	/// <summary>
	/// The first notice band of row index whose appeal range holds the distance (ends included).
	/// Null when the row or a band is missing.
	/// </summary>
	static FishNoticeProbability.RangeNotice FindNotice(FishNoticeProbability.RangeNoticeParameter[] table, int index, float distance)
	{
		if (table == null || index < 0 || index >= table.Length || table[index] == null || table[index].RangeNotices == null)
		{
			return null;
		}
		FishNoticeProbability.RangeNotice[] notices = table[index].RangeNotices;
		for (int i = 0; i < notices.Length; i++)
		{
			if (notices[i].AppealRange.Min <= distance && distance <= notices[i].AppealRange.Max)
			{
				return notices[i];
			}
		}
		return null;
	}
}
