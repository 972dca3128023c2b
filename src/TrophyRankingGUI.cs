using UnityEngine;

/// <summary>
/// トーナメントのトロフィー数ランキング。並びは金 × GOLDNUM + 銀 × SILVERNUM + 銅 の値
/// (金が多い順、同じなら銀、銅)。取得が終わってから行(GUI/RankingLog、最大20行)と自分の順位を表示する。
/// </summary>
public class TrophyRankingGUI : MonoBehaviour
{
	public enum OpenType
	{
		PauseState,
		LandingState,
	}

	[SerializeField] private GameObject m_LeaderBoardIndexGUI;
	[SerializeField] private ProfileGUI m_ProfileGUI;
	[SerializeField] private GameObject mParent;
	[SerializeField] private GameObject m_ScrollViewContent;
	[SerializeField] private tk2dSprite mBackRectangle;
	[SerializeField] private tk2dTextMesh m_PlayerRank;
	[SerializeField] private tk2dTextMesh m_PlayerName;
	[SerializeField] private tk2dTextMesh m_PlayerGoldNum;
	[SerializeField] private tk2dTextMesh m_PlayerSilverNum;
	[SerializeField] private tk2dTextMesh m_PlayerBronzeNum;
	[SerializeField] private tk2dSprite mPlayerFace;
	[SerializeField] private tk2dSprite mPlayerClothes;

	private const string LogName = "TrophyRankingLog";
	private const int ViewScrollMax = 20;
	private const float AddHeightValue = 60.0f;
	private const int RankMax = 9999;
	private static readonly string[] LineSprite = { "ranking_line_00", "ranking_line_01" };

	private OpenType mOpenType;
	private bool mLoading;
	private int m_IndexNum = -1;
	private int[] m_CountNum = new int[Bass3Define.MaxRankingNum];

	void Update()
	{
		if (mLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mLoading = false;
			mParent.SetActive(true);
			TrophyRankingInstantiate();
			m_LeaderBoardIndexGUI.SetActive(false);
		}
	}

	public void OpenTrophyRanking(OpenType openType)
	{
		mOpenType = openType;
		mLoading = true;
		Singleton<NCMBEventManager>.Instance.GetTrophyRankingData();
		Singleton<NCMBEventManager>.Instance.GetTrophyOwnRank();
		mParent.SetActive(false);
		gameObject.SetActive(true);
	}

	void OnDisable()
	{
		ClearLogs();
	}

	private void TrophyRankingInstantiate()
	{
		ClearLogs();
		for (int i = 0; i < m_CountNum.Length; i++)
		{
			m_CountNum[i] = -1;
		}

		GameManager gm = Singleton<GameManager>.Instance;
		int count = Mathf.Min(gm.RankingCount, Bass3Define.MaxRankingNum);
		int row = 0;
		int valueBefore = -1;
		int rankBefore = 0;
		int ownRank = -1;
		for (int j = 0; j < count && row < ViewScrollMax; j++)
		{
			cTournamentParams profile = gm.SelectProfile[j];
			int value = profile.mTournamentAllTrophyNum;
			// トロフィーの無い人(-1 は記録なし)は並べない
			if (value <= 0)
			{
				continue;
			}
			int rank = (value == valueBefore) ? rankBefore : row + 1;
			Transform log = CreateLog(row, j, rank, profile.mName, profile.mAvatarID, profile.mAvatarClothes);
			log.Find("Value0").GetComponent<tk2dTextMesh>().text = (value / Bass3Define.GOLDNUM).ToString();
			log.Find("Value1").GetComponent<tk2dTextMesh>().text = (value % Bass3Define.GOLDNUM / Bass3Define.SILVERNUM).ToString();
			log.Find("Value2").GetComponent<tk2dTextMesh>().text = (value % Bass3Define.SILVERNUM).ToString();
			if (IsOwn(profile.mProfileId))
			{
				ownRank = rank;
			}
			valueBefore = value;
			rankBefore = rank;
			m_CountNum[j] = row;
			row++;
		}

		int gold = gm.getSumGoldTrophy();
		int silver = gm.getSumSilverTrophy();
		int bronze = gm.getSumBronzeTrophy();
		int myRank = (gold + silver + bronze > 0) ? gm.EventPlayerRank : -1;
		if (ownRank != -1)
		{
			myRank = ownRank;
		}
		m_PlayerRank.text = (myRank <= 0 || myRank > RankMax) ? "-" : myRank.ToString();
		m_PlayerName.text = gm.PlayerName;
		m_PlayerGoldNum.text = gold.ToString();
		m_PlayerSilverNum.text = silver.ToString();
		m_PlayerBronzeNum.text = bronze.ToString();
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

	private void ClearLogs()
	{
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

	public void OpenProfile(int index)
	{
		m_IndexNum = index;
		mParent.SetActive(false);
		if (IsOwn(Singleton<GameManager>.Instance.SelectProfile[index].mProfileId))
		{
			m_ProfileGUI.openProfileGUI((int)PlayerRankInfo.PlayerNum.Num, ProfileGUI.OpenProfileNum.TrophyRanking);
		}
		else
		{
			SetLine(index, 1);
			m_ProfileGUI.openProfileGUI(index, ProfileGUI.OpenProfileNum.TrophyRanking);
		}
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}

	private void TouchOwnRanker()
	{
		m_IndexNum = -1;
		mParent.SetActive(false);
		m_ProfileGUI.openProfileGUI((int)PlayerRankInfo.PlayerNum.Num, ProfileGUI.OpenProfileNum.TrophyRanking);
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

	// 戻る(ボタン)
	private void CloseTrophyRanking()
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
		m_LeaderBoardIndexGUI.SetActive(true);
	}
}
