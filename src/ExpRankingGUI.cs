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
		m_WeeklyExpRankingGUI.gameObject.SetActive(isWeekly);
		m_AllExpRankingGUI.gameObject.SetActive(!isWeekly);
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
	private void CloseExpRanking()
	{
		mParent.SetActive(false);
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
		m_LeaderBoardIndexGUI.SetActive(true);
	}
}
