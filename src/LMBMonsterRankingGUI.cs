/*
 * Builds the LMB monster leaderboard after requesting both the ranking data and the player's own
 * rank from NCMBEventManager. RankingInstantiate, the base-class override, adds a row per ranked
 * profile, skipping out-of-range or empty entries, then fills in the player's own count and weight
 * and hides the leaderboard index panel. Closing goes through the base's ad-close flow, which ends
 * by restoring that panel.
 */
using UnityEngine;

/// <summary>
/// LMB のモンスターサイズランキング(モンスターの匹数と最大重量)。取得がすべて終わってから
/// 行(GUI/RankingLog、最大20行)と自分の順位を表示し、行を押すとそのプレイヤーのプロフィールを開く。
/// </summary>
public class LMBMonsterRankingGUI : RankingListGUI
{
	[SerializeField] private GameObject m_LeaderBoardIndexGUI;
	[SerializeField] private tk2dSprite mBackRectangle;
	[SerializeField] private tk2dTextMesh m_PlayerLMBNum;
	[SerializeField] private tk2dTextMesh m_PlayerLMBWeight;
	[SerializeField] private tk2dTextMesh mWeightUnit;

	// 送信(FishDataLMB)と自分の順位の問い合わせと同じ魚の番号
	private const int LMBFishIndex = 6;
	private const int LMBNumMax = 9999;
	private const float LMBWeightMax = 99999.99f;

	private OpenType mOpenType;

	protected override string LogName { get { return "LMBMonsterRankingLog"; } }
	protected override ProfileGUI.OpenProfileNum ProfileNum { get { return ProfileGUI.OpenProfileNum.LMBMonsterRanking; } }

	public void OpenLMBMonsterRanking(OpenType openType)
	{
		mOpenType = openType;
		Singleton<NCMBEventManager>.Instance.GetLMBMonsterData();
		Singleton<NCMBEventManager>.Instance.GetLMBMonsterOwnRank();
		StartLoading();
	}

	protected override void RankingInstantiate()
	{
		BeginRows();
		GameManager gm = Singleton<GameManager>.Instance;
		string unit = LanguageManager.Instance.CheckUSAEnglish() ? Bass3Define.WeightUnit_en : Bass3Define.WeightUnit_jp;
		// Capped at MaxRankingNum, and the loop also stops once the base reports RowsFull.
		int count = Mathf.Min(gm.RankingCount, Bass3Define.MaxRankingNum);
		for (int j = 0; j < count && !RowsFull; j++)
		{
			cTournamentParams profile = gm.SelectProfile[j];
			int num = profile.mLMBmonsterNum;
			float weight = profile.mLMBmaxWeight;
			// 範囲外の値と、モンスターを釣っていない人は並べない
			if (num > LMBNumMax || weight > LMBWeightMax || num <= 0 || (int)weight <= 0)
			{
				continue;
			}
			AddRow(j, (num, weight), profile.mName, profile.mAvatarID, profile.mAvatarClothes, profile.mProfileId,
				num.ToString(), ShowWeight(weight).ToString("f2"), unit);
		}

		int myNum = gm.monsterSizeFishing(LMBFishIndex);
		// Weight is only read when at least one monster was caught. The rank is shown only when
		// both count and weight are non-zero; otherwise -1 is passed.
		float myWeight = (myNum == 0) ? 0f : gm.getMaxWeight(LMBFishIndex);
		ShowPlayer((myNum != 0 && myWeight != 0f) ? gm.EventPlayerRank : -1);
		// A zero count or weight shows NoRecord instead of a number.
		m_PlayerLMBNum.text = (myNum == 0) ? NoRecord : myNum.ToString();
		m_PlayerLMBWeight.text = (myWeight == 0f) ? NoRecord : ShowWeight(myWeight).ToString("f2");
		mWeightUnit.text = unit;
		m_LeaderBoardIndexGUI.SetActive(false);
	}

	// 重さは kg で持ち、米国英語の時だけポンドで見せる
	private static float ShowWeight(float weight)
	{
		return LanguageManager.Instance.CheckUSAEnglish() ? weight * Bass3Define.OneLbs : weight;
	}

	// 自分の欄(ボタン)
	private void TouchOwnRanker()
	{
		OpenOwnProfile();
	}

	// 戻る(ボタン)
	private void CloseLMBMonsterRanking()
	{
		// The parent is hidden at once, while this panel closes through the base's ad flow with
		// closeRectangle passed as its final step.
		mParent.SetActive(false);
		CloseWithAd(gameObject, mBackRectangle, closeRectangle);
	}

	private void closeRectangle()
	{
		HideAfterAd(gameObject, mBackRectangle);
		m_LeaderBoardIndexGUI.SetActive(true);
	}
}
