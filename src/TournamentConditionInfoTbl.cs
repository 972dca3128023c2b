/*
 * An Inspector table of tournament conditions: a start and end time, plus season, weather, time
 * zone and water temperature, returned whole or by index.
 */
using UnityEngine;

public class TournamentConditionInfoTbl : MonoBehaviour {
	#region Variable declaration
	//ミッション、トーナメント情報
	[System.Serializable]
	public struct TournamentConditionInfo
	{
		//開始時間
		public int startTimeHour;
		public int startTimeMinute;
		//終了時間
		public int endTimeHour;
		/// <summary>
		/// Hours and minutes are kept as separate integers; nothing here validates their ranges.
		/// </summary>
		public int endTimeMinute;

		public GameManager.Season season;
		public GameManager.Weather weather;
		public GameManager.TimeZone time;
		public GameManager.WaterTemperatureType waterTemperature;
	}

	[SerializeField] private TournamentConditionInfo[] m_TournamentConditionInfo;
	#endregion

	#region Function
	/// <summary>
	/// トーナメント情報を取得する
	/// </summary>
	/// <returns>MissionInfo</returns>
	public TournamentConditionInfo[] getFishInfo()
	{
		return m_TournamentConditionInfo;
	}
	
	/// <summary>
	/// トーナメント条件情報を取得する
	/// </summary>
	/// <returns>MissionInfo</returns>
	/// <param name="index">Index.</param>
	public TournamentConditionInfo getFishInfo( int index )
	{
		return m_TournamentConditionInfo[index];
	}
	#endregion
}
