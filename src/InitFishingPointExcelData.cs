/*
 * Serializable asset that holds fishing-spot spawn tables. It contains a list of sheets, each with
 * a list of Param rows, and each row holds integer arrays and counts. No code here reads or checks
 * these values, so array lengths and value ranges depend entirely on whatever fills the asset.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class InitFishingPointExcelData : ScriptableObject {
	public List<Sheet> sheets = new List<Sheet>();
	
	[Serializable]
	public class Sheet {
		public List<Param> list = new List<Param>();
	}
	
	[Serializable]
	public class Param {		
		/// <summary>
		/// The shallow, deep and other cases are kept as three separate arrays, not one array
		/// indexed by depth.
		/// </summary>
		[Tooltip("そのスポットで出現する魚の数確率 浅場")][SerializeField] public int[] mSpotFishNumProbabilityShallow;
		[Tooltip("そのスポットで出現する魚の数確率 深場")][SerializeField] public int[] mSpotFishNumProbabilityDeep;
		[Tooltip("そのスポットで出現する魚の数確率 その他")][SerializeField] public int[] mSpotFishNumProbabilityOther;

		/// <summary>
		/// Kind counts are stored separately from the kind arrays, and nothing here ties this count
		/// to the length of mSpotTargetFishKind.
		/// </summary>
		[Tooltip("対象魚数")][SerializeField] public int mSpotTargetFishKindNum;
		[Tooltip("対象魚が二種類になる確率")][SerializeField] public int[] mSpotFishKindNumProbability;
		[Tooltip("対象魚種類番号")][SerializeField] public int[] mSpotTargetFishKind;
		[Tooltip("対象魚出現確率")][SerializeField] public int[] mSpotTargetProbability;
		[Tooltip("外道魚出現確率 浅場")][SerializeField] public int[] mSpotNonTargetFishNumProbabilityShallow;
		[Tooltip("外道魚出現確率 深場")][SerializeField] public int[] mSpotNonTargetFishNumProbabilityDeep;
		[Tooltip("外道魚出現確率 その他")][SerializeField] public int[] mSpotNonTargetFishNumProbabilityOther;
		
		[Tooltip("ターゲットが1匹以上の時")][SerializeField] public int[] mSpotNonTargetFishNumProbability;
		[Tooltip("ターゲットが2匹以上の時")][SerializeField] public int[] mSpotNonTargetFishNumProbability2;
		
		/// <summary>
		/// As with the target counts, this count is not checked against the length of
		/// mSpotNonTargetFishKind.
		/// </summary>
		[Tooltip("外道種類数")][SerializeField] public int mSpotNonTargetFishKindNum;
		[Tooltip("外道種類番号")][SerializeField] public int[] mSpotNonTargetFishKind;
		[Tooltip("外道魚出現確率")][SerializeField] public int[] mSpotNonTargetProbability;
	}
}
