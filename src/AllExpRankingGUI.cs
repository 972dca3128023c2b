using UnityEngine;

/// <summary>
/// 経験値ランキング(全期間)のタブ。ExpRankingGUI が取得を待ってから CreateScrollView を呼ぶ。
/// 行は GUI/RankingLog(最大20行)、行を押すとそのプレイヤーのプロフィールを開く。
/// </summary>
public class AllExpRankingGUI : MonoBehaviour
{
	[SerializeField] private ProfileGUI m_ProfileGUI;
	[SerializeField] private GameObject mParent;				// 経験値ランキングの窓(プロフィール表示中は隠す)
	[SerializeField] private GameObject m_ScrollViewContent;
	[SerializeField] private tk2dTextMesh m_PlayerRank;
	[SerializeField] private tk2dTextMesh m_PlayerName;
	[SerializeField] private tk2dTextMesh m_PlayerExp;
	[SerializeField] private tk2dTextMesh m_PlayerLv;
	[SerializeField] private tk2dSprite mPlayerFace;
	[SerializeField] private tk2dSprite mPlayerClothes;

	private const string LogName = "AllExpRankingLog";
	private const int ViewScrollMax = 20;
	private const float AddHeightValue = 60.0f;
	private const int RankMax = 9999;
	private static readonly string[] LineSprite = { "ranking_line_00", "ranking_line_01" };

	private int m_IndexNum = -1;
	private int[] m_CountNum = new int[Bass3Define.MaxRankingNum];

	/// <summary>
	/// 取得した一覧(SelectProfile、件数 RankingCount)から行を作り直す。経験値の無い人は並べない。
	/// </summary>
	public void CreateScrollView()
	{
		for (int i = m_ScrollViewContent.transform.childCount - 1; i >= 0; i--)
		{
			Transform child = m_ScrollViewContent.transform.GetChild(i);
			child.SetParent(null);
			Destroy(child.gameObject);
		}
		for (int i = 0; i < m_CountNum.Length; i++)
		{
			m_CountNum[i] = -1;
		}

		GameManager gm = Singleton<GameManager>.Instance;
		int count = Mathf.Min(gm.RankingCount, Bass3Define.MaxRankingNum);
		int row = 0;
		int expBefore = -1;
		int rankBefore = 0;
		int ownRank = -1;
		for (int j = 0; j < count && row < ViewScrollMax; j++)
		{
			cTournamentParams profile = gm.SelectProfile[j];
			int exp = profile.mExp;
			if (exp <= 0 || exp > Bass3Define.ExpMax)
			{
				continue;
			}
			int rank = (exp == expBefore) ? rankBefore : row + 1;
			Transform log = CreateLog(row, j, rank, profile.mName, profile.mAvatarID, profile.mAvatarClothes);
			log.Find("Value0").GetComponent<tk2dTextMesh>().text = exp.ToString();
			log.Find("Value1").GetComponent<tk2dTextMesh>().text = "Lv " + profile.mLv.ToString();
			if (IsOwn(profile.mProfileId))
			{
				ownRank = rank;
			}
			expBefore = exp;
			rankBefore = rank;
			m_CountNum[j] = row;
			row++;
		}

		int myExp = gm.PlayerEXP;
		int myRank = (myExp > 0) ? gm.EventPlayerRank : -1;
		if (ownRank != -1)
		{
			myRank = ownRank;
		}
		m_PlayerRank.text = (myRank <= 0 || myRank > RankMax) ? "-" : myRank.ToString();
		m_PlayerName.text = gm.PlayerName;
		m_PlayerExp.text = myExp.ToString();
		m_PlayerLv.text = "Lv " + gm.PlayerLV.ToString();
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

	public void OpenProfile(int index)
	{
		m_IndexNum = index;
		mParent.SetActive(false);
		if (IsOwn(Singleton<GameManager>.Instance.SelectProfile[index].mProfileId))
		{
			m_ProfileGUI.openProfileGUI((int)PlayerRankInfo.PlayerNum.Num, ProfileGUI.OpenProfileNum.AllExpRanking);
		}
		else
		{
			SetLine(index, 1);
			m_ProfileGUI.openProfileGUI(index, ProfileGUI.OpenProfileNum.AllExpRanking);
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
}
