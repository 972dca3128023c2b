/*
 * At start, picks the minimap sprite for the current course by padding the course number to two
 * digits, for example course 3 gives g_map03. Nothing is set when no sprite is assigned.
 */
using UnityEngine;

public class MiniMap : MonoBehaviour
{
	// インスペクター設定用
	[SerializeField] private tk2dSprite m_MiniMap;			//　ミニマップスプライト

    //---------------------------------------------
    // Function of MonoBehaviour
    //---------------------------------------------

    /*! @brief	初期化.
    */
	void Start () {
		if ( m_MiniMap ) {
			m_MiniMap.SetSprite("g_map" + ((int)Singleton<GameManager>.Instance.getCourseType()).ToString("D2"));
		}
    }
	
	/*! @brief	更新.
	*/
	void Update () {
	}
}
