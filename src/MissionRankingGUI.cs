using UnityEngine;

/// <summary>
/// ミッションの総合ランキング(累計点とクリア数)。バックエンドの取得がすべて終わってから
/// 行(GUI/RankingLog、最大20行)と自分の順位を表示し、行を押すとそのプレイヤーのプロフィールを開く。
/// </summary>
public class MissionRankingGUI : MonoBehaviour
{
	public enum OpenType
	{
		PauseState,
		LandingState,
	}

	[SerializeField] private GameObject m_LeaderBoardIndexGUI;	// リーダーボードから開いた時の戻り先
	[SerializeField] private GameObject m_MissionGUI;			// ミッション選択から開いた時の戻り先
	[SerializeField] private ProfileGUI m_ProfileGUI;
	[SerializeField] private GameObject mParent;				// 一覧の窓(プロフィール表示中は隠す)
	[SerializeField] private GameObject m_ScrollViewContent;	// 行の親
	[SerializeField] private tk2dSprite mBackRectangle;
	[SerializeField] private tk2dTextMesh m_PlayerRank;
	[SerializeField] private tk2dTextMesh m_PlayerName;
	[SerializeField] private tk2dTextMesh m_PlayerPoint;
	[SerializeField] private tk2dTextMesh m_PlayerClearNum;
	[SerializeField] private tk2dSprite mPlayerFace;
	[SerializeField] private tk2dSprite mPlayerClothes;

	private const string LogName = "MissionRankingLog";
	private const int ViewScrollMax = 20;		// 並べる行の最大数
	private const float AddHeightValue = 60.0f;
	private const int RankMax = 9999;
	private static readonly string[] LineSprite = { "ranking_line_00", "ranking_line_01" };

	private OpenType mOpenType;
	private bool mLoading;
	private int m_IndexNum = -1;
	// プロフィールの番号 → 行番号(-1 は行なし)
	private int[] m_CountNum = new int[Bass3Define.MaxRankingNum];

	void Update()
	{
		// ランキングと自分の順位の両方が返ってから並べる
		if (mLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mLoading = false;
			mParent.SetActive(true);
			MissionRankingInstantiate();
			m_LeaderBoardIndexGUI.SetActive(false);
		}
	}

	public void OpenMissionRanking(OpenType openType)
	{
		mOpenType = openType;
		mLoading = true;
		Singleton<NCMBEventManager>.Instance.GetMissionClearProfileData();
		Singleton<NCMBEventManager>.Instance.GetMissionClearOwnRank();
		mParent.SetActive(false);
		gameObject.SetActive(true);
	}

	void OnDisable()
	{
		ClearLogs();
	}

	private void MissionRankingInstantiate()
	{
		ClearLogs();
		for (int i = 0; i < m_CountNum.Length; i++)
		{
			m_CountNum[i] = -1;
		}

		GameManager gm = Singleton<GameManager>.Instance;
		int count = Mathf.Min(gm.RankingCount, Bass3Define.MaxRankingNum);
		int row = 0;
		int pointBefore = -1;
		int clearBefore = -1;
		int rankBefore = 0;
		int ownRank = -1;
		// j はプロフィールの番号、row は並べた行の番号(飛ばした人は row を進めない)
		for (int j = 0; j < count && row < ViewScrollMax; j++)
		{
			cTournamentParams profile = gm.SelectProfile[j];
			int point = profile.mMissionTotalPoint;
			int clear = profile.mMissionTotalClearNum;
			// 範囲外の値と、まだクリアしていない人は並べない
			if (point > Bass3Define.MaxMissionTotalPoint || clear > Bass3Define.MaxMissionTotalClear || point == 0 || clear == 0)
			{
				continue;
			}
			// 前の人と同じ成績なら同じ順位
			int rank = (point == pointBefore && clear == clearBefore) ? rankBefore : row + 1;
			Transform log = CreateLog(row, j, rank, profile.mName, profile.mAvatarID, profile.mAvatarClothes);
			log.Find("Value0").GetComponent<tk2dTextMesh>().text = point.ToString();
			log.Find("Value1").GetComponent<tk2dTextMesh>().text = clear.ToString();
			if (IsOwn(profile.mProfileId))
			{
				ownRank = rank;
			}
			pointBefore = point;
			clearBefore = clear;
			rankBefore = rank;
			m_CountNum[j] = row;
			row++;
		}

		// 自分の成績。記録がある時だけサーバーの順位、一覧にいればその順位
		int myPoint = Mathf.Min(gm.GetMissionTotalPoint(), Bass3Define.MaxMissionTotalPoint);
		int myClear = Mathf.Min(gm.GetMissionTotalClear(), Bass3Define.MaxMissionTotalClear);
		int myRank = (myPoint != 0 && myClear != 0) ? gm.EventPlayerRank : -1;
		if (ownRank != -1)
		{
			myRank = ownRank;
		}
		m_PlayerRank.text = (myRank <= 0 || myRank > RankMax) ? "-" : myRank.ToString();
		m_PlayerName.text = gm.PlayerName;
		m_PlayerPoint.text = (myPoint == 0) ? "  -  " : myPoint.ToString();
		m_PlayerClearNum.text = (myClear == 0) ? "  -  " : myClear.ToString();
		mPlayerFace.SetSprite("icon_character" + gm.PlayerData.getEquipFace().ToString("D3"));
		mPlayerClothes.SetSprite("icon_character_body" + gm.PlayerData.getEquipClothes().ToString("D3"));
	}

	// 1 行作る。押されたらプロフィール番号 index で OpenProfile
	private Transform CreateLog(int row, int index, int rank, string playerName, int face, int clothes)
	{
		GameObject log = (GameObject)Instantiate(Resources.Load("GUI/RankingLog"), Vector3.zero, Quaternion.identity);
		log.name = LogName + row.ToString();
		log.transform.SetParent(m_ScrollViewContent.transform, false);
		log.transform.localPosition = new Vector3(0f, -AddHeightValue * row, 0f);
		log.transform.Find("Rank").GetComponent<tk2dTextMesh>().text = rank.ToString();
		log.transform.Find("Name").GetComponent<tk2dTextMesh>().text = playerName;
		// 範囲外の見た目は 0 番
		log.transform.Find("Face").GetComponent<tk2dSprite>().SetSprite("icon_character" + ((face < 0 || face > Bass3Define.FaceTypeNum) ? 0 : face).ToString("D3"));
		log.transform.Find("Clothes").GetComponent<tk2dSprite>().SetSprite("icon_character_body" + ((clothes < 0 || clothes > Bass3Define.ClothesTypeNum) ? 0 : clothes).ToString("D3"));
		log.transform.Find("Frame").GetComponent<tk2dSprite>().SetSprite(LineSprite[0]);
		log.transform.Find("Frame").GetComponent<tk2dButton>().ButtonPressedEvent += delegate(tk2dButton source) { OpenProfile(index); };
		return log.transform;
	}

	private void ClearLogs()
	{
		// 同じフレームで作り直しても名前で古い行を拾わないよう、外してから消す
		for (int i = m_ScrollViewContent.transform.childCount - 1; i >= 0; i--)
		{
			Transform child = m_ScrollViewContent.transform.GetChild(i);
			child.SetParent(null);
			Destroy(child.gameObject);
		}
	}

	private static bool IsOwn(string profileId)
	{
		return !string.IsNullOrEmpty(profileId) && profileId == Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
	}

	// プロフィールを開く(自分の行は自分のプロフィール)
	public void OpenProfile(int index)
	{
		m_IndexNum = index;
		mParent.SetActive(false);
		if (IsOwn(Singleton<GameManager>.Instance.SelectProfile[index].mProfileId))
		{
			m_ProfileGUI.openProfileGUI((int)PlayerRankInfo.PlayerNum.Num, ProfileGUI.OpenProfileNum.MissionRanking);
		}
		else
		{
			SetLine(index, 1);
			m_ProfileGUI.openProfileGUI(index, ProfileGUI.OpenProfileNum.MissionRanking);
		}
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}

	// 自分の欄(ボタン)
	private void TouchOwnRanker()
	{
		m_IndexNum = -1;
		mParent.SetActive(false);
		m_ProfileGUI.openProfileGUI((int)PlayerRankInfo.PlayerNum.Num, ProfileGUI.OpenProfileNum.MissionRanking);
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

	// 戻る(ボタン)。広告を出せる時は出し、広告側から closeRectangle が呼ばれる
	private void CloseMissionRanking()
	{
		mParent.SetActive(false);
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		if (!Singleton<GameManager>.Instance.OpenRectangleFlag && !Singleton<GameManager>.Instance.IsAdNoDisplay && !Singleton<GameGUIManager>.Instance.InterstitialSkip)
		{
			Singleton<GameManager>.Instance.OpenRectangleFlag = true;
			Singleton<GameManager>.Instance.OpenRectangle();
			if (!TormeToRectangle.Instance.IsDisplay)
			{
				mBackRectangle.gameObject.SetActive(true);
			}
			TormeToRectangle.Instance.SetSendObject(gameObject, "closeRectangle");
			Singleton<GameGUIManager>.Instance.InterstitialCounter++;
		}
		else
		{
			closeRectangle();
		}
	}

	private void closeRectangle()
	{
		mBackRectangle.gameObject.SetActive(false);
		Singleton<GameManager>.Instance.CloseRectangle();
		gameObject.SetActive(false);
		// 開いた画面へ戻る
		if (Singleton<GameGUIManager>.Instance.MissionToSelectMissionRanking)
		{
			Singleton<GameGUIManager>.Instance.MissionToSelectMissionRanking = false;
			m_MissionGUI.SetActive(true);
		}
		else
		{
			m_LeaderBoardIndexGUI.SetActive(true);
		}
	}
}
