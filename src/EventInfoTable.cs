using UnityEngine;

/// <summary>
/// イベントごとの報酬と目標(GameManager.EventType 順)。範囲のチェックはしない。
/// </summary>
public class EventInfoTable : MonoBehaviour
{
	[System.Serializable]
	public struct EventInfo
	{
		// 順位帯(1位, 5位以内, 20位以内, 100位以内, それ以下)ごとの報酬
		public int[] rankReward;
		// 個人目標。[0] は最初の区切り、[i] に届くと personalReward[i-1]
		public int[] personalGoalNum;
		public int[] personalReward;
		// 目標メッセージの種類(子オブジェクト名 "MessageType" + 番号)
		public int goalMessageType;
	}

	[SerializeField] private EventInfo[] m_EventInfo;

	public EventInfo getEventInfo(int index)
	{
		return m_EventInfo[index];
	}
}
