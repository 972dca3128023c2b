/*
 * Shows the player's rank after a tournament. OpenFilter displays the window with empty texts and
 * the OK button hidden. Update waits until the flag is set and no NCMB connection is pending.
 * SetNowRank then fills in the name, rank and score and shows OK, whose ReturnMenu reloads the
 * menu.
 */
using UnityEngine;

/// <summary>
/// トーナメントを終えた時の今の順位。LogGUI が成績を送り終えてから SendTournamentDataFlag を立てて
/// OpenFilter で開く。送信後に数えた順位(TournamentPlayerRank)と送った成績を見せ、OK でメニューへ戻る。
/// </summary>
public class TournamentEndNowRankGUI : MonoBehaviour
{
	// OK ボタン(LogGUI がメッセージを "ReturnMenu" にする)
	public tk2dButton m_OKButton;

	[SerializeField] private GameObject mFilter;
	[SerializeField] private GameObject mParent;
	[SerializeField] private tk2dTextMesh m_TournamentName;
	[SerializeField] private tk2dTextMesh m_RankText;
	[SerializeField] private tk2dTextMesh m_ScoreText;

	private const int RankMax = 9999;

	private bool mSendTournamentDataFlag;

	// 送信が済んだ印。立っている間、通信が終わるのを待って順位を表示する
	public bool SendTournamentDataFlag
	{
		get { return mSendTournamentDataFlag; }
		set { mSendTournamentDataFlag = value; }
	}

	void Update()
	{
		if (mSendTournamentDataFlag && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mSendTournamentDataFlag = false;
			SetNowRank();
		}
	}

	/// <summary>
	/// 暗幕と窓を出す。OK は順位を出すまで隠しておく。
	/// </summary>
	public void OpenFilter()
	{
		mFilter.SetActive(true);
		mParent.SetActive(true);
		// An OK button with no target is pointed at this object, so its message reaches ReturnMenu
		// here.
		if (m_OKButton.targetObject == null)
		{
			m_OKButton.targetObject = gameObject;
		}
		m_OKButton.gameObject.SetActive(false);
		m_RankText.text = string.Empty;
		m_ScoreText.text = string.Empty;
	}

	private void SetNowRank()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		bool isJapanese = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese;
		int tournamentNum = gm.GetTournamentNum;
		m_TournamentName.text = isJapanese ? Bass3Define.TournamentNameJp[tournamentNum] : Bass3Define.TournamentNameEn[tournamentNum];
		int rank = gm.TournamentPlayerRank;
		// A rank of 0 or less, or above 9999, shows a dash.
		if (rank <= 0 || rank > RankMax)
		{
			m_RankText.text = "  -  ";
		}
		else if (isJapanese)
		{
			m_RankText.text = rank.ToString() + "位";
		}
		else
		{
			// Only 1, 2 and 3 get st, nd and rd; every other rank gets th.
			m_RankText.text = rank.ToString() + (rank == 1 ? "st" : rank == 2 ? "nd" : rank == 3 ? "rd" : "th");
		}
		// 送った成績(周回 × FishNumIndexSort + 成績)
		m_ScoreText.text = TournamentGUI.ScoreText(gm.GetTournamentData.condition, gm.getTournamentRankingScoreIndex(tournamentNum));
		m_OKButton.gameObject.SetActive(true);
	}

	// OK(ボタン): メニューへ戻る。GameStatus はトーナメントのままなので、メニューはトーナメントの画面を開く
	private void ReturnMenu()
	{
		// Time.timeScale is global and survives scene loads, so it is set back to 1 before
		// leaving.
		Time.timeScale = 1f;
		m_OKButton.gameObject.SetActive(false);
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		Singleton<GameManager>.Instance.LoadGameToTitle();
	}
}
