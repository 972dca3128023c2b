/*
 * Requests the trophy ranking list and the player's own trophy rank. When RankingInstantiate runs,
 * it fills rows with each ranked player's gold, silver and bronze counts, decoded from one packed
 * value, and shows the player's own totals. The leaderboard index is hidden while this list is up
 * and shown again once the close sequence finishes.
 */
using UnityEngine;

/// <summary>
/// トーナメントのトロフィー数ランキング。並びは金 × GOLDNUM + 銀 × SILVERNUM + 銅 の値
/// (金が多い順、同じなら銀、銅)。取得が終わってから行(GUI/RankingLog、最大20行)と自分の順位を表示する。
/// </summary>
public class TrophyRankingGUI : RankingListGUI
{
	[SerializeField] private GameObject m_LeaderBoardIndexGUI;
	[SerializeField] private tk2dSprite mBackRectangle;
	[SerializeField] private tk2dTextMesh m_PlayerGoldNum;
	[SerializeField] private tk2dTextMesh m_PlayerSilverNum;
	[SerializeField] private tk2dTextMesh m_PlayerBronzeNum;

	private OpenType mOpenType;

	protected override string LogName { get { return "TrophyRankingLog"; } }
	protected override ProfileGUI.OpenProfileNum ProfileNum { get { return ProfileGUI.OpenProfileNum.TrophyRanking; } }

	public void OpenTrophyRanking(OpenType openType)
	{
		mOpenType = openType;
		Singleton<NCMBEventManager>.Instance.GetTrophyRankingData();
		Singleton<NCMBEventManager>.Instance.GetTrophyOwnRank();
		StartLoading();
	}

	protected override void RankingInstantiate()
	{
		BeginRows();
		GameManager gm = Singleton<GameManager>.Instance;
		// Reads no further than what was fetched or MaxRankingNum, and RowsFull can end the loop
		// earlier.
		int count = Mathf.Min(gm.RankingCount, Bass3Define.MaxRankingNum);
		for (int j = 0; j < count && !RowsFull; j++)
		{
			cTournamentParams profile = gm.SelectProfile[j];
			int value = profile.mTournamentAllTrophyNum;
			// トロフィーの無い人(-1 は記録なし)は並べない
			if (value <= 0)
			{
				continue;
			}
			// For example, with GOLDNUM 10,000 and SILVERNUM 100, the value 20,305 decodes as 2
			// gold, 20,305 % 10,000 / 100 = 3 silver, and 20,305 % 100 = 5 bronze.
			AddRow(j, value, profile.mName, profile.mAvatarID, profile.mAvatarClothes, profile.mProfileId,
				(value / Bass3Define.GOLDNUM).ToString(), (value % Bass3Define.GOLDNUM / Bass3Define.SILVERNUM).ToString(), (value % Bass3Define.SILVERNUM).ToString());
		}

		int gold = gm.getSumGoldTrophy();
		int silver = gm.getSumSilverTrophy();
		int bronze = gm.getSumBronzeTrophy();
		// A player with no trophies passes -1, so no rank is shown whatever EventPlayerRank holds.
		ShowPlayer((gold + silver + bronze > 0) ? gm.EventPlayerRank : -1);
		m_PlayerGoldNum.text = gold.ToString();
		m_PlayerSilverNum.text = silver.ToString();
		m_PlayerBronzeNum.text = bronze.ToString();
		m_LeaderBoardIndexGUI.SetActive(false);
	}

	// 自分の欄(ボタン)
	private void TouchOwnRanker()
	{
		OpenOwnProfile();
	}

	// 戻る(ボタン)
	private void CloseTrophyRanking()
	{
		mParent.SetActive(false);
		// closeRectangle is handed to CloseWithAd as the callback, and it brings the leaderboard
		// index back.
		CloseWithAd(gameObject, mBackRectangle, closeRectangle);
	}

	private void closeRectangle()
	{
		HideAfterAd(gameObject, mBackRectangle);
		m_LeaderBoardIndexGUI.SetActive(true);
	}
}
