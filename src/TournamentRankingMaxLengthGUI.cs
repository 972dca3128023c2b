/*
 * Shows a longest-fish tournament ranking by giving the shared RankingListGUI flow its log name,
 * profile screen and two text formatters. It then fills in the player's own longest fish and that
 * fish's weight from the packed score that comes back.
 */
using UnityEngine;

/// <summary>
/// 一番長い魚で競うトーナメントのランキング。値は 周回 × FishNumIndexSort + 長さ×100 × FishNum + その魚の重さ×100。
/// 取得を待ってから行(GUI/RankingLog、最大20行、釣果の無い人は出さない)と自分の順位・成績を表示する。
/// </summary>
public class TournamentRankingMaxLengthGUI : RankingListGUI
{
	[SerializeField] private tk2dSprite m_TournamentIcon;
	[SerializeField] private tk2dTextMesh m_TournamentName;
	[SerializeField] private tk2dTextMesh m_PlayerMaxLength;
	[SerializeField] private tk2dTextMesh m_PlayerWeight;

	protected override string LogName { get { return "TournamentRankingMaxLengthLog"; } }
	protected override ProfileGUI.OpenProfileNum ProfileNum { get { return ProfileGUI.OpenProfileNum.TournamentRankingMaxLength; } }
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
		long score = ShowTournament(m_TournamentIcon, m_TournamentName, MaxLengthText, FishWeightText);
		m_PlayerMaxLength.text = (score > 0) ? MaxLengthText(score) : NoRecord;
		m_PlayerWeight.text = (score > 0) ? FishWeightText(score) : NoRecord;
	}

	// 一番長い魚の長さ(cm、米国英語はインチ)
	private static string MaxLengthText(long sort)
	{
		// For example, with FishNumIndexSort 100,000,000 and FishNum 10,000: 245,120,320 %
		// 100,000,000 = 45,120,320, then / 10,000 = 4,512, then × 0.01 = 45.12.
		return LengthText(sort % Bass3Define.FishNumIndexSort / Bass3Define.FishNum * 0.01f);
	}

	// その魚の重さ(kg、米国英語はポンド)
	private static string FishWeightText(long sort)
	{
		// Same example: 245,120,320 % 10,000 = 320, and 320 × 0.01 = 3.2.
		return WeightText(sort % Bass3Define.FishNum * 0.01f);
	}

	// 戻る(ボタン)
	private void CloseTournamentRanking()
	{
		CloseTournament();
	}
}
