/*
 * On start, replaces the assigned prefab reference with a new instance of that prefab, parented
 * under this object; with nothing assigned, it does nothing.
 */
using UnityEngine;
using NCMB;

//============================================================================
// ゲーム中の情報 Ver1.00
//============================================================================
public class SettingPrefab : MonoBehaviour
{
	public GameObject m_GameObjct;//情報取得オブジェクト

	void Start ()
	{
		if( m_GameObjct )
		{
			m_GameObjct = Instantiate( m_GameObjct );
			m_GameObjct.transform.parent = transform;
		}
	}

	void Update ()
	{

	}
}
