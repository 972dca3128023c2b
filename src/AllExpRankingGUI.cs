/*
 * Rebuilds the all-time experience ranking from the profiles GameManager already holds, then shows
 * the player's own rank, experience and level. Rows go through RankingListGUI's BeginRows, AddRow
 * and RowsFull; this class supplies the log name, the profile number and keeping the list when
 * disabled.
 */
using UnityEngine;

/// <summary>
/// 経験値ランキング(全期間)のタブ。ExpRankingGUI が取得を待ってから CreateScrollView を呼ぶ。
/// 行は GUI/RankingLog(最大20行)、行を押すとそのプレイヤーのプロフィールを開く。
/// </summary>
public class AllExpRankingGUI : RankingListGUI
{
	[SerializeField] private tk2dTextMesh m_PlayerExp;
	[SerializeField] private tk2dTextMesh m_PlayerLv;

	protected override string LogName { get { return "AllExpRankingLog"; } }
	protected override ProfileGUI.OpenProfileNum ProfileNum { get { return ProfileGUI.OpenProfileNum.AllExpRanking; } }
	protected override bool ClearOnDisable { get { return false; } }

	/// <summary>
	/// 取得した一覧(SelectProfile、件数 RankingCount)から行を作り直す。経験値の無い人は並べない。
	/// </summary>
	public void CreateScrollView()
	{
		BeginRows();
		GameManager gm = Singleton<GameManager>.Instance;
		// At most MaxRankingNum (25) profiles are read, and fewer if RankingCount is smaller or
		// the rows fill first.
		int count = Mathf.Min(gm.RankingCount, Bass3Define.MaxRankingNum);
		for (int j = 0; j < count && !RowsFull; j++)
		{
			cTournamentParams profile = gm.SelectProfile[j];
			int exp = profile.mExp;
			if (exp <= 0 || exp > Bass3Define.ExpMax)
			{
				continue;
			}
			AddRow(j, exp, profile.mName, profile.mAvatarID, profile.mAvatarClothes, profile.mProfileId, exp.ToString(), "Lv " + profile.mLv.ToString());
		}

		int myExp = gm.PlayerEXP;
		// A player with no experience passes -1 instead of EventPlayerRank.
		ShowPlayer((myExp > 0) ? gm.EventPlayerRank : -1);
		m_PlayerExp.text = myExp.ToString();
		m_PlayerLv.text = "Lv " + gm.PlayerLV.ToString();
	}
}
