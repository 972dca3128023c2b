/*
 * Shows the current event's screen after the player's own rank has been fetched. openEventGUI
 * hides the window and asks NCMBEventManager for the rank. Update waits until no connection is in
 * progress, then shows the window and calls SetEventInformation, which fills in the icon,
 * description, score, rank, next goal and remaining time. The buttons hide the window and hand
 * over to the ranking, previous-event, reward and bingo screens.
 */
using UnityEngine;

/// <summary>
/// 今のイベントの画面。MainMenuGUI がサーバー時間を取ってから openEventGUI を呼ぶ。
/// 自分の順位の問い合わせを待ってから、イベントの絵・説明・成績・順位・次の個人目標と残り、
/// 終わりまでの残り時間を見せる。ランキング・一つ前のイベント・報酬の確認・ビンゴカードを開ける。
/// </summary>
public class EventGUI : MonoBehaviour
{
	[SerializeField] private GameObject m_MainMenuGUI;
	[SerializeField] private GameObject mParent;				// 画面の窓(ほかの画面を開く間は隠す)
	[SerializeField] private EventInfoTable m_EventInfoTable;
	[SerializeField] private OldEventGUI m_OldEventGUI;
	[SerializeField] private EventRankingGUI m_EventRankingGUI;
	[SerializeField] private EventRewardConfirmation m_EventRewardConfirmation;
	[SerializeField] private GameObject m_BingoGUI;			// ビンゴカード(EventBingoCardGUI)
	[SerializeField] private GameObject m_BingoButton;
	[SerializeField] private tk2dSprite mEventIcon;
	[SerializeField] private AutoTextSetter mDescription;
	[SerializeField] private tk2dTextMesh mScoreText;
	[SerializeField] private tk2dTextMesh mRankText;
	[SerializeField] private tk2dTextMesh mGoalText;			// 次の個人目標
	[SerializeField] private tk2dTextMesh mRemainGoalText;		// 次の目標までの残り
	[SerializeField] private GameObject mAllClear;				// 最後の目標まで届いた印
	[SerializeField] private tk2dTextMesh mRemainTimeText;		// イベントの終わりまで

	/// <summary>
	/// This is true from openEventGUI until Update has filled in the screen once.
	/// </summary>
	private bool mLoading;

	void Update()
	{
		if (mLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mLoading = false;
			mParent.SetActive(true);
			SetEventInformation();
		}
	}

	public void openEventGUI()
	{
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Event;
		m_MainMenuGUI.SetActive(false);
		mParent.SetActive(false);
		gameObject.SetActive(true);
		mLoading = true;
		Singleton<NCMBEventManager>.Instance.RecieveMyEventRank();
	}

	private void SetEventInformation()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		bool isJapanese = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese;
		int eventType = (int)gm.CurrentEvent;
		int score = gm.getEventData00();

		mEventIcon.SetSprite("event_l_img" + eventType.ToString("D2") + (isJapanese ? "_jp" : "_en"));

		// 説明は日数からグループと順番を求めたファイル(GameManager.CurrentEvent と同じ数え方)
		int courseDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
		int group = (courseDay / Bass3Define.EventHoldingPeriod) % Bass3Define.EventGroupMax;
		int index = (courseDay / Bass3Define.EventsMaxNumDays) % Bass3Define.EventGroupMaxNum[group];
		mDescription.setTextFileName("event/event_description_" + group.ToString("D2") + "_" + index.ToString("D2"));

		mScoreText.text = score.ToString();
		int rank = gm.EventMyRank;
		// The rank shows a dash when it is unknown or when the score is 0. Otherwise English gets
		// a suffix; for example, 3 becomes 3rd and 12 becomes 12th.
		mRankText.text = (rank <= 0 || score <= 0) ? (isJapanese ? "  -  位" : "  -  th") : rank.ToString() + (isJapanese ? "位" : (rank == 1 ? "st" : rank == 2 ? "nd" : rank == 3 ? "rd" : "th"));

		// 次の個人目標: まだ届いていない最初の目標([0] は最初の区切り)
		int[] goal = m_EventInfoTable.getEventInfo(eventType).personalGoalNum;
		int next = -1;
		// The loop starts at 1 because [0] is the starting mark. With goals {0, 100, 300} and a
		// score of 150, next is 300 and 150 remains. At 300 or more no goal is left, next stays
		// -1, and the all-clear mark shows.
		for (int i = 1; i < goal.Length; i++)
		{
			if (score < goal[i])
			{
				next = goal[i];
				break;
			}
		}
		mAllClear.SetActive(next < 0);
		mGoalText.gameObject.SetActive(next >= 0);
		mRemainGoalText.gameObject.SetActive(next >= 0);
		if (next >= 0)
		{
			mGoalText.text = next.ToString();
			mRemainGoalText.text = (next - score).ToString();
		}

		// 終わりまで: 期間の残りの日数 × 24 + 今日の残り
		int hour = (Bass3Define.EventHoldingPeriodCul - courseDay % Bass3Define.EventHoldingPeriod) * Bass3Define.OneDay + Singleton<NCMBEventManager>.Instance.RemainTimeHour;
		int minute = Singleton<NCMBEventManager>.Instance.RemainTimeMinute;
		// Minutes are padded to two digits, so 5 hours and 7 minutes reads 5h 07m.
		mRemainTimeText.text = isJapanese ? hour.ToString() + "時間" + minute.ToString("D2") + "分" : hour.ToString() + "h " + minute.ToString("D2") + "m";

		m_BingoButton.SetActive(gm.CurrentEvent == GameManager.EventType.BingoSheet);
	}

	// ランキング(ボタン)
	private void OpenEventRanking()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		mParent.SetActive(false);
		m_EventRankingGUI.OpenEventRanking();
	}

	// 一つ前のイベント(ボタン): 戻ると OldEventGUI がこの窓を出す
	private void OpenOldEvent()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		mParent.SetActive(false);
		Singleton<NCMBEventManager>.Instance.RecieveMyOldEventRank();
		m_OldEventGUI.openEventGUI();
	}

	// 報酬の確認(ボタン)
	private void OpenEventRewardConfirmation()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		// The reward list opens over this window without hiding mParent.
		m_EventRewardConfirmation.OpenEventRewardConfirmation((int)Singleton<GameManager>.Instance.CurrentEvent);
	}

	// ビンゴカード(ボタン)
	private void OpenBingoGUI()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		// The bingo card redraws itself on enable, so activating it is enough to refresh it.
		m_BingoGUI.SetActive(true);
	}

	// 戻る(ボタン)
	private void closeEventGUI()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		gameObject.SetActive(false);
		m_MainMenuGUI.SetActive(true);
	}
}
