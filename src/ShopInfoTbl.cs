/*
 * Holds a single ShopInfo with parallel price and scale arrays for boats, lure strengthening,
 * faces and clothes.
 */
using UnityEngine;

public class ShopInfoTbl : MonoBehaviour {

	#region Variable declaration
	//ルアー強化情報
	[System.Serializable]
	public struct LureStrengtheningInfo
	{
		public int[] appealPower;		//ルアー強化時のアピールパワー
		public int[] appealRange;		//ルアー強化時のアピールレンジ
	}
	[System.Serializable]
	public struct ShopInfo
	{
		public int[] boatPrice;
		public float[] speedParamScale;
		public float[] accelParamScale;
		public float[] steeringParamScale;

		public int[] strengtheningLureCoin;
		public LureStrengtheningInfo[] strengtheningInfo;

		public int[] facePrice;
		public int[] clothesPrice;
	}
	[SerializeField] private ShopInfo m_ShopInfo;
	#endregion
	#region Function
	/// <summary>
	/// ''ショップ情報を取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	public ShopInfo getShopInfo()
	{
		// Returns a copy of the struct, but its arrays are the same instances the table holds.
		return m_ShopInfo;
	}
	#endregion
}
