/*
 * Builds a scrollable list of past tournament days, one instantiated row per day going back from
 * yesterday. Each row shows the tournament's icon and name, how many days ago it ran, a joined
 * mark and the player's own score. Rows are rebuilt from scratch every time the list opens and
 * destroyed when it closes. Pressing a row hides the list and passes the day and the list object
 * to the ranking screen for that tournament's condition, which can show the list again.
 */
using UnityEngine;

/// <summary>
/// 過去のトーナメントの一覧。昨日から PastTournamentNum 日前までの大会を一行(GUI/TournamentPastLog)ずつ、
/// 参加の印と自分の成績付きで並べ、行を押すとその日の大会のランキングを開く。
/// 戻るボタンは GameGUIManager(TouchPastTournamentReturn)が受ける。
/// </summary>
public class TournamentPastIndexGUI : MonoBehaviour
{
	[SerializeField] private GameObject mParent;				// 一覧の窓(ランキング表示中は隠す)
	[SerializeField] private GameObject m_ScrollViewContent;
	[SerializeField] private TournamentRankingFishNumGUI m_TournamentRankingFishNumGUI;
	[SerializeField] private TournamentRankingTotalWeightGUI m_TournamentRankingTotalWeightGUI;
	[SerializeField] private TournamentRankingMaxLengthGUI m_TournamentRankingMaxLengthGUI;

	private const string LogName = "TournamentPastLog";
	private const float AddHeightValue = 80.0f;

	public void OpenTournamentPastIndex()
	{
		gameObject.SetActive(true);
		mParent.SetActive(true);
		CreatePastLogs();
	}

	public void CloseTournamentPastIndex()
	{
		ClearLogs();
		gameObject.SetActive(false);
	}

	private void CreatePastLogs()
	{
		ClearLogs();
		bool isJapanese = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese;
		int eventCourseDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
		for (int i = 0; i < Bass3Define.PastTournamentNum; i++)
		{
			// 今日を含めない。始まる前の日は無い
			int day = eventCourseDay - (i + 1);
			if (day < 0)
			{
				break;
			}
			int tournamentNum = day % Bass3Define.TournamentNum;
			GameObject log = (GameObject)Instantiate(Resources.Load("GUI/TournamentPastLog"), Vector3.zero, Quaternion.identity);
			// Rows are named by their position, so yesterday's row is TournamentPastLog0.
			log.name = LogName + i.ToString();
			log.transform.SetParent(m_ScrollViewContent.transform, false);
			// Rows stack downward 80 pixels apart, so row 2 sits at y = -160.
			log.transform.localPosition = new Vector3(0f, -AddHeightValue * i, 0f);
			log.transform.Find("Icon").GetComponent<tk2dSprite>().SetSprite("tournaments_main_img" + tournamentNum.ToString("D2") + (isJapanese ? "_jp" : "_en"));
			log.transform.Find("Name").GetComponent<tk2dTextMesh>().text = isJapanese ? Bass3Define.TournamentNameJp[tournamentNum] : Bass3Define.TournamentNameEn[tournamentNum];
			// English uses the singular only for yesterday: "1 day ago", then "2 days ago".
			log.transform.Find("Day").GetComponent<tk2dTextMesh>().text = isJapanese ? (i + 1).ToString() + "日前" : (i + 1).ToString() + (i == 0 ? " day ago" : " days ago");
			// 参加の印は、その大会の参加記録がこの周回のものの時
			bool isJoin = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationIndex(tournamentNum) == day / Bass3Define.TournamentNum;
			log.transform.Find("Join").gameObject.SetActive(isJoin);
			long score = TournamentGUI.OwnScore(day);
			// A score of 0 or below shows a dash instead of a formatted result.
			log.transform.Find("Result").GetComponent<tk2dTextMesh>().text = (score > 0)
				? TournamentGUI.ScoreText(Singleton<GameManager>.Instance.GetTournamentCondition(tournamentNum), score) : "  -  ";
			// The button's delegate captures this per-row copy of the day, so each row opens its
			// own tournament.
			int pastDay = day;
			log.transform.Find("Frame").GetComponent<tk2dButton>().ButtonPressedEvent += delegate(tk2dButton source) { OpenPastRanking(pastDay); };
		}
	}

	private void ClearLogs()
	{
		// Walks backward because removing a child shifts the indices of the later ones. Each row
		// is unparented first because Destroy only takes effect at the end of the frame. This way
		// rows built right afterward in CreatePastLogs never sit beside rows that are about to be
		// destroyed.
		for (int i = m_ScrollViewContent.transform.childCount - 1; i >= 0; i--)
		{
			Transform child = m_ScrollViewContent.transform.GetChild(i);
			child.SetParent(null);
			Destroy(child.gameObject);
		}
	}

	// その日の大会の条件のランキングを開く(閉じたらこの一覧へ戻る)
	private void OpenPastRanking(int day)
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		mParent.SetActive(false);
		switch (Singleton<GameManager>.Instance.GetTournamentCondition(day % Bass3Define.TournamentNum))
		{
			case GameManager.TournamentConditionType.FishNum:
				m_TournamentRankingFishNumGUI.OpenTournamentRanking(day, mParent);
				break;
			case GameManager.TournamentConditionType.TotalWeight:
				m_TournamentRankingTotalWeightGUI.OpenTournamentRanking(day, mParent);
				break;
			// Any condition other than fish count or total weight goes to the max-length ranking.
			default:
				m_TournamentRankingMaxLengthGUI.OpenTournamentRanking(day, mParent);
				break;
		}
	}
}
