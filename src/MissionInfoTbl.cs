/*
 * An Inspector-edited table of mission definitions, one MissionInfo per mission, returned whole or
 * by index. Each entry bundles the targets, the start and end time, the winning condition, lure
 * and cast limits, NPC setup, size requirements, environment, the player's start pose, star time
 * thresholds, event points, and coin and assist settings. MissionAssistInfo is declared here, but
 * MissionInfo does not reference it.
 */
using UnityEngine;

// ミッション管理
public class MissionInfoTbl : MonoBehaviour {
	#region Variable declaration
	// ミッションで釣る魚(アシスト用の魚情報)
	[System.Serializable]
	public struct MissionAssistInfo
	{
		public FishManager.FishType 	fishKind;			// 魚種
		public float 					AssistNoticedPoint;
		public float 					AssistAppealPoint;
		public float 					AssistOverAppealPoint;
	}
	
	//ミッション情報
	[System.Serializable]
	public struct MissionInfo
	{
		[Header(" Mission番号")] public int missionNumber;
		[Header(" ソロミッションかＶＳミッションか")] public GameManager.MissionType missionType;
		[Header(" ターゲット魚番号")] public FishManager.FishType[] targetFishName;
		[Header(" 魚の条件")] public GameManager.FishConditionType fishConditionType;
		
		[ Header("/*開始時間*/", order = 0) ][ Header("時", order = 1) ] public int startTimeHour;
		[ Header("分") ] public int startTimeMinute;
		/// <summary>
		/// A Header must sit on a field, so the closing marker of one group is placed on the first
		/// field of the next group; order sets which of the stacked headers is drawn first.
		/// </summary>
		[ Header("/*開始時間*/=end", order = 0 ) ]
		
		[ Header("/*終了時間*/", order = 1) ][ Header("時", order = 1) ] public int endTimeHour;
		[ Header("分") ] public int endTimeMinute;
		[ Header("/*終了時間*/=end", order = 0 ) ]
		[ Header("競う条件  数釣りや総重量", order = 1) ] public GameManager.ConditionType conditionType;
		
		[ Header("ルアー制限") ] public GameManager.LureConditionType lureTypeRestriction;
		[ Header("キャスティング回数制限 -1で無制限") ] public int castingRestriction;
		
		[ Header("NPCの人数とキャラ番号") ] public GameManager.NPCInformation[] npcDataNum;
		[ Header("固定位置かどうか決めるフラグ") ] public bool isFixedPosition;
		[ Header("固定位置の場所の番号") ] public int fixedPositionNo;
		
		[ Header(" 必要総数") ] public int necessaryFishNum;
		[ Header(" 必要重量") ] public int necessaryFishWeight;
		[ Header(" 総重量") ] public int fishGrossWeight;
		[ Header(" 必要長さ") ] public int necessaryFishLength;
		/// <summary>
		/// The inch and centimetre keeper sizes are stored separately; nothing here converts one
		/// into the other.
		/// </summary>
		public float KeeperSize_in;
		public float KeeperSize_cm;
		[ Header("必要大きさ(規定)") ] public SchoolChild.SizeType necessarySizeType;

		[ Header(" 季節") ] public GameManager.Season	season;
		[ Header(" 天候") ] public GameManager.Weather	weather;
		[ Header(" 時間帯") ] public GameManager.TimeZone	time;
		[ Header(" 水温") ] public GameManager.WaterTemperatureType waterTemperature;
		
		[ Header(" プレイヤー初期位置のX") ] public float postionX;
		[ Header(" プレイヤー初期位置のZ") ] public float postionZ;
		[ Header(" プレイヤー初期向き") ] public float rotationY;

		/// <summary>
		/// Both star thresholds are in minutes.
		/// </summary>
		[ Header(" ミッション評価星3つ用時間:単位　分") ]
		public int checkStarTime0;
		[ Header(" ミッション評価星2つ用時間:単位　分") ]
		public int checkStarTime1;

		[ Header("イベント(VSミッションチャレンジ)の時に使用するVSポイント") ]
		public int vsPoint;
		
		[ Header("イベント(ミッション評価チャレンジ)の時に使用するポイント") ]
		public int evaluationPoint;

		public int CoinNum;
		public bool AssistFlag;
	}
	/// <summary>
	/// Struct elements, so getFishInfo(index) returns a copy whose array fields are still shared
	/// with the table.
	/// </summary>
	[SerializeField] private MissionInfo[] m_MissionInfo;

	#endregion
	#region Function
	/// <summary>
	/// ミッション情報を取得する
	/// </summary>
	/// <returns>MissionInfo</returns>
	public MissionInfo[] getFishInfo()
	{
		return m_MissionInfo;
	}
	
	/// <summary>
	/// ミッション情報を取得する
	/// </summary>
	/// <returns>MissionInfo</returns>
	/// <param name="index">Index.</param>
	public MissionInfo getFishInfo( int index )
	{
		return m_MissionInfo[index];
	}
	#endregion
}
