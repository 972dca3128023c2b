/*
 * Shows a total-weight tournament ranking through the shared RankingListGUI flow. The only value
 * decoded for rows and for the player's own field is the summed weight.
 */
using UnityEngine;

/// <summary>
/// 合計重量(上位3匹)で競うトーナメントのランキング。値は 周回 × FishNumIndexSort + 合計重量×100。
/// 取得を待ってから行(GUI/RankingLog、最大20行、釣果の無い人は出さない)と自分の順位・成績を表示する。
/// </summary>
public class TournamentRankingTotalWeightGUI : RankingListGUI
{
	[SerializeField] private tk2dSprite m_TournamentIcon;
	[SerializeField] private tk2dTextMesh m_TournamentName;
	[SerializeField] private tk2dTextMesh m_PlayerTotalWeight;

	protected override string LogName { get { return "TournamentRankingTotalWeightLog"; } }
	protected override ProfileGUI.OpenProfileNum ProfileNum { get { return ProfileGUI.OpenProfileNum.TournamentRankingTotalWeight; } }
	protected override bool FetchProfile { get { return true; } }

	protected override string ProfileIdAt(int index)
	{
		return Singleton<GameManager>.Instance.TournamentRanking[index].ProfileId;
	}

	/// <summary>
	/// day(EventCourseDay + TournamentIndex、過去の大会はその日)の大会のランキングを開く。
	/// </summary>
	public void OpenTournamentRanking(int day, GameObject returnGUI)
	{
		OpenTournament(day, returnGUI);
	}

	protected override void RankingInstantiate()
	{
		// Passes a single formatter, while the fish-count and max-length rankings pass two.
		long score = ShowTournament(m_TournamentIcon, m_TournamentName, TotalWeightText);
		m_PlayerTotalWeight.text = (score > 0) ? TotalWeightText(score) : NoRecord;
	}

	// 合計重量(kg、米国英語はポンド)
	private static string TotalWeightText(long sort)
	{
		// For example, with FishNumIndexSort 1,000,000: 4,001,875 % 1,000,000 = 1,875, and 1,875 ×
		// 0.01 = 18.75.
		return WeightText(sort % Bass3Define.FishNumIndexSort * 0.01f);
	}

	// 戻る(ボタン)
	private void CloseTournamentRanking()
	{
		CloseTournament();
	}
}
