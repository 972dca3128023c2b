using UnityEngine;

/// <summary>
/// 大物ランキング(今週)のタブ。一覧は GameManager.WeeklyRanking(重さ、同じなら長さの順)。
/// 行を押すとそのプレイヤーのプロフィールを取得してから開く。
/// </summary>
public class BigFishWeeklyRankingGUI : MonoBehaviour
{
	[SerializeField] private ProfileGUI m_ProfileGUI;
	[SerializeField] private GameObject mParent;				// 大物ランキングの窓(プロフィール表示中は隠す)
	[SerializeField] private GameObject m_ScrollViewContent;
	[SerializeField] private tk2dTextMesh m_PlayerRank;
	[SerializeField] private tk2dTextMesh m_PlayerName;
	[SerializeField] private tk2dTextMesh m_PlayerWeight;
	[SerializeField] private tk2dTextMesh m_PlayerLength;
	[SerializeField] private tk2dSprite mPlayerFace;
	[SerializeField] private tk2dSprite mPlayerClothes;

	private const string LogName = "BigFishWeeklyRankingLog";
	private const int ViewScrollMax = 20;
	private const float AddHeightValue = 60.0f;
	private const int RankMax = 9999;
	private static readonly string[] LineSprite = { "ranking_line_00", "ranking_line_01" };

	private int m_IndexNum = -1;
	private int[] m_CountNum = new int[Bass3Define.MaxRankingNum];
	private bool mProfileLoading;

	void Update()
	{
		// 選んだプレイヤーのプロフィール(WeeklySelectProfile)が届いてから開く
		if (mProfileLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mProfileLoading = false;
			mParent.SetActive(false);
			m_ProfileGUI.openOwnProfileGUI(m_IndexNum, ProfileGUI.OpenProfileNum.WeeklyRanking);
		}
	}

	/// <summary>
	/// 取得した一覧(件数 WeeklyRankingCount)から行を作り直す。記録の無い行は並べない。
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
		int count = Mathf.Min(gm.WeeklyRankingCount, gm.WeeklyRanking.Length);
		int row = 0;
		float weightBefore = -1f;
		float lengthBefore = -1f;
		int rankBefore = 0;
		int ownRank = -1;
		for (int j = 0; j < count && row < ViewScrollMax; j++)
		{
			RankingParams data = gm.WeeklyRanking[j];
			if (data == null || (data.FishWeight <= 0f && data.FishLength <= 0f))
			{
				continue;
			}
			int rank = (data.FishWeight == weightBefore && data.FishLength == lengthBefore) ? rankBefore : row + 1;
			Transform log = CreateLog(row, j, rank, data.PlayerName, data.AvatarFace, data.AvatarClothes);
			log.Find("Value0").GetComponent<tk2dTextMesh>().text = WeightText(data.FishWeight);
			log.Find("Value1").GetComponent<tk2dTextMesh>().text = LengthText(data.FishLength);
			if (IsOwn(data.ProfileId))
			{
				ownRank = rank;
			}
			weightBefore = data.FishWeight;
			lengthBefore = data.FishLength;
			rankBefore = rank;
			m_CountNum[j] = row;
			row++;
		}

		// 自分の今週の記録: 今週の日ごとの記録(週番号 × WEEKLYSORT + 重さ×100 × WEEKLYWEIGHTSORT + 長さ×100)の最大
		int fishNum = gm.FishNumber;
		long week = Singleton<NCMBEventManager>.Instance.EventCourseDay / Bass3Define.Weekly;
		long best = 0;
		for (int day = 0; day < Bass3Define.Weekly; day++)
		{
			long value = gm.getWeeklyFishData(fishNum, day);
			if (value / NCMBEventManager.WEEKLYSORT == week && value % NCMBEventManager.WEEKLYSORT > best)
			{
				best = value % NCMBEventManager.WEEKLYSORT;
			}
		}
		float myWeight = best / NCMBEventManager.WEEKLYWEIGHTSORT * 0.01f;
		float myLength = best % NCMBEventManager.WEEKLYWEIGHTSORT * 0.01f;
		int myRank = (best > 0) ? gm.WeeklyPlayerRank : -1;
		if (ownRank != -1)
		{
			myRank = ownRank;
		}
		m_PlayerRank.text = (myRank <= 0 || myRank > RankMax) ? "-" : myRank.ToString();
		m_PlayerName.text = gm.PlayerName;
		m_PlayerWeight.text = (best == 0) ? "  -  " : WeightText(myWeight);
		m_PlayerLength.text = (best == 0) ? "  -  " : LengthText(myLength);
		mPlayerFace.SetSprite("icon_character" + gm.PlayerData.getEquipFace().ToString("D3"));
		mPlayerClothes.SetSprite("icon_character_body" + gm.PlayerData.getEquipClothes().ToString("D3"));
	}

	// kg と cm で持ち、米国英語の時だけポンドとインチで見せる
	private static string WeightText(float weight)
	{
		if (LanguageManager.Instance.CheckUSAEnglish())
		{
			return (weight * Bass3Define.OneLbs).ToString("f2") + Bass3Define.WeightUnit_en;
		}
		return weight.ToString("f2") + Bass3Define.WeightUnit_jp;
	}

	private static string LengthText(float length)
	{
		if (LanguageManager.Instance.CheckUSAEnglish())
		{
			return (length / Bass3Define.OneInch).ToString("f2") + Bass3Define.LengthUnit_en;
		}
		return length.ToString("f2") + Bass3Define.LengthUnit_jp;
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
	/// 取得を待つ Update はこのタブにあるので、窓は開く時に隠す。
	/// </summary>
	public void OpenProfile(int index)
	{
		string profileId = Singleton<GameManager>.Instance.WeeklyRanking[index].ProfileId;
		if (!IsOwn(profileId) && string.IsNullOrEmpty(profileId))
		{
			return;
		}
		m_IndexNum = index;
		if (IsOwn(profileId))
		{
			mParent.SetActive(false);
			m_ProfileGUI.openOwnProfileGUI((int)PlayerRankInfo.PlayerNum.Num, ProfileGUI.OpenProfileNum.WeeklyRanking);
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
}
