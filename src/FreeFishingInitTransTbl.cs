using UnityEngine;

/// <summary>
/// フリーフィッシング開始位置のテーブル, one entry per course. initPosition and initRotation pair by
/// index; the preview picks one of the first nine at random.
/// </summary>
public class FreeFishingInitTransTbl : MonoBehaviour {
	#region Variable declaration
	[System.Serializable]
	public struct FreeFishingTransInfo
	{
		//開始位置
		public Vector3[] initPosition;
		//開始向き(オイラー角)
		public Vector3[] initRotation;
	}

	[SerializeField] private FreeFishingTransInfo[] m_FreeFishingTransInfo = new FreeFishingTransInfo[0];
	#endregion

	#region Function
	/// <summary>
	/// コースの開始位置情報を取得する
	/// </summary>
	/// <param name="course">コースのインデックス</param>
	public FreeFishingTransInfo getFreeFishingTransInfo( int course )
	{
		return m_FreeFishingTransInfo[course];
	}
	#endregion
}
