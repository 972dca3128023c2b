/*
 * Holds three camera values set in the inspector and exposes each through a read-only property.
 */
using UnityEngine;

/// <summary>
/// カメラ設定のパラメータテーブル (inspector values on the GameManager). DefineTable hands it out
/// as CameraParame.
/// </summary>
public class CameraSettingParamTbl : MonoBehaviour {
	#region Variable declaration
	[Header("キャストポイントカメラの初期の傾き(X軸の角度)")]
	[SerializeField] private float m_CastPointCamera_InitAngleX;

	[Header("キャストポイントカメラのピボットを下ろす深さ")]
	[SerializeField] private float m_CastPointCamera_PosY;

	[Header("水上と水中のファイトカメラの初期の角度")]
	[SerializeField] private float m_InitCameraAngle;
	#endregion

	#region Function
	/// <summary>
	/// No code here writes the serialized fields, so these values come only from what was set in
	/// the inspector.
	/// </summary>
	public float CastPointCamera_InitAngleX { get { return m_CastPointCamera_InitAngleX; } }
	public float CastPointCamera_PosY { get { return m_CastPointCamera_PosY; } }
	public float InitCameraAngle { get { return m_InitCameraAngle; } }
	#endregion
}
