/*
 * An Inspector table of tournament rules: the course, the winning condition, the target fish, the
 * lure limit and the keeper sizes, returned whole or by index.
 */
using UnityEngine;

public class TournamentDataTbl : MonoBehaviour {
	#region Variable declaration
	//トーナメントの条件
	[System.Serializable]
	public struct TournamentData
	{
		public GameManager.CourseType						course;
		public GameManager.TournamentConditionType			condition;
		public FishManager.FishType[]						target;
		public GameManager.LureConditionType				lureCondition;
		public float										KeeperSize_cm;
		/// <summary>
		/// The centimetre, inch and display-inch keeper sizes are independent fields with no
		/// conversion between them.
		/// </summary>
		public float										KeeperSize_in;
		public float										DrawKeeperSize_in;
	}
	
	[SerializeField] private TournamentData[] m_TournamentData;
	#endregion
	#region Function
	/// <summary>
	// トーナメント情報を取得する
	/// </summary>
	/// <returns>MissionInfo</returns>
	public TournamentData[] getTournamentData()
	{
		return m_TournamentData;
	}
	
	/// <summary>
	/// トーナメント情報を取得する
	/// </summary>
	/// <returns>MissionInfo</returns>
	/// <param name="index">Index.</param>
	public TournamentData getTournamentData( int index )
	{
		return m_TournamentData[index];
	}
	#endregion
}
