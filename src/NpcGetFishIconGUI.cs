using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// VS・大会で NPC が魚を釣ったときに、その NPC のアイコンをしばらく出す。
/// 一つ出し終えると ReStartAnimation が来るまで次を待つ（順位の演出と重ならないように）。
/// </summary>
public class NpcGetFishIconGUI : Singleton<NpcGetFishIconGUI> {
	[SerializeField] private GameObject[] m_Icons;		// NPC ごとのアイコン（NPC 番号順）
	[SerializeField] private float m_DisplayTime = 2f;	// アイコンを出しておく時間
	private int[] mFishNum;								// 前に見た NPC ごとの釣果数
	private readonly Queue<int> mWaitIcons = new Queue<int>();	// 出番待ちの NPC 番号
	private int mCurrent = -1;	// 表示中の NPC 番号（-1 なら無し）
	private float mTimer;
	private bool mIsWait;		// ReStartAnimation 待ち
	private bool mIsShow = true;	// HideSprite で切り替える表示

	/// <summary>
	/// アイコンを出している最中か
	/// </summary>
	public bool AnimationFlag
	{
		get { return mCurrent >= 0; }
	}

	void Update()
	{
		CheckNpcFish();
		if(mCurrent >= 0)
		{
			mTimer -= Time.deltaTime;
			if(mTimer <= 0f)
			{
				mCurrent = -1;
				mIsWait = true;
				Refresh();
			}
		}
		else if(!mIsWait && mWaitIcons.Count > 0)
		{
			mCurrent = mWaitIcons.Dequeue();
			mTimer = m_DisplayTime;
			Refresh();
		}
	}

	/// <summary>
	/// 次のアイコンを出してよい
	/// </summary>
	public void ReStartAnimation()
	{
		mIsWait = false;
	}

	/// <summary>
	/// アイコンを見せるか（広告などで隠した後 true で戻す）
	/// </summary>
	public void HideSprite(bool flag)
	{
		mIsShow = flag;
		Refresh();
	}

	private void Refresh()
	{
		for(int i = 0; m_Icons != null && i < m_Icons.Length; i++)
		{
			m_Icons[i].SetActive(mIsShow && i == mCurrent);
		}
	}

	/// <summary>
	/// NPC の釣果数が増えていたら、その NPC のアイコンを待ちに積む
	/// </summary>
	private void CheckNpcFish()
	{
		int npcNum = NpcNum();
		if(npcNum == 0 || !Singleton<NPCManager>.IsAlive)
		{
			return;
		}
		bool first = mFishNum == null;
		if(first)
		{
			mFishNum = new int[npcNum];
		}
		for(int i = 0; i < npcNum; i++)
		{
			int num = Singleton<NPCManager>.Instance.getFishNum(i);
			if(!first && num > mFishNum[i])
			{
				mWaitIcons.Enqueue(i);
			}
			mFishNum[i] = num;
		}
	}

	/// <summary>
	/// 見る NPC の数（VS ミッションはミッションの NPC 数、大会は最大数。アイコンの数まで）
	/// </summary>
	private int NpcNum()
	{
		if(m_Icons == null)
		{
			return 0;
		}
		GameManager.GameStatusNum status = Singleton<GameManager>.Instance.GameStatus;
		int num = 0;
		if(status == GameManager.GameStatusNum.Tournament)
		{
			num = Bass3Define.NpcMaxNum;
		}
		else if((status == GameManager.GameStatusNum.Mission || status == GameManager.GameStatusNum.VS)
			&& Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission)
		{
			num = Singleton<GameManager>.Instance.GetMissionInformation.npcDataNum.Length;
		}
		return Mathf.Min(num, m_Icons.Length);
	}
}
