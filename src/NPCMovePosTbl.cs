using UnityEngine;

/// <summary>
/// Positions and rotations an NPC can move between. mRotation is stored as Euler angles in a
/// Vector3.
/// </summary>
public class NPCMovePosTbl : MonoBehaviour {
	#region Variable declaration
	//NPCデータ
	[System.Serializable]
	public struct NPCMovePos{
		//位置
		public Vector3 mPos;
		
		//向き
		public Vector3 mRotation;
	}

	[SerializeField] private NPCMovePos[] m_NPCMovePos;
	#endregion

	#region Function
	/// <summary>
	/// ''NPCの移動情報を取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	public NPCMovePos[] getNPCMovePos()
	{
		return m_NPCMovePos;
	}

	/// <summary>
	/// NPCの移動情報を取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	/// <param name="index">Index.</param>
	public NPCMovePos getNPCMovePos( int index )
	{
		// No range check on index.
		return m_NPCMovePos[index];
	}
	#endregion
}
