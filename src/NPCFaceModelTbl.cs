/*
 * An Inspector table of NPC face model names, returned as the whole array or as one struct copy by
 * index.
 */
using UnityEngine;

public class NPCFaceModelTbl : MonoBehaviour
{
	#region Variable declaration
	[System.Serializable]
	public struct FaceModelTbl{
		public string faceUseModel;
	}
	
	[SerializeField] private FaceModelTbl[] m_FaceModelTbl;
	#endregion
	
	#region Function
	/// <summary>
	/// ''顔画像情報を取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	public FaceModelTbl[] getFaceModelTbl()
	{
		return m_FaceModelTbl;
	}

	/// <summary>
	/// 顔画像情報を取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	/// <param name="index">Index.</param>
	public FaceModelTbl getFaceModelTbl( int index )
	{
		// Unlike NPCInfoTbl, this does not clamp, so a bad index throws.
		return m_FaceModelTbl[index];
	}
	#endregion
}
