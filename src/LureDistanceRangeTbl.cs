using UnityEngine;

/// <summary>
/// ルアー毎・アクション毎の射程距離のテーブル, one entry per BassLure.LureType in enum order.
/// DistanceRange holds one reach per range collider.
/// </summary>
public class LureDistanceRangeTbl : MonoBehaviour {
	#region Variable declaration
	//アクション毎の射程
	[System.Serializable]
	public struct LureActionDistance
	{
		//アクションの種類
		public BassLure.ActionType ActionType;
		//コライダー毎の射程距離
		public float[] DistanceRange;
	}

	//ルアー毎の射程
	[System.Serializable]
	public struct LureActionInitTbl
	{
		public LureActionDistance[] LureActionType;
	}

	[SerializeField] private LureActionInitTbl[] m_LureActionInitTbl = new LureActionInitTbl[0];
	#endregion

	#region Function
	/// <summary>
	/// ルアーの射程情報を取得する
	/// </summary>
	/// <param name="id">ルアーの種類</param>
	public LureActionInitTbl getLureActionInitTbl( BassLure.LureType id )
	{
		// The lure type indexes the table directly, so it needs an entry per lure type.
		return m_LureActionInitTbl[(int)id];
	}
	#endregion
}
