/*
 * Opens the experience ranking once all four requests have finished. OpenExpRanking starts them
 * and keeps the window hidden. When the connecting count reaches zero, Update shows the window,
 * builds both tab lists, selects the weekly tab and hides the leaderboard index. Closing hides the
 * window and may show an ad first, and closeRectangle finishes the close.
 */
using UnityEngine;

/// <summary>
/// 経験値ランキングの画面。今週(WeeklyExpRankingGUI)と全期間(AllExpRankingGUI)の二つのタブを持ち、
/// 四つの取得(両方の一覧と自分の順位)が終わってから両方を作り、今週のタブを開く。
/// </summary>
public class ExpRankingGUI : MonoBehaviour
{
	[SerializeField] private GameObject m_LeaderBoardIndexGUI;
	[SerializeField] private GameObject mParent;				// 画面の窓
	[SerializeField] private WeeklyExpRankingGUI m_WeeklyExpRankingGUI;
	[SerializeField] private AllExpRankingGUI m_AllExpRankingGUI;
	[SerializeField] private tk2dSprite m_WeeklyTab;			// タブのボタン(選んでいる方が on)
	[SerializeField] private tk2dSprite m_AllTab;
	[SerializeField] private tk2dSprite mBackRectangle;

	private bool mLoading;

	void Update()
	{
		if (mLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mLoading = false;
			mParent.SetActive(true);
			// Both lists are built here once per opening, so switching tabs later needs no new
			// request.
			m_WeeklyExpRankingGUI.CreateScrollView();
			m_AllExpRankingGUI.CreateScrollView();
			OpenTab(true);
			m_LeaderBoardIndexGUI.SetActive(false);
		}
	}

	public void OpenExpRanking()
	{
		mLoading = true;
		Singleton<NCMBEventManager>.Instance.GetExpRankingWeekly();
		Singleton<NCMBEventManager>.Instance.GetExpOwnRankWeekly();
		Singleton<NCMBEventManager>.Instance.GetExpRanking();
		Singleton<NCMBEventManager>.Instance.GetExpOwnRank();
		mParent.SetActive(false);
		gameObject.SetActive(true);
	}

	private void OpenTab(bool isWeekly)
	{
		RankingListGUI.ShowTab(m_WeeklyExpRankingGUI, m_AllExpRankingGUI, m_WeeklyTab, m_AllTab, isWeekly);
	}

	// タブ(ボタン)
	private void OpenWeeklyRanking()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		OpenTab(true);
	}

	private void OpenAllRanking()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		OpenTab(false);
	}

	// 戻る(ボタン)。広告を出せる時は出し、広告側から closeRectangle が呼ばれる
	private void CloseExpRanking()
	{
		mParent.SetActive(false);
		RankingListGUI.CloseWithAd(gameObject, mBackRectangle, closeRectangle);
	}

	private void closeRectangle()
	{
		RankingListGUI.HideAfterAd(gameObject, mBackRectangle);
		// Brings the leaderboard index back, since Update hid it when this screen opened.
		m_LeaderBoardIndexGUI.SetActive(true);
	}
}
