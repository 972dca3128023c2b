using UnityEngine;

/// <summary>
/// マップとミッションのexcelデータ (Data/MapInfo). Callers read the first entry of MapInfo,
/// MissionInfo and VSInfo; inside those, the course number and then the mission number index the
/// tables without range checks.
/// </summary>
public class MapExcelData : BaseExcelData
{
	/// <summary>
	/// ミッション一覧(ソロまたはVS), one CourseMissionInfo per course in CourseType order.
	/// </summary>
	[System.Serializable]
	public class MissionMapInfo
	{
		[SerializeField, Header("コース毎のミッション")]
		private CourseMissionInfo[] m_MissionInfoTbl;

		public CourseMissionInfo[] MissionInfoTbl { get { return m_MissionInfoTbl; } }
	}

	/// <summary>
	/// 1コース分のミッション, in mission number order.
	/// </summary>
	[System.Serializable]
	public class CourseMissionInfo
	{
		[SerializeField, Header("ミッション情報")]
		private MissionInfoTbl.MissionInfo[] m_MissionInfo;

		public MissionInfoTbl.MissionInfo[] MissionInfo { get { return m_MissionInfo; } }

		/// <summary>
		/// ミッション情報を取得する
		/// </summary>
		/// <param name="index">ミッション番号</param>
		public MissionInfoTbl.MissionInfo getFishInfo( int index )
		{
			return m_MissionInfo[index];
		}
	}

	/// <summary>
	/// VSの評価ポイント: from Level on, the points for 1, 2 and 3 stars.
	/// </summary>
	[System.Serializable]
	public class MapCommonStatus
	{
		[Header("適用されるプレイヤーレベル")]
		public int Level;

		[Header("星の数毎のポイント(星1から)")]
		public int[] Point;
	}

	[SerializeField, Header("====================/マップ情報/===================")]
	private BaseMapData[] m_MapInfo;
	[SerializeField, Header("====================/ソロミッション情報/===================")]
	private MissionMapInfo[] m_MissionInfo;
	[SerializeField, Header("====================/VSミッション情報/===================")]
	private MissionMapInfo[] m_VSInfo;
	/// <summary>
	/// Rows in rising Level order; the first row's Level must not be above the lowest player level.
	/// </summary>
	[SerializeField, Header("====================/レベル毎の共通ステータス/===================")]
	private MapCommonStatus[] m_CommonMapStatus;

	public BaseMapData[] MapInfo { get { return m_MapInfo; } }
	public MissionMapInfo[] MissionInfo { get { return m_MissionInfo; } }
	public MissionMapInfo[] VSInfo { get { return m_VSInfo; } }
	public MapCommonStatus[] CommonMapStatus { get { return m_CommonMapStatus; } }
}
