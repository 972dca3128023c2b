/*
 * Per-stage placement data: camera and title-boat transforms, plus a list of NPC boat transforms
 * for each stage. The getters index by stage first, then optionally by NPC slot.
 */
using UnityEngine;

public class SettingBoatParamPositionTbl : MonoBehaviour {
	#region Variable declaration
	[System.Serializable]
	public struct SettingNpcBoatParamPosition{
		public Vector3	BoatPos;
		public Vector3	BoatAngle;
	}

	[System.Serializable]
	public struct SettingBoatParamPosition{
		public Vector3	CameraPos;
		public Vector3	CameraAngle;
		public Vector3	TitleBoatPos;
		public Vector3	TitleBoatAngle;

		/// <summary>
		/// The NPC boat placements for this stage; their count sets the valid range of the index in
		/// getSettingNpcBoatParamPositioTbl.
		/// </summary>
		public SettingNpcBoatParamPosition[] NpcData;
	}
	[SerializeField] private SettingBoatParamPosition[] m_SettingBoatParamPosition;
	#endregion
	#region Function
	/// <summary>
	/// ''マルチボートのパラメータを取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	public SettingBoatParamPosition[] getSettingBoatParamPositionTbl()
	{
		return m_SettingBoatParamPosition;
	}
	
	/// <summary>
	/// マルチボートのパラメータを取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	/// <param name="index">Index.</param>
	public SettingBoatParamPosition getSettingBoatParamPositionTbl( int index )
	{
		return m_SettingBoatParamPosition[index];
	}

	public SettingNpcBoatParamPosition[] getSettingNpcBoatParamPositioTbl( int stage )
	{
		return m_SettingBoatParamPosition[stage].NpcData;
	}
	
	public SettingNpcBoatParamPosition getSettingNpcBoatParamPositioTbl( int stage, int index )
	{
		// Both stage and index are used unchecked, so either being out of range throws.
		return m_SettingBoatParamPosition[stage].NpcData[index];
	}
	#endregion
}
