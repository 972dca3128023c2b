using UnityEngine;

/// <summary>
/// ダイビング深度でカメラを切り替えるフレーム数のテーブル. Each row covers a band of the lure's
/// longest diving time, (FlameMinParam, FlameMaxParam], and gives the frames the lure must dive
/// before the camera changes; -1 in either bound switches the row off.
/// </summary>
public class LureDivingFlameTbl : MonoBehaviour {
	#region Variable declaration
	[System.Serializable]
	public struct LureFlameInfo
	{
		//切り替えに必要なフレーム数
		public float Flame;
		//判定する最大潜行時間の下限(-1で無効)
		public float FlameMinParam;
		//判定する最大潜行時間の上限(-1で無効)
		public float FlameMaxParam;
	}

	[SerializeField] private LureFlameInfo[] m_LureFlameInfo = new LureFlameInfo[0];
	#endregion

	#region Function
	/// <summary>
	/// フレーム情報を全て取得する
	/// </summary>
	public LureFlameInfo[] getLureFlameInfoTbl()
	{
		return m_LureFlameInfo;
	}

	/// <summary>
	/// フレーム情報を取得する
	/// </summary>
	/// <param name="index">Index.</param>
	public LureFlameInfo getLureFlameInfoTbl( int index )
	{
		return m_LureFlameInfo[index];
	}
	#endregion
}
