using UnityEngine;

/// <summary>
/// Experience needed for each player level, one entry per level in order.
/// </summary>
public class PlayerExpTbl : MonoBehaviour {
	[System.Serializable]
	public struct PlayerExp
	{
		public int	m_exp;
	}

	[SerializeField] private PlayerExp[] m_PlayerExpInfo;

	#region Function
	/// <summary>
/// ''プレイヤーの　ＬＶアップ経験値データを取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	public PlayerExp[] getPlayerExpInfo()
	{
		return m_PlayerExpInfo;
	}
	
	/// <summary>
	/// プレイヤーの　ＬＶアップ経験値データを取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	/// <param name="index">Index.</param>
	public PlayerExp getPlayerExpInfo( int index )
	{
		// No range check. A level beyond the table throws.
		return m_PlayerExpInfo[index];
	}
	#endregion
}
