/*
 * Fills the shared ranking list with event scores for either the current event or the previous
 * one. OpenRanking records which one and its event type, asks for the list and the player's own
 * rank, then starts loading. RankingInstantiate decodes each entry's score, adds the rows, then
 * shows the player's rank and score. Closing returns to whichever event screen mIsOld points to.
 */
using UnityEngine;

/// <summary>
/// イベントのランキング。今のイベント(EventGUI から)と、一つ前のイベント(OldEventGUI から)を開ける。
/// 値は 周回 × 10^12 + 成績 × 10^6(パーティーは 10^7)+ 補助の値 で、成績だけを見せる。
/// 取得を待ってから行(GUI/RankingLog、最大20行、成績の無い人は出さない)と自分の順位を表示する。
/// </summary>
public class EventRankingGUI : RankingListGUI
{
	[SerializeField] private GameObject m_OldEventGUI;		// 戻り先: 一つ前のイベントの窓
	[SerializeField] private GameObject m_NowEventGUI;		// 戻り先: 今のイベントの窓
	[SerializeField] private tk2dSprite m_EventIcon;
	[SerializeField] private tk2dTextMesh m_PlayerScore;

	private const double CycleScore = 1000000000000.0d;

	/// <summary>
	/// OpenRanking sets this, and both RankingInstantiate and the close button read it.
	/// </summary>
	private bool mIsOld;
	private int mEventType;

	protected override string LogName { get { return "EventRankingLog"; } }
	protected override ProfileGUI.OpenProfileNum ProfileNum { get { return ProfileGUI.OpenProfileNum.EventRanking; } }
	protected override bool FetchProfile { get { return true; } }

	protected override string ProfileIdAt(int index)
	{
		return Singleton<GameManager>.Instance.EventRanking[index].ProfileId;
	}

	// 一つ前のイベントのランキング
	public void OpenOldEventRanking()
	{
		OpenRanking(true);
	}

	// 今のイベントのランキング
	public void OpenEventRanking()
	{
		OpenRanking(false);
	}

	private void OpenRanking(bool isOld)
	{
		mIsOld = isOld;
		mEventType = (int)(isOld ? Singleton<GameManager>.Instance.CurrentEventOld : Singleton<GameManager>.Instance.CurrentEvent);
		// 第2引数は何期間前か(0: 今、1: 一つ前)
		Singleton<NCMBEventManager>.Instance.GetEventRankingData(mEventType, isOld ? 1 : 0);
		if (isOld)
		{
			Singleton<NCMBEventManager>.Instance.RecieveMyOldEventRank();
		}
		else
		{
			Singleton<NCMBEventManager>.Instance.RecieveMyEventRank();
		}
		StartLoading();
	}

	// 値から成績を取り出す(OldEventGUI と同じ桁の読み方)
	private static int EventScore(int eventType, double rankingData)
	{
		// Example: 2,000,345,012,345 leaves 345,012,345 once the cycle is dropped, which reads as
		// 345, or as 34 for the two party events.
		long data = (long)(rankingData % CycleScore);
		switch ((GameManager.EventType)eventType)
		{
			case GameManager.EventType.MonsterFishParty:
			case GameManager.EventType.BigFishParty:
				return (int)(data / 10000000);
			default:
				return (int)(data / 1000000);
		}
	}

	protected override void RankingInstantiate()
	{
		BeginRows();
		GameManager gm = Singleton<GameManager>.Instance;
		m_EventIcon.SetSprite("event_img" + mEventType.ToString("D2") + (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "_jp" : "_en"));

		int count = Mathf.Min(gm.EventRank, gm.EventRanking.Length);
		// Rows stop at the fetched count, the array size or a full list, whichever comes first.
		// Entries with no data or a zero score are skipped, yet AddRow still receives the array
		// index j rather than a count of shown rows.
		for (int j = 0; j < count && !RowsFull; j++)
		{
			EventRankingData data = gm.EventRanking[j];
			int score = (data.RankingData < 0) ? 0 : EventScore(mEventType, data.RankingData);
			if (score <= 0)
			{
				continue;
			}
			AddRow(j, score, data.PlayerName, data.AvatarFace, data.AvatarClothes, data.ProfileId, score.ToString());
		}

		// The previous event's own score is decoded the same way as the rows, while the current
		// event uses the plain EventData00 value.
		int myScore = mIsOld ? EventScore(mEventType, gm.getEventIndexOldData(mEventType)) : gm.getEventData00();
		// Passes -1 as the rank when the player has no score.
		ShowPlayer((myScore > 0) ? (mIsOld ? gm.EventMyOldRank : gm.EventMyRank) : -1);
		m_PlayerScore.text = (myScore <= 0) ? NoRecord : myScore.ToString();
	}

	// 戻る(ボタン): 開いたイベントの画面へ
	private void CloseEventRanking()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		gameObject.SetActive(false);
		if (mIsOld)
		{
			m_OldEventGUI.SetActive(true);
		}
		else
		{
			m_NowEventGUI.SetActive(true);
		}
	}
}
