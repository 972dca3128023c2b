/*
 * An Inspector table of camera, boat and player transforms for the screens from the title to face
 * customisation, returned whole or by index.
 */
using UnityEngine;

public class SettingMenuTransTbl : MonoBehaviour {
	#region Variable declaration
	[System.Serializable]
	public struct SettingMenuTrans{
		public Vector3 CameraNormalPos;
		public Vector3 CameraBoatPos;
		public Vector3 CameraFacePos;
		
		public Vector3 CameraNormalAngle;
		public Vector3 CameraBoatAngle;
		public Vector3 CameraFaceAngle;
		
		public Vector3 BoatPos;
		public Vector3 BoatAngle;
		public Vector3 PlayerLocalPos;
		public Vector3 PlayerLocalAngle;

		/// <summary>
		/// An alternate boat position stored next to BoatPos; nothing in this class chooses between
		/// the two.
		/// </summary>
		public Vector3 BoatPos_iPad;
	}
	
	[SerializeField] private SettingMenuTrans[] m_SettingMenuTransTbl;
	#endregion
	#region Function
	/// <summary>
	/// ''Title～カスタマイズ顔画面情報を取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	public SettingMenuTrans[] getSettingMenuTransTbl()
	{
		return m_SettingMenuTransTbl;
	}
	
	/// <summary>
	/// Title～カスタマイズ顔画面情報を取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	/// <param name="index">Index.</param>
	public SettingMenuTrans getSettingMenuTransTbl( int index )
	{
		return m_SettingMenuTransTbl[index];
	}
	#endregion
}
