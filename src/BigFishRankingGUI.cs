/*
 * Hosts the weekly and all-time big-fish tabs for one fish kind. CreateScrollView fills both tabs
 * from data already fetched, then shows the weekly one, and the tab buttons switch tabs through
 * RankingListGUI.ShowTab. Going back hides both tabs and hands the close to
 * RankingListGUI.CloseWithAd with closeRectangle as the callback; that callback hides this screen
 * and reopens the fish-kind selection.
 */
using UnityEngine;

/// <summary>
/// 魚種ごとの大物ランキングの画面。SelectFishKindGUI が四つの取得を待ってから CreateScrollView を呼ぶ。
/// 今週(BigFishWeeklyRankingGUI)と全期間(BigFishAllRankingGUI)のタブを持つ。
/// </summary>
public class BigFishRankingGUI : MonoBehaviour
{
	[SerializeField] private GameObject m_SelectFishKindGUI;	// 戻り先(魚種の選択)
	[SerializeField] private BigFishWeeklyRankingGUI m_BigFishWeeklyRankingGUI;
	[SerializeField] private BigFishAllRankingGUI m_BigFishAllRankingGUI;
	[SerializeField] private tk2dSprite m_WeeklyTab;
	[SerializeField] private tk2dSprite m_AllTab;
	[SerializeField] private tk2dSprite mBackRectangle;

	/// <summary>
	/// 両方のタブの行を作り、今週のタブを開く。
	/// </summary>
	public void CreateScrollView()
	{
		// Both tabs are filled before either is shown, so a later tab switch only calls ShowTab.
		m_BigFishWeeklyRankingGUI.CreateScrollView();
		m_BigFishAllRankingGUI.CreateScrollView();
		OpenTab(true);
	}

	private void OpenTab(bool isWeekly)
	{
		RankingListGUI.ShowTab(m_BigFishWeeklyRankingGUI, m_BigFishAllRankingGUI, m_WeeklyTab, m_AllTab, isWeekly);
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
	private void CloseBigFishRanking()
	{
		m_BigFishWeeklyRankingGUI.gameObject.SetActive(false);
		m_BigFishAllRankingGUI.gameObject.SetActive(false);
		RankingListGUI.CloseWithAd(gameObject, mBackRectangle, closeRectangle);
	}

	/// <summary>
	/// Runs as the callback given to CloseWithAd, so the fish-kind selection returns only after
	/// that step finishes.
	/// </summary>
	private void closeRectangle()
	{
		RankingListGUI.HideAfterAd(gameObject, mBackRectangle);
		m_SelectFishKindGUI.SetActive(true);
	}
}
