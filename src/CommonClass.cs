using System;
using UnityEngine;

/// <summary>
/// 設定アセットで使う共通のパラメーター型。
/// </summary>
public class CommonClass
{
	/// <summary>
	/// 最大値と最小値の組。
	/// </summary>
	[Serializable]
	public class MaxMinParameter_Single
	{
		public float Max;
		public float Min;
	}

	/// <summary>
	/// 判定値(しきい値)と、それを満たした時の補正値の組。
	/// </summary>
	[Serializable]
	public class DecisionCorrection_Single
	{
		public float Decision;
		public float Correction;
	}
}
