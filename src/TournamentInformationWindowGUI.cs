/*
 * Shows the player's result for the nearest past tournament they still hold a participation record
 * for, then hands out the rank reward once. OpenWindow picks the day and asks the event manager
 * for the player's rank. Update polls until no sync request is in flight, then fills in the icon,
 * name and rank and shows the window. ReceiveReward rechecks the record, clears and saves it, and
 * only then opens the reward window.
 */
using UnityEngine;

/// <summary>
/// 参加したトーナメントの結果のお知らせ。GameGUIManager が日が変わった最初に開く。
/// 昨日から PastTournamentNum 日前までで参加記録(大会番号ごとの周回)が残っている一番近い日の大会の
/// 自分の順位を取得して見せ、受け取りボタンで順位の報酬(RewardWindowGUI: コインとトロフィー)を渡す。
/// 渡す前に参加記録を消すので、一つの参加で受け取れるのは一度だけ。
/// </summary>
public class TournamentInformationWindowGUI : MonoBehaviour
{
	[SerializeField] private GameObject mParent;				// お知らせの窓
	[SerializeField] private tk2dSprite m_TournamentIcon;
	[SerializeField] private tk2dTextMesh m_TournamentName;
	[SerializeField] private tk2dTextMesh m_RankText;
	[SerializeField] private GameObject m_ReceiveButton;
	[SerializeField] private RewardWindowGUI m_RewardWindowGUI;

	/// <summary>
	/// -1 means no day was found. A day splits into a tournament number (day % TournamentNum) and a
	/// cycle (day / TournamentNum).
	/// </summary>
	private int mDay = -1;			// 報酬の大会の日(EventCourseDay と同じ数え方)
	private int mRank = -1;
	private bool mLoading;

	void Update()
	{
		// Waits for every sync request to finish, not only the rank request, before reading
		// TournamentPlayerRank.
		if (mLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mLoading = false;
			mRank = Singleton<GameManager>.Instance.TournamentPlayerRank;
			int tournamentNum = mDay % Bass3Define.TournamentNum;
			bool isJapanese = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese;
			m_TournamentIcon.SetSprite("tournaments_main_img" + tournamentNum.ToString("D2") + (isJapanese ? "_jp" : "_en"));
			m_TournamentName.text = isJapanese ? Bass3Define.TournamentNameJp[tournamentNum] : Bass3Define.TournamentNameEn[tournamentNum];
			// A rank of 0 or below means no rank arrived and shows a dash. Otherwise 2 becomes
			// "2位" in Japanese or "2nd" in English, and 5 becomes "5th".
			m_RankText.text = (mRank <= 0) ? "  -  " : mRank.ToString() + (isJapanese ? "位" : Ordinal(mRank));
			mParent.SetActive(true);
			m_ReceiveButton.SetActive(true);
		}
	}

	public void OpenWindow()
	{
		mDay = FindRewardDay();
		if (mDay < 0)
		{
			// There is nothing to claim, so the flag is lowered and the caller does not wait for
			// this window.
			Singleton<GameManager>.Instance.OpenTournamentRewardWindowFlag = false;
			return;
		}
		gameObject.SetActive(true);
		// The window and button stay hidden until Update sees the request finish, so the reward
		// can't be claimed before mRank is set.
		mParent.SetActive(false);
		m_ReceiveButton.SetActive(false);
		mLoading = true;
		Singleton<NCMBEventManager>.Instance.GetTournamentOwnRank(mDay);
	}

	// 参加記録が残っている一番近い過去の日(無ければ -1)
	private static int FindRewardDay()
	{
		int eventCourseDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
		// Checks yesterday first, then further back. For example, EventCourseDay 5 with
		// PastTournamentNum 3 checks days 4, 3 and 2, and the loop stops early once a day would go
		// below 0.
		for (int i = 0; i < Bass3Define.PastTournamentNum; i++)
		{
			int day = eventCourseDay - (i + 1);
			if (day < 0)
			{
				break;
			}
			// The stored index is the cycle the player joined. With TournamentNum 10, day 23
			// matches only if tournament 3's record holds 2, so an older cycle's record of the
			// same tournament is ignored.
			if (Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationIndex(day % Bass3Define.TournamentNum) == day / Bass3Define.TournamentNum)
			{
				return day;
			}
		}
		return -1;
	}

	private static string Ordinal(int rank)
	{
		return rank == 1 ? "st" : rank == 2 ? "nd" : rank == 3 ? "rd" : "th";
	}

	/// <summary>
	/// 受け取り(ボタン)。記録が残っている時だけ、記録を消して保存してから報酬を渡す。
	/// 順位が分からない時(記録が届いていない)は参加賞(100位より下)にする。
	/// </summary>
	private void ReceiveReward()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		int tournamentNum = mDay % Bass3Define.TournamentNum;
		// Re-checks the record so that a second press, or a record already cleared, just closes
		// the window without paying out.
		if (mDay < 0 || gm.PlayerData.getTournamentParticipationIndex(tournamentNum) != mDay / Bass3Define.TournamentNum)
		{
			CloseTournamentInformation();
			return;
		}
		gm.PlayerData.setTournamentParticipationIndex(tournamentNum, -1);
		gm.Save();

		int rank = (mRank > 0) ? mRank : Bass3Define.TournamentRank100 + 1;
		m_RewardWindowGUI.OpenFilter();
		m_RewardWindowGUI.openRewardWindow(rank, tournamentNum);
		gm.Save();
		CloseTournamentInformation();
	}

	// 閉じる(ボタン)。窓だけ隠す(報酬の窓がこの下にあっても消えない)。イベントのお知らせを待たせていた印を下ろす
	private void CloseTournamentInformation()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		mParent.SetActive(false);
		Singleton<GameManager>.Instance.OpenTournamentRewardWindowFlag = false;
	}
}
