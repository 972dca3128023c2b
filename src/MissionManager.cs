using UnityEngine;

/// <summary>
/// 現在のミッション（ステージ）の情報。プレイヤーが移動する経路のマップを持つ。
/// </summary>
public class MissionManager : Singleton<MissionManager>
{
	/// <summary>
	/// ミッション情報
	/// </summary>
	public class MissionData
	{
		public Map Map;		// 移動経路のマップ
	}

	[SerializeField] private Map m_Map;

	private MissionData mMission = new MissionData();

	/// <summary>
	/// 現在のミッション
	/// </summary>
	public MissionData Mission
	{
		get
		{
			mMission.Map = m_Map;
			return mMission;
		}
	}
}
