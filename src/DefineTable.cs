/*
 * Gives lazy access to the setting assets. Each property passes its serialized field by reference
 * to Load, which fills the field on first use and returns the same object afterwards. Camera
 * settings are instead read from GameManager on every access.
 */
using System;
using UnityEngine;

/// <summary>
/// 設定アセット(ScriptableObject)の置き場。シーンで設定されていなければ
/// Resources/Settings/&lt;型名&gt; から読み、無ければ既定値のインスタンスを作る。
/// </summary>
public class DefineTable : Singleton<DefineTable>
{
	/// <summary>
	/// ルアーごとの表の添字(BassLure.LureType と同じ並び)。
	/// </summary>
	public enum LureLv
	{
		Lv0,
		Lv1,
		Lv2,
		Lv3,
		Lv4,
		Lv5,
		Lv6,
		Lv7,
		Lv8,
		Lv9,
	}

	[SerializeField] private GameSettingParameter m_GameParame;
	[SerializeField] private FishSettingParameter m_FishParame;
	[SerializeField] private LureSettingParameter m_LureParame;
	[SerializeField] private PlayerSettingParameter m_PlayerParame;
	[SerializeField] private MenuSettingParameter m_MenuParameter;

	public GameSettingParameter GameParame { get { return Load(ref m_GameParame); } }
	public FishSettingParameter FishParame { get { return Load(ref m_FishParame); } }
	public LureSettingParameter LureParame { get { return Load(ref m_LureParame); } }
	public PlayerSettingParameter PlayerParame { get { return Load(ref m_PlayerParame); } }
	public MenuSettingParameter MenuParameter { get { return Load(ref m_MenuParameter); } }

	/// <summary>
	/// カメラの設定はゲーム管理が持つ表を使う。
	/// </summary>
	public CameraSettingParamTbl CameraParame { get { return Singleton<GameManager>.Instance.getCameraSettingParamTbl; } }

	private static T Load<T>(ref T param) where T : ScriptableObject
	{
		// Only a null field triggers loading, and the result is written back through ref, so later
		// reads reuse the same asset or the same created instance.
		if (param == null)
		{
			// The path comes from the type name; for example, FishSettingParameter loads
			// Settings/FishSettingParameter.
			param = Resources.Load<T>("Settings/" + typeof(T).Name);
			if (param == null)
			{
				param = ScriptableObject.CreateInstance<T>();
			}
		}
		return param;
	}
}
