using UnityEngine;

/// <summary>
/// イベントのランキング。今のイベント(EventGUI から)と、一つ前のイベント(OldEventGUI から)を開ける。
/// 値は 周回 × 10^12 + 成績 × 10^6(パーティーは 10^7)+ 補助の値 で、成績だけを見せる。
/// 取得を待ってから行(GUI/RankingLog、最大20行、成績の無い人は出さない)と自分の順位を表示する。
/// </summary>
public class EventRankingGUI : MonoBehaviour
{
	[SerializeField] private ProfileGUI m_ProfileGUI;
	[SerializeField] private GameObject mParent;				// 一覧の窓(プロフィール表示中は隠す)
	[SerializeField] private GameObject m_ScrollViewContent;
	[SerializeField] private GameObject m_OldEventGUI;		// 戻り先: 一つ前のイベントの窓
	[SerializeField] private GameObject m_NowEventGUI;		// 戻り先: 今のイベントの窓
	[SerializeField] private tk2dSprite m_EventIcon;
	[SerializeField] private tk2dTextMesh m_PlayerRank;
	[SerializeField] private tk2dTextMesh m_PlayerName;
	[SerializeField] private tk2dTextMesh m_PlayerScore;
	[SerializeField] private tk2dSprite mPlayerFace;
	[SerializeField] private tk2dSprite mPlayerClothes;

	private const string LogName = "EventRankingLog";
	private const int ViewScrollMax = 20;
	private const float AddHeightValue = 60.0f;
	private const int RankMax = 9999;
	private const double CycleScore = 1000000000000.0d;
	private static readonly string[] LineSprite = { "ranking_line_00", "ranking_line_01" };

	private bool mIsOld;
	private int mEventType;
	private bool mLoading;
	private bool mProfileLoading;
	private int m_IndexNum = -1;
	private int[] m_CountNum = new int[Bass3Define.MaxRankingNum];

	void Update()
	{
		if (mLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mLoading = false;
			mParent.SetActive(true);
			EventRankingInstantiate();
		}
		if (mProfileLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mProfileLoading = false;
			mParent.SetActive(false);
			m_ProfileGUI.openOwnProfileGUI(m_IndexNum, ProfileGUI.OpenProfileNum.EventRanking);
		}
	}

	// 一つ前のイベントのランキング
	public void OpenOldEventRanking()
	{
		OpenRanking(true);
	}

	// 今のイベントのランキング
	public void OpenEventRanking()
	{
		OpenRanking(false);
	}

	private void OpenRanking(bool isOld)
	{
		mIsOld = isOld;
		mEventType = (int)(isOld ? Singleton<GameManager>.Instance.CurrentEventOld : Singleton<GameManager>.Instance.CurrentEvent);
		mLoading = true;
		// 第2引数は何期間前か(0: 今、1: 一つ前)
		Singleton<NCMBEventManager>.Instance.GetEventRankingData(mEventType, isOld ? 1 : 0);
		if (isOld)
		{
			Singleton<NCMBEventManager>.Instance.RecieveMyOldEventRank();
		}
		else
		{
			Singleton<NCMBEventManager>.Instance.RecieveMyEventRank();
		}
		mParent.SetActive(false);
		gameObject.SetActive(true);
	}

	void OnDisable()
	{
		for (int i = m_ScrollViewContent.transform.childCount - 1; i >= 0; i--)
		{
			Transform child = m_ScrollViewContent.transform.GetChild(i);
			child.SetParent(null);
			Destroy(child.gameObject);
		}
	}

	// 値から成績を取り出す(OldEventGUI と同じ桁の読み方)
	private static int EventScore(int eventType, double rankingData)
	{
		long data = (long)(rankingData % CycleScore);
		switch ((GameManager.EventType)eventType)
		{
			case GameManager.EventType.MonsterFishParty:
			case GameManager.EventType.BigFishParty:
				return (int)(data / 10000000);
			default:
				return (int)(data / 1000000);
		}
	}

	private void EventRankingInstantiate()
	{
		OnDisable();
		for (int i = 0; i < m_CountNum.Length; i++)
		{
			m_CountNum[i] = -1;
		}

		GameManager gm = Singleton<GameManager>.Instance;
		m_EventIcon.SetSprite("event_img" + mEventType.ToString("D2") + (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "_jp" : "_en"));

		int count = Mathf.Min(gm.EventRank, gm.EventRanking.Length);
		int row = 0;
		int scoreBefore = -1;
		int rankBefore = 0;
		int ownRank = -1;
		for (int j = 0; j < count && row < ViewScrollMax; j++)
		{
			EventRankingData data = gm.EventRanking[j];
			int score = (data.RankingData < 0) ? 0 : EventScore(mEventType, data.RankingData);
			if (score <= 0)
			{
				continue;
			}
			int rank = (score == scoreBefore) ? rankBefore : row + 1;
			Transform log = CreateLog(row, j, rank, data.PlayerName, data.AvatarFace, data.AvatarClothes);
			log.Find("Value0").GetComponent<tk2dTextMesh>().text = score.ToString();
			if (IsOwn(data.ProfileId))
			{
				ownRank = rank;
			}
			scoreBefore = score;
			rankBefore = rank;
			m_CountNum[j] = row;
			row++;
		}

		int myScore = mIsOld ? EventScore(mEventType, gm.getEventIndexOldData(mEventType)) : gm.getEventData00();
		int myRank = (myScore > 0) ? (mIsOld ? gm.EventMyOldRank : gm.EventMyRank) : -1;
		if (ownRank != -1)
		{
			myRank = ownRank;
		}
		m_PlayerRank.text = (myRank <= 0 || myRank > RankMax) ? "-" : myRank.ToString();
		m_PlayerName.text = gm.PlayerName;
		m_PlayerScore.text = (myScore <= 0) ? "  -  " : myScore.ToString();
		mPlayerFace.SetSprite("icon_character" + gm.PlayerData.getEquipFace().ToString("D3"));
		mPlayerClothes.SetSprite("icon_character_body" + gm.PlayerData.getEquipClothes().ToString("D3"));
	}

	private Transform CreateLog(int row, int index, int rank, string playerName, int face, int clothes)
	{
		GameObject log = (GameObject)Instantiate(Resources.Load("GUI/RankingLog"), Vector3.zero, Quaternion.identity);
		log.name = LogName + row.ToString();
		log.transform.SetParent(m_ScrollViewContent.transform, false);
		log.transform.localPosition = new Vector3(0f, -AddHeightValue * row, 0f);
		log.transform.Find("Rank").GetComponent<tk2dTextMesh>().text = rank.ToString();
		log.transform.Find("Name").GetComponent<tk2dTextMesh>().text = playerName;
		log.transform.Find("Face").GetComponent<tk2dSprite>().SetSprite("icon_character" + ((face < 0 || face > Bass3Define.FaceTypeNum) ? 0 : face).ToString("D3"));
		log.transform.Find("Clothes").GetComponent<tk2dSprite>().SetSprite("icon_character_body" + ((clothes < 0 || clothes > Bass3Define.ClothesTypeNum) ? 0 : clothes).ToString("D3"));
		log.transform.Find("Frame").GetComponent<tk2dSprite>().SetSprite(LineSprite[0]);
		log.transform.Find("Frame").GetComponent<tk2dButton>().ButtonPressedEvent += delegate(tk2dButton source) { OpenProfile(index); };
		return log.transform;
	}

	private static bool IsOwn(string profileId)
	{
		return !string.IsNullOrEmpty(profileId) && profileId == Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
	}

	/// <summary>
	/// 自分の行は自分のプロフィール、他の人はプロフィールを取得してから開く(ID の無い行は開かない)。
	/// </summary>
	public void OpenProfile(int index)
	{
		string profileId = Singleton<GameManager>.Instance.EventRanking[index].ProfileId;
		if (string.IsNullOrEmpty(profileId))
		{
			return;
		}
		m_IndexNum = index;
		if (IsOwn(profileId))
		{
			mParent.SetActive(false);
			m_ProfileGUI.openOwnProfileGUI((int)PlayerRankInfo.PlayerNum.Num, ProfileGUI.OpenProfileNum.EventRanking);
		}
		else
		{
			SetLine(index, 1);
			mProfileLoading = true;
			Singleton<NCMBEventManager>.Instance.GetOwnProfileData(profileId);
		}
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}

	public void CloseProfile()
	{
		mParent.SetActive(true);
		SetLine(m_IndexNum, 0);
	}

	private void SetLine(int index, int line)
	{
		if (index < 0 || index >= m_CountNum.Length || m_CountNum[index] < 0)
		{
			return;
		}
		Transform log = m_ScrollViewContent.transform.Find(LogName + m_CountNum[index].ToString());
		if (log != null)
		{
			log.Find("Frame").GetComponent<tk2dSprite>().SetSprite(LineSprite[line]);
		}
	}

	// 戻る(ボタン): 開いたイベントの画面へ
	private void CloseEventRanking()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		gameObject.SetActive(false);
		if (mIsOld)
		{
			m_OldEventGUI.SetActive(true);
		}
		else
		{
			m_NowEventGUI.SetActive(true);
		}
	}
}
