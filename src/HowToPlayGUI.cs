/*
 * Shows a how-to-play window and steps through its pages one at a time. Open hides the earlier
 * screen, hides every page and shows the first one. NextHowToPlay hides the current page and shows
 * the next, and after the last page it calls Close. Close hides the window and hands off to one
 * target in priority order: the earlier screen, then a named message to an object, then the next
 * screen. If none is set, it logs an error.
 */
using UnityEngine;

//================================================================================
//!	@brief	操作説明画面
//!	@note	基本的にオブジェクトをアクティブに切り替える機能しかないのでなるべく新規でPrefabを作ること
//!	@note	引っ掛けたPrefab用にインスペクター欄を設定して使いまわし可能
//================================================================================

public class HowToPlayGUI : MonoBehaviour {	//!< クラス

	[Header("操作説明画面")]
	[SerializeField]	GameObject	m_HowToPlayWindow;	//!< 操作説明画面
	[Header("操作説明を開く前の画面(優先度:1)")]
	[SerializeField]	GameObject	m_BeforeGUI;		//!< 操作説明を開く前の画面

	[Header("操作説明の次に遷移する処理のObject(優先度:2)")]
	[SerializeField]	GameObject	m_NextProcessingObject;	//!< 操作説明の次に遷移する処理
	[Header("操作説明の次に遷移する処理(優先度:2)")]
	[SerializeField]	string		m_NextProcessing;		//!< 操作説明の次に遷移する処理

	[Header("操作説明の次に遷移する画面(優先度:3)")]
	[SerializeField]	GameObject	m_NextGUI;		//!< 操作説明の次に遷移する画面

	[Header("操作説明オブジェクト")]
	[SerializeField]	GameObject[]	m_HowToPlayObject;	//!< 操作説明のオブジェクト

	/// <summary>
	/// Index of the visible page; Open resets it to 0, so paging only works after Open.
	/// </summary>
	int	mHowToPlayCount;	//!< 操作説明のカウンター

	//================================================================================
	//! @brief	操作説明を次のページに切り替える
	//! @note	無くなったらどこかに遷移する
	//! @param	void
	//! @retval	void
	//================================================================================
	private	void NextHowToPlay()
	{
		Singleton<SoundManager>.Instance.PlaySE ("seButton");
		// The current page is hidden before the index moves, so no two pages are ever shown
		// together.
		m_HowToPlayObject [mHowToPlayCount].SetActive (false);
		mHowToPlayCount++;

		// With three pages the count goes 0, 1, 2, and on 3 the window closes instead of showing a
		// page.
		if (mHowToPlayCount >= m_HowToPlayObject.Length)
		{
			Close ();
		}
		else
		{
			m_HowToPlayObject [mHowToPlayCount].SetActive (true);
		}
	}

	//================================================================================
	//! @brief	操作説明を開く
	//! @param	void
	//! @retval	void
	//================================================================================
	public	void Open()
	{
		Singleton<SoundManager>.Instance.PlaySE ("seButton");
		// The earlier screen is optional; when set it is hidden here and shown again by Close.
		if (m_BeforeGUI != null)
		{
			m_BeforeGUI.SetActive (false);
		}

		mHowToPlayCount = 0;

		//Objectを一括で非表示にして
		//最初のHowToぺーじのみ表示
		{
			for (int ii = 0; ii < m_HowToPlayObject.Length; ++ii)
			{
				m_HowToPlayObject [ii].SetActive (false);
			}
		}

		m_HowToPlayWindow.SetActive (true);
		// Needs at least one page in m_HowToPlayObject, since index 0 is read directly.
		m_HowToPlayObject [mHowToPlayCount].SetActive (true);
	}

	//================================================================================
	//! @brief	操作説明を閉じる
	//! @param	void
	//! @retval	void
	//================================================================================
	public	void	Close()
	{
		m_HowToPlayWindow.SetActive (false);
		
		bool isActiveNextSetting = false;

		//遷移先にm_BeforeGUIがセットされていた場合
		if (m_BeforeGUI != null)
		{
			m_BeforeGUI.SetActive (true);
			isActiveNextSetting = true;
		}
		//遷移先にm_NextProcessingObject かつ m_NextProcessingがセットされていた場合
		else if (m_NextProcessingObject != null && m_NextProcessing != null)
		{
			// SendMessage calls the method with this name on the components of that object.
			m_NextProcessingObject.SendMessage( m_NextProcessing );
			isActiveNextSetting = true;
		}
		//遷移先にm_NextGUIがセットされていた場合
		else if (m_NextGUI != null)
		{
			m_NextGUI.SetActive (true);
			isActiveNextSetting = true;
		}

		// Reached only when none of the three targets is set, so nothing follows the closed
		// window.
		if( isActiveNextSetting == false )
		{
			Debug.LogError ("HowToPlayGUI:正常に終了しませんでした。");
		}
	}
}
