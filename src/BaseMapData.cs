using UnityEngine;

/// <summary>
/// マップの基本データ: one row per course for free fishing and for the missions, each array in
/// GameManager.CourseType order.
/// </summary>
[System.Serializable]
public class BaseMapData
{
	//フリーフィッシングのマップ
	[System.Serializable]
	public class FreeMapData
	{
		/// <summary>
		/// The course's fish kinds; a position here is the quest's fish number, and the stage
		/// counters expect eight of them.
		/// </summary>
		[Header("出現する魚の種類")]
		public FishManager.FishType[] FishType;

		[Header("クエストの魚の種類数")]
		public int FishNum;
	}

	//ミッションのマップ
	[System.Serializable]
	public class DefaultMap
	{
		[Header("解放されるプレイヤーレベル")]
		public int ReleaseLv;
	}

	[SerializeField, Header("フリーフィッシングのマップ(コース順)")]
	private FreeMapData[] m_FreeMap;

	[SerializeField, Header("ミッションのマップ(コース順)")]
	private DefaultMap[] m_MissionMap;

	public FreeMapData[] FreeMap { get { return m_FreeMap; } }
	public DefaultMap[] MissionMap { get { return m_MissionMap; } }
}
