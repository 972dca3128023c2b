/*
 * Subclasses request data from NCMBEventManager and call StartLoading. Update waits until the sync
 * connection count reaches zero, then shows the window and calls RankingInstantiate, which builds
 * rows through BeginRows, AddRow and ShowPlayer. AddRow keeps the running row number, previous
 * rank and previous key so that equal scores share a rank. It also records which row each list
 * index went to, so SetLine can highlight that row. Tapping a row opens a profile directly, or,
 * when FetchProfile is true, after a second fetch that Update also waits on. The static helpers
 * handle ad-gated closing, unit text and tab switching.
 */
using System;
using UnityEngine;

/// <summary>
/// ランキング一覧の画面の共通部分: 行(GUI/RankingLog、最大20行、前の行と同じ成績なら同じ順位)、自分の欄、
/// バックエンドの取得待ち、行を押した時のプロフィールの開閉、トーナメントの一覧、広告を挟んで閉じる処理。
/// 画面ごとに違うのは一覧の元、列、ボタンのメッセージ名。
/// </summary>
public abstract class RankingListGUI : MonoBehaviour
{
	public enum OpenType
	{
		PauseState,
		LandingState,
	}

	[SerializeField] protected ProfileGUI m_ProfileGUI;
	[SerializeField] protected GameObject mParent;				// 一覧の窓(プロフィール表示中は隠す)
	[SerializeField] protected GameObject m_ScrollViewContent;	// 行の親
	[SerializeField] protected tk2dTextMesh m_PlayerRank;
	[SerializeField] protected tk2dTextMesh m_PlayerName;
	[SerializeField] protected tk2dSprite mPlayerFace;
	[SerializeField] protected tk2dSprite mPlayerClothes;

	protected const string NoRecord = "  -  ";
	private const int ViewScrollMax = 20;		// 並べる行の最大数
	/// <summary>
	/// Rows are stacked downward by this spacing, so row 3 sits at y = -180.
	/// </summary>
	private const float AddHeightValue = 60.0f;
	/// <summary>
	/// Ranks above this are shown as "-".
	/// </summary>
	private const int RankMax = 9999;
	/// <summary>
	/// Index 0 is the normal frame and index 1 is the highlighted frame for the row whose profile
	/// is open.
	/// </summary>
	private static readonly string[] LineSprite = { "ranking_line_00", "ranking_line_01" };

	protected int m_IndexNum = -1;
	// プロフィールの番号 → 行番号(-1 は行なし)
	private int[] m_CountNum = new int[Bass3Define.MaxRankingNum];
	private bool mLoading;
	private bool mProfileLoading;
	// 行を作る間: 次の行番号、前の行の順位と成績、一覧での自分の順位
	private int mRow;
	private int mRankBefore;
	/// <summary>
	/// Typed as object so a key can be a long score or a weight and length tuple; keys are compared
	/// with Equals.
	/// </summary>
	private object mKeyBefore;
	private int mOwnRank = -1;
	// トーナメント: 大会の日と、閉じた時に戻す画面
	private int mDay;
	private GameObject mReturnGUI;

	// 行の名前(これ + 行番号)
	protected abstract string LogName { get; }
	// プロフィール画面に伝える開き元
	protected abstract ProfileGUI.OpenProfileNum ProfileNum { get; }
	// 一覧の index 番目の人のプロフィール ID(既定はプロフィールの一覧 SelectProfile)
	protected virtual string ProfileIdAt(int index)
	{
		return Singleton<GameManager>.Instance.SelectProfile[index].mProfileId;
	}
	// true: 他の人のプロフィールは取得してから openOwnProfileGUI で開く(ID の無い行は開かない)
	protected virtual bool FetchProfile { get { return false; } }
	// 隠れた時に行を消すか(タブは親の画面が作り直すので残す)
	protected virtual bool ClearOnDisable { get { return true; } }

	// 取得が終わった時に行と自分の欄を作る
	protected virtual void RankingInstantiate()
	{
	}

	protected virtual void OpenProfileGUI(int index)
	{
		if (FetchProfile)
		{
			m_ProfileGUI.openOwnProfileGUI(index, ProfileNum);
		}
		else
		{
			m_ProfileGUI.openProfileGUI(index, ProfileNum);
		}
	}

	void Update()
	{
		// 一覧と自分の順位の両方が返ってから並べる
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
			OpenProfileGUI(m_IndexNum);
		}
	}

	void OnDisable()
	{
		if (ClearOnDisable)
		{
			ClearLogs();
		}
	}

	// 取得を頼んでから呼ぶ。取得が終わるまで窓を隠して画面を開く
	protected void StartLoading()
	{
		mLoading = true;
		mParent.SetActive(false);
		gameObject.SetActive(true);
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

	// 行を作り直す前に古い行を消し、行の対応と順位を戻す
	protected void BeginRows()
	{
		ClearLogs();
		for (int i = 0; i < m_CountNum.Length; i++)
		{
			m_CountNum[i] = -1;
		}
		mRow = 0;
		mRankBefore = 0;
		mKeyBefore = null;
		mOwnRank = -1;
	}

	protected bool RowsFull
	{
		get { return mRow >= ViewScrollMax; }
	}

	/// <summary>
	/// 一覧の index 番目の人の行を足す(飛ばした人は呼ばない)。key(成績)が前の行と同じなら同じ順位。
	/// values は列 Value0～ の文字。
	/// </summary>
	protected void AddRow(int index, object key, string playerName, int face, int clothes, string profileId, params string[] values)
	{
		// Ties share a rank and the next rank skips: keys 500, 500 and 400 in rows 0 to 2 give
		// ranks 1, 1 and 3. mKeyBefore starts null, so the first row always gets rank 1.
		int rank = key.Equals(mKeyBefore) ? mRankBefore : mRow + 1;
		Transform log = CreateLog(mRow, index, rank, playerName, face, clothes);
		for (int i = 0; i < values.Length; i++)
		{
			log.Find("Value" + i).GetComponent<tk2dTextMesh>().text = values[i];
		}
		if (IsOwn(profileId))
		{
			mOwnRank = rank;
		}
		mKeyBefore = key;
		mRankBefore = rank;
		// Skipped entries make list indices and row numbers differ. Example: if entry 2 is
		// skipped, entry 3 lands in row 2, so m_CountNum[3] = 2.
		m_CountNum[index] = mRow;
		mRow++;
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
		// The handler captures the list index, not the row number, because ProfileIdAt and SetLine
		// both work from list indices.
		log.transform.Find("Frame").GetComponent<tk2dButton>().ButtonPressedEvent += delegate(tk2dButton source) { OpenProfile(index); };
		return log.transform;
	}

	// 自分の欄。一覧にいればその順位、いなければ myRank(記録が無ければ -1 で "-")
	protected void ShowPlayer(int myRank)
	{
		// A matching row in the list overrides the rank passed in.
		if (mOwnRank != -1)
		{
			myRank = mOwnRank;
		}
		GameManager gm = Singleton<GameManager>.Instance;
		// Ranks of 0 or below, including -1 for no record, and ranks above 9999 show "-".
		m_PlayerRank.text = (myRank <= 0 || myRank > RankMax) ? "-" : myRank.ToString();
		m_PlayerName.text = gm.PlayerName;
		mPlayerFace.SetSprite("icon_character" + gm.PlayerData.getEquipFace().ToString("D3"));
		mPlayerClothes.SetSprite("icon_character_body" + gm.PlayerData.getEquipClothes().ToString("D3"));
	}

	private static bool IsOwn(string profileId)
	{
		return !string.IsNullOrEmpty(profileId) && profileId == Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
	}

	/// <summary>
	/// 行を押した時: 自分の行は自分のプロフィールを開く。他の人は一覧のプロフィールを開くか、
	/// FetchProfile ならプロフィールを取得してから開く。
	/// </summary>
	public void OpenProfile(int index)
	{
		string profileId = ProfileIdAt(index);
		// With FetchProfile set, a row without an ID cannot be fetched, so the tap does nothing
		// and no sound plays.
		if (FetchProfile && string.IsNullOrEmpty(profileId))
		{
			return;
		}
		m_IndexNum = index;
		if (IsOwn(profileId))
		{
			mParent.SetActive(false);
			OpenProfileGUI((int)PlayerRankInfo.PlayerNum.Num);
		}
		else if (FetchProfile)
		{
			// The row is highlighted while fetching. The window stays visible until Update sees
			// the fetch finish and opens the profile.
			SetLine(index, 1);
			mProfileLoading = true;
			Singleton<NCMBEventManager>.Instance.GetOwnProfileData(profileId);
		}
		else
		{
			mParent.SetActive(false);
			SetLine(index, 1);
			OpenProfileGUI(index);
		}
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}

	// 自分の欄を押した時
	protected void OpenOwnProfile()
	{
		m_IndexNum = -1;
		mParent.SetActive(false);
		OpenProfileGUI((int)PlayerRankInfo.PlayerNum.Num);
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}

	public void CloseProfile()
	{
		mParent.SetActive(true);
		// For the player's own profile m_IndexNum is -1 (from OpenOwnProfile), and SetLine ignores
		// negative indices.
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

	/// <summary>
	/// トーナメント: day(EventCourseDay + TournamentIndex、過去の大会はその日)の大会のランキングを開く。
	/// </summary>
	protected void OpenTournament(int day, GameObject returnGUI)
	{
		mDay = day;
		mReturnGUI = returnGUI;
		Singleton<NCMBEventManager>.Instance.GetTournamentRankingData(day);
		Singleton<NCMBEventManager>.Instance.GetTournamentOwnRank(day);
		StartLoading();
	}

	// トーナメント: 大会の見出しと行(釣果の無い記録は並べない)、自分の順位。列は値から作る。自分の成績を返す
	protected long ShowTournament(tk2dSprite icon, tk2dTextMesh nameText, params Func<long, string>[] columns)
	{
		BeginRows();
		GameManager gm = Singleton<GameManager>.Instance;
		// The day cycles through the tournaments. Example: if TournamentNum were 7, day 15 would
		// show tournament 1.
		int tournamentNum = mDay % Bass3Define.TournamentNum;
		bool isJapanese = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese;
		icon.SetSprite("tournaments_main_img" + tournamentNum.ToString("D2") + (isJapanese ? "_jp" : "_en"));
		nameText.text = isJapanese ? Bass3Define.TournamentNameJp[tournamentNum] : Bass3Define.TournamentNameEn[tournamentNum];

		int count = Mathf.Min(gm.TournamentRank, gm.TournamentRanking.Length);
		for (int j = 0; j < count && !RowsFull; j++)
		{
			TournamentRankingData data = gm.TournamentRanking[j];
			// 釣果の無い記録(周回ちょうどの値)は並べない
			if (data == null || data.RankingData % Bass3Define.FishNumIndexSort <= 0)
			{
				continue;
			}
			string[] values = new string[columns.Length];
			for (int i = 0; i < columns.Length; i++)
			{
				// Each column formatter receives the raw RankingData value and derives its own
				// text from it.
				values[i] = columns[i](data.RankingData);
			}
			AddRow(j, data.RankingData, data.PlayerName, data.AvatarFace, data.AvatarClothes, data.ProfileId, values);
		}

		long score = TournamentGUI.OwnScore(mDay);
		// A score of 0 or less passes -1, so the player's own rank shows "-" unless the player
		// also appears in the list.
		ShowPlayer((score > 0) ? gm.TournamentPlayerRank : -1);
		return score;
	}

	// 大物: 一覧(件数 rankingCount)の行。記録の無い行は並べない。重さと長さが同じなら同じ順位
	protected void ShowBigFishRows(RankingParams[] ranking, int rankingCount)
	{
		BeginRows();
		int count = Mathf.Min(rankingCount, ranking.Length);
		for (int j = 0; j < count && !RowsFull; j++)
		{
			RankingParams data = ranking[j];
			// An entry is skipped only when both weight and length are 0 or below; one positive
			// value is enough to list it.
			if (data == null || (data.FishWeight <= 0f && data.FishLength <= 0f))
			{
				continue;
			}
			// The key is a weight and length tuple, so two rows tie only when both values match
			// exactly.
			AddRow(j, (data.FishWeight, data.FishLength), data.PlayerName, data.AvatarFace, data.AvatarClothes, data.ProfileId, WeightText(data.FishWeight), LengthText(data.FishLength));
		}
	}

	// トーナメント: 戻る
	protected void CloseTournament()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		gameObject.SetActive(false);
		mReturnGUI.SetActive(true);
	}

	// 重さは kg、長さは cm で持ち、米国英語の時だけポンドとインチで見せる
	protected static string WeightText(float weight)
	{
		if (LanguageManager.Instance.CheckUSAEnglish())
		{
			// The weight is stored in kg, multiplied by OneLbs and shown with two decimals.
			return (weight * Bass3Define.OneLbs).ToString("f2") + Bass3Define.WeightUnit_en;
		}
		return weight.ToString("f2") + Bass3Define.WeightUnit_jp;
	}

	protected static string LengthText(float length)
	{
		if (LanguageManager.Instance.CheckUSAEnglish())
		{
			return (length / Bass3Define.OneInch).ToString("f2") + Bass3Define.LengthUnit_en;
		}
		return length.ToString("f2") + Bass3Define.LengthUnit_jp;
	}

	/// <summary>
	/// 戻る(ボタン)の共通部分。広告を出せる時は出し、広告側から screen の closeRectangle が呼ばれる。
	/// 出せない時はすぐ closeRectangle。
	/// </summary>
	public static void CloseWithAd(GameObject screen, tk2dSprite backRectangle, Action closeRectangle)
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		// An ad is shown only when none is already open, ads are not disabled and the interstitial
		// is not skipped. OpenRectangleFlag is set first, so a repeated tap falls to the else
		// branch.
		if (!Singleton<GameManager>.Instance.OpenRectangleFlag && !Singleton<GameManager>.Instance.IsAdNoDisplay && !Singleton<GameGUIManager>.Instance.InterstitialSkip)
		{
			Singleton<GameManager>.Instance.OpenRectangleFlag = true;
			Singleton<GameManager>.Instance.OpenRectangle();
			// The back sprite is shown only when TormeToRectangle is not already displaying.
			if (!TormeToRectangle.Instance.IsDisplay)
			{
				backRectangle.gameObject.SetActive(true);
			}
			// After the ad, the "closeRectangle" message goes to screen, and that handler is
			// expected to call HideAfterAd.
			TormeToRectangle.Instance.SetSendObject(screen, "closeRectangle");
			Singleton<GameGUIManager>.Instance.InterstitialCounter++;
		}
		else
		{
			// Without an ad, the close runs immediately in the same call.
			closeRectangle();
		}
	}

	// 広告の後(closeRectangle)の共通部分: 広告と画面を閉じる
	public static void HideAfterAd(GameObject screen, tk2dSprite backRectangle)
	{
		// This undoes CloseWithAd in reverse: it hides the back sprite, closes the ad and then
		// hides the screen.
		backRectangle.gameObject.SetActive(false);
		Singleton<GameManager>.Instance.CloseRectangle();
		screen.SetActive(false);
	}

	// 今週と全期間のタブの切り替え(選んでいる方のボタンが on)
	public static void ShowTab(Component weekly, Component all, tk2dSprite weeklyTab, tk2dSprite allTab, bool isWeekly)
	{
		// Exactly one list is active at a time, and the tab sprites swap their on and off suffixes
		// to match.
		weekly.gameObject.SetActive(isWeekly);
		all.gameObject.SetActive(!isWeekly);
		weeklyTab.SetSprite("button_ranking_weekly_" + (isWeekly ? "on" : "off"));
		allTab.SetSprite("button_ranking_all_" + (isWeekly ? "off" : "on"));
	}
}
