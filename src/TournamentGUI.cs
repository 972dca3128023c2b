/*
 * Lists one day's tournament and launches it. OpenTournament works out the day and the tournament
 * number, stores them and the rules in GameManager, hides the window and requests the ranking and
 * the player's own rank; Update shows the window once no NCMB connection is pending. Scores are
 * packed as lap × FishNumIndexSort + result, so OwnScore and ScoreText split them with / and %.
 * GoFishingPress records participation, copies the top named rankers, picks up to SelectReplayData
 * rivals at random and saves before loading the scene.
 */
using UnityEngine;

/// <summary>
/// 今日のトーナメントの画面。上のボタンは今日の大会(TournamentIndex 0)、下のボタンは次の大会(1)。
/// 大会番号 = (EventCourseDay + TournamentIndex) % TournamentNum、周回 = 同じ値 / TournamentNum。
/// ランキングの取得を待ってから、大会の条件・上位の人・自分の順位と成績・この大会のトロフィーを表示する。
/// 釣りに出る(GameGUIManager.PressFishingGo → GoFishingPress)と、参加を記録し、ランキングから
/// 対戦相手を二人選んでトーナメントのシーンへ進む。
/// </summary>
public class TournamentGUI : MonoBehaviour
{
	[SerializeField] private GameObject mMainMenuGUI;
	[SerializeField] private GameObject mParent;					// 画面の窓
	[SerializeField] private tk2dSprite m_TournamentIcon;
	[SerializeField] private tk2dTextMesh m_TournamentName;
	[SerializeField] private tk2dTextMesh m_ConditionText;
	[SerializeField] private AutoTextSetter m_TargetFishName;
	[SerializeField] private tk2dTextMesh m_KeeperSizeText;
	[SerializeField] private tk2dTextMesh m_TimeText;
	[SerializeField] private tk2dTextMesh m_PlayerRank;
	[SerializeField] private tk2dTextMesh m_PlayerScore;
	[SerializeField] private tk2dTextMesh m_GoldNum;				// この大会で取ったトロフィー
	[SerializeField] private tk2dTextMesh m_SilverNum;
	[SerializeField] private tk2dTextMesh m_BronzeNum;
	[SerializeField] private tk2dTextMesh[] m_TopRankerName;		// 上位の人(1位から)
	[SerializeField] private tk2dSprite[] m_TopRankerFace;
	[SerializeField] private TournamentRankingFishNumGUI m_TournamentRankingFishNumGUI;
	[SerializeField] private TournamentRankingTotalWeightGUI m_TournamentRankingTotalWeightGUI;
	[SerializeField] private TournamentRankingMaxLengthGUI m_TournamentRankingMaxLengthGUI;

	private const int RankMax = 9999;
	private static readonly string[] ConditionJp = { "釣った数", "合計重量(上位3匹)", "最大の長さ" };
	private static readonly string[] ConditionEn = { "Number of fish", "Total weight (top 3)", "Max length" };

	private int mDay;				// EventCourseDay + TournamentIndex
	private int mTournamentNum;
	private bool mLoading;

	void Update()
	{
		// ランキングと自分の順位が届いてから表示する
		if (mLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mLoading = false;
			mParent.SetActive(true);
			SetTournamentInformation();
		}
	}

	// 今日の大会(上のボタン)
	public void openTournamentGUI()
	{
		OpenTournament(0);
	}

	// 次の大会(下のボタン)
	public void openTournamentUnderGUI()
	{
		OpenTournament(1);
	}

	private void OpenTournament(int tournamentIndex)
	{
		GameManager gm = Singleton<GameManager>.Instance;
		gm.TournamentIndex = tournamentIndex;
		gm.GameStatus = GameManager.GameStatusNum.Tournament;
		mDay = Singleton<NCMBEventManager>.Instance.EventCourseDay + tournamentIndex;
		// Example: with EventCourseDay 10, index 1 and a TournamentNum of 7, mDay is 11, the
		// tournament number is 11 % 7 = 4 and the lap is 11 / 7 = 1.
		mTournamentNum = mDay % Bass3Define.TournamentNum;
		gm.GetTournamentNum = mTournamentNum;
		gm.GetStartTournamentDayNum = mDay;
		// 大会の規則(表の大会番号の行)と、時間帯
		gm.SetTournamentData(tournamentIndex, mTournamentNum);
		// SetTournamentInformation later reads the rules and times that these two calls set, so
		// the calls come before the window is shown.
		gm.SetTournamentInfo(tournamentIndex, Singleton<NCMBEventManager>.Instance.EventCourseDay);

		mMainMenuGUI.SetActive(false);
		// The window stays hidden while loading; Update shows it again when the requests finish.
		mParent.SetActive(false);
		gameObject.SetActive(true);
		mLoading = true;
		Singleton<NCMBEventManager>.Instance.GetTournamentRankingData(mDay);
		Singleton<NCMBEventManager>.Instance.GetTournamentOwnRank(mDay);
	}

	private void SetTournamentInformation()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		bool isJapanese = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese;
		TournamentDataTbl.TournamentData data = gm.GetTournamentData;

		// Example: tournament 4 in Japanese gives the sprite tournaments_main_img04_jp.
		m_TournamentIcon.SetSprite("tournaments_main_img" + mTournamentNum.ToString("D2") + (isJapanese ? "_jp" : "_en"));
		m_TournamentName.text = isJapanese ? Bass3Define.TournamentNameJp[mTournamentNum] : Bass3Define.TournamentNameEn[mTournamentNum];
		m_ConditionText.text = isJapanese ? ConditionJp[(int)data.condition] : ConditionEn[(int)data.condition];
		// Only the first target is shown; a missing list, or Any as the first entry, means all
		// fish.
		if (data.target == null || data.target.Length == 0 || data.target[0] == FishManager.FishType.Any)
		{
			m_TargetFishName.DirectSetText(isJapanese ? "すべての魚" : "All fish");
		}
		else
		{
			// Fish type 3 loads the name text common/fish_name_03.
			m_TargetFishName.setTextFileName("common/fish_name_" + ((int)data.target[0]).ToString("D2"));
		}
		m_KeeperSizeText.text = LanguageManager.Instance.CheckUSAEnglish()
			? data.KeeperSize_in.ToString("f1") + Bass3Define.LengthUnit_en
			: data.KeeperSize_cm.ToString("f1") + Bass3Define.LengthUnit_jp;
		TournamentConditionInfoTbl.TournamentConditionInfo time = gm.GetTournamentConditionInformation;
		m_TimeText.text = time.startTimeHour.ToString() + ":" + time.startTimeMinute.ToString("D2") + " - " + time.endTimeHour.ToString() + ":" + time.endTimeMinute.ToString("D2");

		m_GoldNum.text = Mathf.Max(0, gm.getGoldTrophyNum(mTournamentNum)).ToString();
		m_SilverNum.text = Mathf.Max(0, gm.getSilverTrophyNum(mTournamentNum)).ToString();
		m_BronzeNum.text = Mathf.Max(0, gm.getBronzeTrophyNum(mTournamentNum)).ToString();

		// 上位の人(成績の無い行は出さない)
		int shown = 0;
		// The loop is bounded by both the reported rank count and the array length, so a count
		// larger than the array cannot overrun it.
		for (int i = 0; i < gm.TournamentRank && i < gm.TournamentRanking.Length; i++)
		{
			TournamentRankingData ranker = gm.TournamentRanking[i];
			// The remainder after FishNumIndexSort is the result. Rows without one are skipped and
			// later rows move up, so shown counts only the rows actually displayed.
			if (ranker == null || ranker.RankingData % Bass3Define.FishNumIndexSort <= 0)
			{
				continue;
			}
			if (shown < m_TopRankerName.Length)
			{
				m_TopRankerName[shown].text = ranker.PlayerName;
			}
			if (shown < m_TopRankerFace.Length)
			{
				m_TopRankerFace[shown].SetSprite("icon_character" + ranker.AvatarFace.ToString("D3"));
			}
			shown++;
		}
		for (int i = shown; i < m_TopRankerName.Length; i++)
		{
			m_TopRankerName[i].text = "  -  ";
		}

		long score = OwnScore(mDay);
		// Without a valid own score for this lap, the rank is forced to -1 and both fields show a
		// dash.
		int rank = (score > 0) ? gm.TournamentPlayerRank : -1;
		m_PlayerRank.text = (rank <= 0 || rank > RankMax) ? "-" : rank.ToString();
		m_PlayerScore.text = (score > 0) ? ScoreText(data.condition, score) : "  -  ";
	}

	/// <summary>
	/// その日(EventCourseDay + TournamentIndex)の大会の自分の成績(周回 × FishNumIndexSort + 成績)。
	/// 保存してある成績が同じ周回のもので、釣果がある時だけ。無ければ -1。
	/// </summary>
	public static long OwnScore(int day)
	{
		long score = Singleton<GameManager>.Instance.getTournamentRankingScoreIndex(day % Bass3Define.TournamentNum);
		// Example: with a FishNumIndexSort of 1000 and a TournamentNum of 7, day 11 is lap 1. A
		// stored 1025 (lap 1, result 25) is returned, while 25 (lap 0) or 1000 (lap 1, no result)
		// gives -1.
		if (score / Bass3Define.FishNumIndexSort != day / Bass3Define.TournamentNum || score % Bass3Define.FishNumIndexSort <= 0)
		{
			return -1;
		}
		return score;
	}

	/// <summary>
	/// 成績の値を条件ごとの表示にする(数: 匹数、合計重量: 重さ、最大の長さ: 長さ)。
	/// </summary>
	public static string ScoreText(GameManager.TournamentConditionType condition, long sort)
	{
		long score = sort % Bass3Define.FishNumIndexSort;
		bool isUSA = LanguageManager.Instance.CheckUSAEnglish();
		switch (condition)
		{
			case GameManager.TournamentConditionType.FishNum:
				return (score / Bass3Define.FishNum).ToString();
			case GameManager.TournamentConditionType.TotalWeight:
				// The result is a weight in hundredths, so 1234 shows as 12.34; for US English it
				// is multiplied by OneLbs.
				return isUSA ? (score * 0.01f * Bass3Define.OneLbs).ToString("f2") + Bass3Define.WeightUnit_en : (score * 0.01f).ToString("f2") + Bass3Define.WeightUnit_jp;
			default:
				// For length, the result is divided by FishNum and scaled by 0.01; US English then
				// divides by OneInch.
				float length = score / Bass3Define.FishNum * 0.01f;
				return isUSA ? (length / Bass3Define.OneInch).ToString("f2") + Bass3Define.LengthUnit_en : length.ToString("f2") + Bass3Define.LengthUnit_jp;
		}
	}

	/// <summary>
	/// 釣りに出る。参加を記録し(翌日以降の報酬の元)、ランキングの上位から対戦相手を二人選んで釣果ログを写し、
	/// 上位3人を控えてからトーナメントのシーンへ。
	/// </summary>
	public void GoFishingPress()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		// Participation is stored per tournament number, together with its lap, mDay /
		// TournamentNum.
		gm.PlayerData.setTournamentParticipationIndex(mTournamentNum, mDay / Bass3Define.TournamentNum);

		// 対戦相手の候補: 名前のある、自分以外の行
		int[] candidate = new int[gm.TournamentRanking.Length];
		int candidateNum = 0;
		int topNum = 0;
		for (int i = 0; i < gm.TournamentRank && i < gm.TournamentRanking.Length; i++)
		{
			TournamentRankingData ranker = gm.TournamentRanking[i];
			if (ranker == null || string.IsNullOrEmpty(ranker.PlayerName))
			{
				continue;
			}
			// The first TopRankerDataNum named rows, the player's own row included, are copied as
			// the top rankers.
			if (topNum < Bass3Define.TopRankerDataNum)
			{
				TournamentTopRankerData top = gm.setTournamentTopRankerData[topNum];
				top.PlayerName = ranker.PlayerName;
				top.AvatarFace = ranker.AvatarFace;
				top.AvatarClothes = ranker.AvatarClothes;
				top.RankingData = ranker.RankingData;
				topNum++;
			}
			// Rows with no ProfileId, or with a different one, become candidates; only a row
			// matching the player's ProfileId is left out.
			if (string.IsNullOrEmpty(ranker.ProfileId) || ranker.ProfileId != gm.NiftyCloudData.ProfileId)
			{
				candidate[candidateNum] = i;
				candidateNum++;
			}
		}
		gm.TournamentTopRankerDataNum = topNum;

		// 候補から重ならないように選ぶ(足りない枠は空のまま)
		int rivalNum = 0;
		for (int n = 0; n < Bass3Define.SelectReplayData; n++)
		{
			TournamentReplayData replay = gm.TournamentReplayDataNpc[n];
			// Every slot is reset, so a slot with no rival left stays in its initialized state.
			replay.Initialize();
			if (candidateNum - n <= 0)
			{
				continue;
			}
			// This is a partial shuffle. Random.Range with ints excludes the upper bound, and the
			// pick is swapped into position n so later rounds cannot take it again. With 5
			// candidates, round 0 picks from indexes 0 to 4 and round 1 from 1 to 4.
			int pick = Random.Range(n, candidateNum);
			int temp = candidate[n];
			candidate[n] = candidate[pick];
			candidate[pick] = temp;
			TournamentRankingData rival = gm.TournamentRanking[candidate[n]];
			replay.PlayerName = rival.PlayerName;
			replay.AvatarFace = rival.AvatarFace;
			replay.AvatarBody = rival.AvatarClothes;
			replay.AvatarBoat = rival.AvatarBoat;
			replay.ProfileId = rival.ProfileId;
			replay.RankingData = rival.RankingData;
			// 相手の釣果ログ(ランキングの記録から)。足りない枠は -1 のまま
			CopyLog(rival.PlayDataTime, replay.PlayDataTime);
			CopyLog(rival.PlayDataFishKind, replay.PlayDataFishKind);
			CopyLog(rival.PlayDataWeight, replay.PlayDataWeight);
			CopyLog(rival.PlayDataLength, replay.PlayDataLength);
			rivalNum++;
		}
		// Only the first rivalNum slots hold rivals; NpcAId and NpcBId point at slots 0 and 1.
		gm.TournamentReplayDataNumNpc = rivalNum;
		gm.NpcAId = 0;
		gm.NpcBId = 1;

		gm.Save();
		gm.LoadGameTournamentScene();
	}

	// 記録の釣果ログをリプレイの枠(ReplayDataNum)に写す
	private static void CopyLog(int[] from, int[] to)
	{
		// Copies up to the shorter of the two lengths; a null source copies nothing and leaves the
		// values Initialize set.
		for (int i = 0; from != null && i < from.Length && i < to.Length; i++)
		{
			to[i] = from[i];
		}
	}

	// ランキング(ボタン): この大会の条件のランキングを開く
	private void OpenTournamentRanking()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		mParent.SetActive(false);
		// The stored condition for this tournament number picks which ranking window opens; any
		// condition other than count and total weight opens the max-length window.
		switch (Singleton<GameManager>.Instance.GetTournamentCondition(mTournamentNum))
		{
			case GameManager.TournamentConditionType.FishNum:
				m_TournamentRankingFishNumGUI.OpenTournamentRanking(mDay, mParent);
				break;
			case GameManager.TournamentConditionType.TotalWeight:
				m_TournamentRankingTotalWeightGUI.OpenTournamentRanking(mDay, mParent);
				break;
			default:
				m_TournamentRankingMaxLengthGUI.OpenTournamentRanking(mDay, mParent);
				break;
		}
	}

	// 戻る(ボタン)
	private void closeTournamentGUI()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		gameObject.SetActive(false);
		// OpenTournament set the status to Tournament, so closing returns it to MainMenu.
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
		mMainMenuGUI.SetActive(true);
	}
}
