/*
 * Holds NCMB connection settings in a serialized asset: application and client key arrays with one
 * element per environment, plus a single push-send key, each exposed through a read-only property.
 */
using UnityEngine;

public class NetworkSettingParameter : ScriptableObject {
    [Header("/---------NCMB関連関連の設定項目----------/")]	
	[SerializeField]private NCMBSettingParameter m_NCMBParame;

	/// <summary>
	/// NCMB関係のパラメーター
	/// </summary>
	[System.Serializable]
	private class NCMBSettingParameter
	{
		/// <summary>
		/// ncmbのアプリケーションキー
		/// </summary>
		[Header("アプリケーションキー")]
        [Tooltip("Element 0:開発者用\nElement 1:デバッグ用\nElement 2:リリース用\n"
        )]
        public string[] m_ApplicationKey;

		/// <summary>
		/// ncmbのクライアントキー
		/// </summary>
		[Header("クライアントキー")]
        [Tooltip("Element 0:開発者用\nElement 1:デバッグ用\nElement 2:リリース用\n"
        )]
        public string[] m_ClientKey;

        /// <summary>
        /// プッシュ通知の送信キー
        /// </summary>
        [Header("プッシュ通知の送信キー")]
        public string m_SendKey;
	}

    /// <summary>
    /// Returns the whole stored array; per the Inspector tooltip, element 0 is for development, 1
    /// for debug and 2 for release, and choosing the element is left to the caller.
    /// </summary>
    public string[] NCMB_ApplicationKey{
        get{ return m_NCMBParame.m_ApplicationKey; }
    }

    public string[] NCMB_ClientKey {
        get { return m_NCMBParame.m_ClientKey; }
    }

    public string NCMB_SendKey {
        get { return m_NCMBParame.m_SendKey; }
    }
}
