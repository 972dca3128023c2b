/*
 * Announces a finished event with its icon and passes the player on to the result screen.
 * OpenWindow builds the icon name from event_img, the two-digit CurrentEventOld number, and _jp or
 * _en. The result button hides this window and the main menu before calling openEventRewardWindow,
 * while the close button only hides this window.
 */
using UnityEngine;

/// <summary>
/// 終わったイベントの結果のお知らせ。GameGUIManager が一つ前のイベントの順位を問い合わせてから開く。
/// 結果を見るボタンで終わったイベントの画面(OldEventGUI、戻るとメインメニュー)を開き、
/// 報酬はその画面が渡す。
/// </summary>
public class EventInformationGUI : MonoBehaviour
{
	[SerializeField] private GameObject mParent;
	[SerializeField] private GameObject m_MainMenuGUI;
	[SerializeField] private OldEventGUI m_OldEventGUI;
	[SerializeField] private tk2dSprite mEventIcon;

	public void OpenWindow()
	{
		int eventType = (int)Singleton<GameManager>.Instance.CurrentEventOld;
		bool isJapanese = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese;
		mEventIcon.SetSprite("event_img" + eventType.ToString("D2") + (isJapanese ? "_jp" : "_en"));
		gameObject.SetActive(true);
		mParent.SetActive(true);
	}

	// 結果を見る(ボタン)
	private void OpenEventResult()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		mParent.SetActive(false);
		gameObject.SetActive(false);
		m_MainMenuGUI.SetActive(false);
		m_OldEventGUI.openEventRewardWindow();
	}

	// 閉じる(ボタン)
	private void CloseEventInformation()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		mParent.SetActive(false);
		gameObject.SetActive(false);
	}
}
