/*
 * Shows the overall mission ranking, which lists players by accumulated mission points and clear
 * count. OpenMissionRanking starts two backend requests, one for the ranked profiles and one for
 * the player's own rank, and then calls StartLoading. RankingInstantiate builds the rows from
 * GameManager.SelectProfile and fills in the player's own line. Closing goes through CloseWithAd,
 * whose callback closeRectangle returns to whichever screen opened the ranking.
 */
using UnityEngine;

/// <summary>
/// ミッションの総合ランキング(累計点とクリア数)。バックエンドの取得がすべて終わってから
/// 行(GUI/RankingLog、最大20行)と自分の順位を表示し、行を押すとそのプレイヤーのプロフィールを開く。
/// </summary>
public class MissionRankingGUI : RankingListGUI
{
	[SerializeField] private GameObject m_LeaderBoardIndexGUI;	// リーダーボードから開いた時の戻り先
	[SerializeField] private GameObject m_MissionGUI;			// ミッション選択から開いた時の戻り先
	[SerializeField] private tk2dSprite mBackRectangle;
	[SerializeField] private tk2dTextMesh m_PlayerPoint;
	[SerializeField] private tk2dTextMesh m_PlayerClearNum;

	private OpenType mOpenType;

	protected override string LogName { get { return "MissionRankingLog"; } }
	protected override ProfileGUI.OpenProfileNum ProfileNum { get { return ProfileGUI.OpenProfileNum.MissionRanking; } }

	public void OpenMissionRanking(OpenType openType)
	{
		mOpenType = openType;
		Singleton<NCMBEventManager>.Instance.GetMissionClearProfileData();
		Singleton<NCMBEventManager>.Instance.GetMissionClearOwnRank();
		StartLoading();
	}

	protected override void RankingInstantiate()
	{
		BeginRows();
		GameManager gm = Singleton<GameManager>.Instance;
		// Bounded by both the number of profiles fetched and the maximum row count, so
		// SelectProfile is never read past either limit.
		int count = Mathf.Min(gm.RankingCount, Bass3Define.MaxRankingNum);
		// j はプロフィールの番号(飛ばした人は行を作らない)
		for (int j = 0; j < count && !RowsFull; j++)
		{
			cTournamentParams profile = gm.SelectProfile[j];
			int point = profile.mMissionTotalPoint;
			int clear = profile.mMissionTotalClearNum;
			// 範囲外の値と、まだクリアしていない人は並べない
			if (point > Bass3Define.MaxMissionTotalPoint || clear > Bass3Define.MaxMissionTotalClear || point == 0 || clear == 0)
			{
				continue;
			}
			// j is the SelectProfile index, not the row number, and the two differ once any
			// profile has been skipped.
			AddRow(j, (point, clear), profile.mName, profile.mAvatarID, profile.mAvatarClothes, profile.mProfileId, point.ToString(), clear.ToString());
		}

		// 自分の成績。記録がある時だけサーバーの順位、一覧にいればその順位
		int myPoint = Mathf.Min(gm.GetMissionTotalPoint(), Bass3Define.MaxMissionTotalPoint);
		int myClear = Mathf.Min(gm.GetMissionTotalClear(), Bass3Define.MaxMissionTotalClear);
		// With no points or no clears, -1 is passed instead of the server rank, and each score
		// text falls back to NoRecord when its value is zero.
		ShowPlayer((myPoint != 0 && myClear != 0) ? gm.EventPlayerRank : -1);
		m_PlayerPoint.text = (myPoint == 0) ? NoRecord : myPoint.ToString();
		m_PlayerClearNum.text = (myClear == 0) ? NoRecord : myClear.ToString();
		// The leaderboard index stays hidden while the ranking is up, and closeRectangle turns it
		// back on when it was the screen that opened the ranking.
		m_LeaderBoardIndexGUI.SetActive(false);
	}

	// 自分の欄(ボタン)
	private void TouchOwnRanker()
	{
		OpenOwnProfile();
	}

	// 戻る(ボタン)。広告を出せる時は出し、広告側から closeRectangle が呼ばれる
	private void CloseMissionRanking()
	{
		mParent.SetActive(false);
		// closeRectangle runs later as the callback, not here.
		CloseWithAd(gameObject, mBackRectangle, closeRectangle);
	}

	private void closeRectangle()
	{
		HideAfterAd(gameObject, mBackRectangle);
		// 開いた画面へ戻る
		if (Singleton<GameGUIManager>.Instance.MissionToSelectMissionRanking)
		{
			// Cleared so that the next close goes back to the leaderboard index unless the mission
			// screen sets the flag again.
			Singleton<GameGUIManager>.Instance.MissionToSelectMissionRanking = false;
			m_MissionGUI.SetActive(true);
		}
		else
		{
			m_LeaderBoardIndexGUI.SetActive(true);
		}
	}
}
