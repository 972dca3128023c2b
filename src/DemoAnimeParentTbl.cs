using UnityEngine;

/// <summary>
/// デモのディレクターボートの親の位置テーブル, one entry per course, each with one placement per
/// NPC count (0 to 2).
/// </summary>
public class DemoAnimeParentTbl : MonoBehaviour {
	#region Variable declaration
	//親の位置と向き
	[System.Serializable]
	public struct ParentData
	{
		public Vector3 ParentPosition;
		//オイラー角
		public Vector3 ParentRotation;
	}

	[System.Serializable]
	public struct DemoAnimeParentInfo
	{
		//NPCの数毎の配置
		public ParentData[] m_ParentData;
	}

	[SerializeField] private DemoAnimeParentInfo[] m_DemoAnimeParentInfo = new DemoAnimeParentInfo[0];
	#endregion

	#region Function
	/// <summary>
	/// コースの親の位置情報を取得する
	/// </summary>
	/// <param name="course">コースのインデックス</param>
	public DemoAnimeParentInfo getDemoAnimeParentInfoTbl( int course )
	{
		return m_DemoAnimeParentInfo[course];
	}
	#endregion
}
