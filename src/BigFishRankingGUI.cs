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
		m_BigFishWeeklyRankingGUI.CreateScrollView();
		m_BigFishAllRankingGUI.CreateScrollView();
		OpenTab(true);
	}

	private void OpenTab(bool isWeekly)
	{
		m_BigFishWeeklyRankingGUI.gameObject.SetActive(isWeekly);
		m_BigFishAllRankingGUI.gameObject.SetActive(!isWeekly);
		m_WeeklyTab.SetSprite("button_ranking_weekly_" + (isWeekly ? "on" : "off"));
		m_AllTab.SetSprite("button_ranking_all_" + (isWeekly ? "off" : "on"));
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
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		if (!Singleton<GameManager>.Instance.OpenRectangleFlag && !Singleton<GameManager>.Instance.IsAdNoDisplay && !Singleton<GameGUIManager>.Instance.InterstitialSkip)
		{
			Singleton<GameManager>.Instance.OpenRectangleFlag = true;
			Singleton<GameManager>.Instance.OpenRectangle();
			if (!TormeToRectangle.Instance.IsDisplay)
			{
				mBackRectangle.gameObject.SetActive(true);
			}
			TormeToRectangle.Instance.SetSendObject(gameObject, "closeRectangle");
			Singleton<GameGUIManager>.Instance.InterstitialCounter++;
		}
		else
		{
			closeRectangle();
		}
	}

	private void closeRectangle()
	{
		mBackRectangle.gameObject.SetActive(false);
		Singleton<GameManager>.Instance.CloseRectangle();
		gameObject.SetActive(false);
		m_SelectFishKindGUI.SetActive(true);
	}
}
