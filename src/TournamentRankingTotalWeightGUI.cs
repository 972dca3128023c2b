using UnityEngine;

/// <summary>
/// 合計重量(上位3匹)で競うトーナメントのランキング。値は 周回 × FishNumIndexSort + 合計重量×100。
/// 取得を待ってから行(GUI/RankingLog、最大20行、釣果の無い人は出さない)と自分の順位・成績を表示する。
/// </summary>
public class TournamentRankingTotalWeightGUI : MonoBehaviour
{
	[SerializeField] private ProfileGUI m_ProfileGUI;
	[SerializeField] private GameObject mParent;				// 一覧の窓(プロフィール表示中は隠す)
	[SerializeField] private GameObject m_ScrollViewContent;
	[SerializeField] private tk2dSprite m_TournamentIcon;
	[SerializeField] private tk2dTextMesh m_TournamentName;
	[SerializeField] private tk2dTextMesh m_PlayerRank;
	[SerializeField] private tk2dTextMesh m_PlayerName;
	[SerializeField] private tk2dTextMesh m_PlayerTotalWeight;
	[SerializeField] private tk2dSprite mPlayerFace;
	[SerializeField] private tk2dSprite mPlayerClothes;

	private const string LogName = "TournamentRankingTotalWeightLog";
	private const int ViewScrollMax = 20;
	private const float AddHeightValue = 60.0f;
	private const int RankMax = 9999;
	private static readonly string[] LineSprite = { "ranking_line_00", "ranking_line_01" };

	private GameObject mReturnGUI;		// 閉じた時に戻す画面
	private int mDay;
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
			RankingInstantiate();
		}
		// 選んだプレイヤーのプロフィールが届いてから開く
		if (mProfileLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mProfileLoading = false;
			mParent.SetActive(false);
			m_ProfileGUI.openOwnProfileGUI(m_IndexNum, ProfileGUI.OpenProfileNum.TournamentRankingTotalWeight);
		}
	}

	/// <summary>
	/// day(EventCourseDay + TournamentIndex、過去の大会はその日)の大会のランキングを開く。
	/// </summary>
	public void OpenTournamentRanking(int day, GameObject returnGUI)
	{
		mDay = day;
		mReturnGUI = returnGUI;
		mLoading = true;
		Singleton<NCMBEventManager>.Instance.GetTournamentRankingData(day);
		Singleton<NCMBEventManager>.Instance.GetTournamentOwnRank(day);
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

	private void RankingInstantiate()
	{
		OnDisable();
		for (int i = 0; i < m_CountNum.Length; i++)
		{
			m_CountNum[i] = -1;
		}

		GameManager gm = Singleton<GameManager>.Instance;
		int tournamentNum = mDay % Bass3Define.TournamentNum;
		bool isJapanese = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese;
		m_TournamentIcon.SetSprite("tournaments_main_img" + tournamentNum.ToString("D2") + (isJapanese ? "_jp" : "_en"));
		m_TournamentName.text = isJapanese ? Bass3Define.TournamentNameJp[tournamentNum] : Bass3Define.TournamentNameEn[tournamentNum];

		int count = Mathf.Min(gm.TournamentRank, gm.TournamentRanking.Length);
		int row = 0;
		long valueBefore = -1;
		int rankBefore = 0;
		int ownRank = -1;
		for (int j = 0; j < count && row < ViewScrollMax; j++)
		{
			TournamentRankingData data = gm.TournamentRanking[j];
			// 釣果の無い記録(周回ちょうどの値)は並べない
			if (data == null || data.RankingData % Bass3Define.FishNumIndexSort <= 0)
			{
				continue;
			}
			int rank = (data.RankingData == valueBefore) ? rankBefore : row + 1;
			Transform log = CreateLog(row, j, rank, data.PlayerName, data.AvatarFace, data.AvatarClothes);
			log.Find("Value0").GetComponent<tk2dTextMesh>().text = WeightText(data.RankingData);
			if (IsOwn(data.ProfileId))
			{
				ownRank = rank;
			}
			valueBefore = data.RankingData;
			rankBefore = rank;
			m_CountNum[j] = row;
			row++;
		}

		long score = TournamentGUI.OwnScore(mDay);
		int myRank = (score > 0) ? gm.TournamentPlayerRank : -1;
		if (ownRank != -1)
		{
			myRank = ownRank;
		}
		m_PlayerRank.text = (myRank <= 0 || myRank > RankMax) ? "-" : myRank.ToString();
		m_PlayerName.text = gm.PlayerName;
		m_PlayerTotalWeight.text = (score > 0) ? WeightText(score) : "  -  ";
		mPlayerFace.SetSprite("icon_character" + gm.PlayerData.getEquipFace().ToString("D3"));
		mPlayerClothes.SetSprite("icon_character_body" + gm.PlayerData.getEquipClothes().ToString("D3"));
	}

	// 合計重量(kg、米国英語はポンド)
	private static string WeightText(long sort)
	{
		float weight = sort % Bass3Define.FishNumIndexSort * 0.01f;
		if (LanguageManager.Instance.CheckUSAEnglish())
		{
			return (weight * Bass3Define.OneLbs).ToString("f2") + Bass3Define.WeightUnit_en;
		}
		return weight.ToString("f2") + Bass3Define.WeightUnit_jp;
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
	/// 自分の行は自分のプロフィール、他の人はプロフィールを取得してから開く(NPC など ID の無い行は開かない)。
	/// </summary>
	public void OpenProfile(int index)
	{
		string profileId = Singleton<GameManager>.Instance.TournamentRanking[index].ProfileId;
		if (string.IsNullOrEmpty(profileId))
		{
			return;
		}
		m_IndexNum = index;
		if (IsOwn(profileId))
		{
			mParent.SetActive(false);
			m_ProfileGUI.openOwnProfileGUI((int)PlayerRankInfo.PlayerNum.Num, ProfileGUI.OpenProfileNum.TournamentRankingTotalWeight);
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

	// 戻る(ボタン)
	private void CloseTournamentRanking()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		gameObject.SetActive(false);
		mReturnGUI.SetActive(true);
	}
}
