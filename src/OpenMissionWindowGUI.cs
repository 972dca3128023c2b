/*
 * PushClose deactivates every non-null object in m_OpenObj and then clears GameManager's
 * OpenMissionWindowFlag.
 */
using UnityEngine;

public class OpenMissionWindowGUI : MonoBehaviour {

	/// <summary>開く 項目</summary>
	[SerializeField][Header( "開く項目" )]
	private GameObject[] m_OpenObj;

	/// <summary>
	/// 閉じる。
	/// </summary>
	private void PushClose()
	{
		for ( int i = 0; i < m_OpenObj.Length; i++ )
		{
			if ( m_OpenObj[i] == null )
			{
				continue;
			}
			m_OpenObj[i].SetActive( false );
		}
		GameManager.Instance.OpenMissionWindowFlag = false;
	}

}
