/*
 * Serializable asset of per-spot fish-size arrays, one sheet per entry, in shallow, deep and other
 * variants. Nothing here checks their lengths or values.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class InitFishingPointFishSizeExcelData : ScriptableObject {
	public List<Sheet> sheets = new List<Sheet>();
	
	[Serializable]
	public class Sheet {
		[Tooltip("そのスポットで出現する魚のサイズ 浅場")][SerializeField] public float[] mSpotFishSizeProbabilityShallow;
		[Tooltip("そのスポットで出現する魚のサイズ 深場")][SerializeField] public float[] mSpotFishSizeProbabilityDeep;
		[Tooltip("そのスポットで出現する魚のサイズ その他")][SerializeField] public float[] mSpotFishSizeProbabilityOther;
	}
}
