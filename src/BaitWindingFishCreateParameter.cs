using UnityEngine;

/// <summary>
/// 撒き餌用魚生成パラメーター: per course the fish that gather at thrown bait, and per bait size
/// (BaitWindingAreaGenerate.CreateSize) the size odds of each fish category.
/// </summary>
[System.Serializable]
public class BaitWindingFishCreateParameter
{
	//撒き餌で寄ってくる魚
	[System.Serializable]
	public class FishCreateParame
	{
		[Header("魚の種類")]
		public FishManager.FishType FishType;

		[Header("魚のカテゴリ(サイズ確率の行と一致させる)")]
		public int CategoryMask;

		[Header("撒き餌の大きさ毎の出現頻度(0:小 1:中 2:大)")]
		public int[] Frequency;

		[Header("最大サイズ")]
		public float MaxSize;

		[Header("最大重量")]
		public float MaxWeight;
	}

	//コース毎の魚
	[System.Serializable]
	public class CourseCreateParame
	{
		[Header("魚一覧(フリーマップの魚と同じ数)")]
		public FishCreateParame[] FishCreateParameter;
	}

	//カテゴリ毎のサイズ確率
	[System.Serializable]
	public class CategorySizeProbability
	{
		[Header("魚のカテゴリ")]
		public int CategoryMask;

		[Header("サイズ別確率(0:Monster 1:Big 2:Middle 3:Small)")]
		public int[] Probability;
	}

	//撒き餌の大きさ毎のサイズ確率
	[System.Serializable]
	public class BaitWindingSizeProbability
	{
		public CategorySizeProbability[] SizeProbability;
	}

	[Header("コース毎の魚(コース順)")]
	public CourseCreateParame[] CoursehCreateParame;

	[Header("撒き餌の大きさ毎のサイズ確率(0:小 1:中 2:大)")]
	public BaitWindingSizeProbability[] BatWindinigsSizeProba;
}
