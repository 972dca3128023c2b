/*
 * Shows one finished event's reward and pays it. openRewardWindow fills in the rank, score, goal
 * count and both rewards, then adds their sum to the player's coins, saves and logs it.
 * closeRewardWindow only hides the window.
 */
using UnityEngine;

/// <summary>
/// 終わったイベントの報酬の窓。OldEventGUI が順位の報酬と個人目標の報酬を決めて openRewardWindow を呼び、
/// 呼んだ直後に報酬フラグを「受け取り済み」にして保存する(二度目は呼ばれない)。
/// 窓は順位・成績・達成した目標の数と二つの報酬を見せ、その合計のコインを渡す。
/// </summary>
public class EventRewardWindowGUI : MonoBehaviour
{
	[SerializeField] private GameObject mFilter;
	[SerializeField] private GameObject mParent;
	[SerializeField] private tk2dSprite mEventIcon;
	[SerializeField] private tk2dTextMesh mRank;
	[SerializeField] private tk2dTextMesh mScore;
	[SerializeField] private tk2dTextMesh mClearGoal;		// 達成した個人目標の数
	[SerializeField] private tk2dTextMesh mRankReward;
	[SerializeField] private tk2dTextMesh mClearReward;

	/// <summary>
	/// rank: 順位(0 以下は不明)、score: 成績、eventType: GameManager.EventType、
	/// rankReward / clearReward: 順位と個人目標のコイン、clearplay: 達成した目標の数。
	/// </summary>
	public void openRewardWindow(int rank, int score, int eventType, int rankReward, int clearReward, int clearplay)
	{
		bool isJapanese = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese;
		mFilter.SetActive(true);
		mParent.SetActive(true);
		mEventIcon.SetSprite("event_img" + eventType.ToString("D2") + (isJapanese ? "_jp" : "_en"));

		if (rank <= 0)
		{
			mRank.text = isJapanese ? "  -  位" : "  -  th";
		}
		else if (isJapanese)
		{
			mRank.text = rank.ToString() + "位";
		}
		else
		{
			// English suffix example: rank 2 shows 2nd and rank 15 shows 15th.
			mRank.text = rank.ToString() + (rank == 1 ? "st" : rank == 2 ? "nd" : rank == 3 ? "rd" : "th");
		}
		mScore.text = score.ToString();
		mClearGoal.text = clearplay.ToString();
		mRankReward.text = "×" + rankReward.ToString();
		mClearReward.text = "×" + clearReward.ToString();

		// 二つの報酬をまとめて渡す
		Singleton<GameManager>.Instance.AddPlayerMoney(rankReward + clearReward);
		// Every call pays and saves, so paying only once relies on the caller. For example,
		// rewards of 500 and 300 add 800 coins.
		Singleton<GameManager>.Instance.Save();

		// The analytics action is the event type's enum name, and the value is the total paid.
		GoogleAnalyticsV3.instance.LogEvent("EventReward", ((GameManager.EventType)eventType).ToString(), "Label", (long)(rankReward + clearReward));
	}

	// 閉じる(ボタン)
	public void closeRewardWindow()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		mFilter.SetActive(false);
		mParent.SetActive(false);
	}
}
