/*
 * Lists one event's rank rewards and personal-goal rewards from EventInfoTable, and marks whether
 * the previous-event reward for it was taken; it pays out nothing.
 */
using UnityEngine;

/// <summary>
/// イベントの報酬の確認。順位の報酬(1位、5位以内、20位以内、100位以内、それ以下)と、
/// 個人目標ごとの報酬を表(EventInfoTable)から並べ、一つ前のイベントの報酬を受け取り済みかを見せる。
/// 報酬はここでは渡さない(終わったイベントの画面が一度だけ渡す)。
/// </summary>
public class EventRewardConfirmation : MonoBehaviour
{
	[SerializeField] private EventInfoTable m_EventInfoTable;
	[SerializeField] private GameObject mParent;
	[SerializeField] private tk2dSprite mEventIcon;
	[SerializeField] private tk2dTextMesh mRankRewardText;
	[SerializeField] private tk2dTextMesh mPersonalRewardText;
	[SerializeField] private GameObject mReceivedMark;		// 受け取り済みの印

	private static readonly string[] RankBandJp = { "1位", "2～5位", "6～20位", "21～100位", "101位～" };
	private static readonly string[] RankBandEn = { "1st", "2nd-5th", "6th-20th", "21st-100th", "101st-" };

	public void OpenEventRewardConfirmation(int eventType)
	{
		bool isJapanese = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese;
		EventInfoTable.EventInfo info = m_EventInfoTable.getEventInfo(eventType);
		mEventIcon.SetSprite("event_img" + eventType.ToString("D2") + (isJapanese ? "_jp" : "_en"));

		string rankText = string.Empty;
		// The loop is bounded by both arrays, so table entries beyond the five bands are ignored.
		for (int i = 0; i < info.rankReward.Length && i < RankBandJp.Length; i++)
		{
			rankText += (isJapanese ? RankBandJp[i] : RankBandEn[i]) + " ×" + info.rankReward[i].ToString() + "\n";
		}
		// TrimEnd drops the final newline left by the loop.
		mRankRewardText.text = rankText.TrimEnd('\n');

		// 目標 [i] に届くと personalReward[i-1]
		string personalText = string.Empty;
		// With goals {0, 100, 300} and rewards {50, 150}, this writes 100 : ×50 and 300 : ×150.
		for (int i = 1; i < info.personalGoalNum.Length && i - 1 < info.personalReward.Length; i++)
		{
			personalText += info.personalGoalNum[i].ToString() + " : ×" + info.personalReward[i - 1].ToString() + "\n";
		}
		mPersonalRewardText.text = personalText.TrimEnd('\n');

		// Only the last decimal digit of the flag is the reward state; the other digits are not
		// read here.
		int state = Singleton<GameManager>.Instance.getOldEventRewardFlag(eventType) % 10;
		mReceivedMark.SetActive(state == (int)GameManager.EventRewardState.GetReward);

		gameObject.SetActive(true);
		mParent.SetActive(true);
	}

	// 閉じる(ボタン)
	private void CloseEventRewardConfirmation()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		mParent.SetActive(false);
		gameObject.SetActive(false);
	}
}
