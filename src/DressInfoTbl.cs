using UnityEngine;

/// <summary>
/// 顔と服の外見情報, one entry per face or clothes id. The face model and texture names are
/// Resources paths under "Face/", "Texture/Face/" and "Texture/Clothes/".
/// </summary>
public class DressInfoTbl : MonoBehaviour {
	#region Variable declaration
	//外見情報
	[System.Serializable]
	public struct DressInfo
	{
		//顔使用モデル
		public string faceUseModel;
		//顔テクスチャパス
		public string faceTexturePath;
		//体テクスチャパス
		public string bodyTexturePath;
	}

	[SerializeField] private DressInfo[] m_DressInfo = new DressInfo[0];
	#endregion

	#region Function
	/// <summary>
	/// 外見情報を取得する
	/// </summary>
	/// <returns>DressInfo</returns>
	/// <param name="index">Index.</param>
	public DressInfo getDressInfo( int index )
	{
		// The equipped face or clothes id indexes the table directly, without a range check.
		return m_DressInfo[index];
	}
	#endregion
}
