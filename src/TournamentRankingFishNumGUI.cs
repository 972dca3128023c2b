/*
 * Shows a fish-count tournament ranking by giving the shared RankingListGUI flow its log name,
 * profile screen and two text formatters. It then fills in the player's own fish count and
 * heaviest fish from the packed score that comes back.
 */
using UnityEngine;

/// <summary>
/// 釣った数で競うトーナメントのランキング。値は 周回 × FishNumIndexSort + 匹数 × FishNum + 最大重量×100。
/// 取得を待ってから行(GUI/RankingLog、最大20行、釣果の無い人は出さない)と自分の順位・成績を表示する。
/// </summary>
public class TournamentRankingFishNumGUI : RankingListGUI
{
	[SerializeField] private tk2dSprite m_TournamentIcon;
	[SerializeField] private tk2dTextMesh m_TournamentName;
	[SerializeField] private tk2dTextMesh m_PlayerFishNum;
	[SerializeField] private tk2dTextMesh m_PlayerMaxWeight;

	protected override string LogName { get { return "TournamentRankingFishNumLog"; } }
	protected override ProfileGUI.OpenProfileNum ProfileNum { get { return ProfileGUI.OpenProfileNum.TournamentRankingFishNum; } }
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
		// ShowTournament's result is taken as the player's own packed value. A value of 0 or below
		// shows NoRecord in both fields.
		long score = ShowTournament(m_TournamentIcon, m_TournamentName, FishNumText, MaxWeightText);
		m_PlayerFishNum.text = (score > 0) ? FishNumText(score) : NoRecord;
		m_PlayerMaxWeight.text = (score > 0) ? MaxWeightText(score) : NoRecord;
	}

	// 匹数
	private static string FishNumText(long sort)
	{
		// For example, with FishNumIndexSort 1,000,000 and FishNum 10,000: 3,051,250 % 1,000,000 =
		// 51,250, and 51,250 / 10,000 = 5 fish.
		return (sort % Bass3Define.FishNumIndexSort / Bass3Define.FishNum).ToString();
	}

	// 一番重い魚(kg、米国英語はポンド)
	private static string MaxWeightText(long sort)
	{
		// Same example: 3,051,250 % 10,000 = 1,250, and 1,250 × 0.01 = 12.5.
		return WeightText(sort % Bass3Define.FishNum * 0.01f);
	}

	// 戻る(ボタン)
	private void CloseTournamentRanking()
	{
		CloseTournament();
	}
}
