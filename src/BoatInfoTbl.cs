using UnityEngine;

/// <summary>
/// ボート情報のテーブル, one entry per boat type. GameManager looks an entry up by index; no caller
/// reads a member of the entry yet, so it carries no fields.
/// </summary>
public class BoatInfoTbl : MonoBehaviour {
	#region Variable declaration
	//ボート情報
	[System.Serializable]
	public struct BoatInfo
	{
	}

	[SerializeField] private BoatInfo[] m_BoatInfo = new BoatInfo[0];
	#endregion

	#region Function
	/// <summary>
	/// ボート情報を取得する
	/// </summary>
	/// <returns>BoatInfo</returns>
	/// <param name="index">Index.</param>
	public BoatInfo getBoatInfoTbl( int index )
	{
		// No range check, like the other tables: an index past the table throws.
		return m_BoatInfo[index];
	}
	#endregion
}
