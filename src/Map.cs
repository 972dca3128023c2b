using UnityEngine;

/// <summary>
/// ミッションのマップ: the path the player moves along, as an ordered list of points in the scene.
/// </summary>
public class Map : MonoBehaviour {
	//移動する点
	[System.Serializable]
	public class MovePoint
	{
		public Transform point;
	}

	//移動経路
	[System.Serializable]
	public class MoveData
	{
		//経路の点(順番通り)
		public MovePoint[] movePoint = new MovePoint[0];
	}

	[SerializeField] private MoveData m_MoveData = new MoveData();

	/// <summary>
	/// 移動経路を取得する
	/// </summary>
	public MoveData GetMoveData()
	{
		return m_MoveData;
	}
}
