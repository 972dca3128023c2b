/*
 * Drives whole online flows through the host's command interpreter. Each test starts from Title,
 * sends messages or taps to named objects, waits, and reads fields back as strings with Get. Other
 * players' rows go straight into the local backend store through Send or Rivals. Days pass by
 * rewriting the time manager row's startDate in the store JSON and starting again from Title, so
 * the game's own EventCourseDay follows. The constructor and Dispose reset the engine loop and
 * empty the persistent data folder, so each test starts as a new player. MoveDays reads the store
 * file, so it is called only after a first start through Title.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using NCMB;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The online jobs, each from the start through the host's scene list and commands. The backend's
// store starts with what the server ships (the time manager's dates); other players' records are
// sent as their games send them, and time passes by moving the server's calendar by whole days.
public class OnlineJobTests : IDisposable
{
	/// <summary>
	/// One interpreter per test instance. Its output goes to TextWriter.Null, so only the
	/// assertions report anything. Execute takes text commands such as send, tap, click and wait.
	/// </summary>
	readonly Commands host = new Commands(TextWriter.Null);

	/// A new player on a fresh store.
	public OnlineJobTests()
	{
		// Clears engine state from the previous test before anything loads.
		EngineLoop.Reset();
		// Registers the scenes, so names such as Title, MainMenu, Game and Demo can be loaded by
		// name below.
		SceneList.Register();
		// CreateDirectory does nothing if the folder exists. On a first run it makes sure GetFiles
		// below has a folder to list.
		Directory.CreateDirectory(Application.persistentDataPath);
		// Deleting every file removes both the save and the local store, so the game starts with
		// no player data.
		foreach (string f in Directory.GetFiles(Application.persistentDataPath)) File.Delete(f);
	}

	/// The save and the store this test made go with it.
	public void Dispose()
	{
		// The engine state goes first, then the files. The next test gets the same empty folder
		// the constructor makes.
		EngineLoop.Reset();
		foreach (string f in Directory.GetFiles(Application.persistentDataPath)) File.Delete(f);
	}

	/// <summary>
	/// The one JSON file the local backend keeps. Its top-level keys are class names, each holding
	/// an array of row objects, as StoreFile and MoveDays index it.
	/// </summary>
	static string StorePath
	{
		get { return Path.Combine(Application.persistentDataPath, "ncmb_local_store.json"); }
	}

	/// Days pass (back when negative): the server's calendar, the time manager's start date, moves by whole days.
	static void MoveDays(int days)
	{
		// DateParseHandling.None keeps startDate a plain string, so it can be parsed with the
		// exact format below and written back in the same form. Otherwise the JSON reader would
		// turn it into a date token.
		JObject store = JsonConvert.DeserializeObject<JObject>(File.ReadAllText(StorePath), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
		// Only the first row of TimeManager_Google is changed.
		JToken row = store["TimeManager_Google"][0];
		DateTime start = DateTime.ParseExact((string)row["startDate"], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		// Subtracting moves the start earlier, so the time elapsed since it, and with it the
		// schedule day, grows by the given number of days. A negative value moves the start later
		// and the day goes back.
		row["startDate"] = start.AddDays(-days).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		// The game sees the new date only when it next fetches the server time. Here that is after
		// a Title restart, or on the menu's next server call in the event test.
		File.WriteAllText(StorePath, store.ToString());
	}

	/// From the start (the game fetches the server time) to the main menu. With a day, the server's calendar
	/// moves to that day of the schedule and the game starts again.
	void ToMainMenu(int day = -1)
	{
		// The first start fetches the server time and sets EventCourseDay from the calendar as
		// shipped.
		SceneManager.Load("Title");
		host.Execute("wait 1");
		if (day >= 0)
		{
			// Read before Reset. After a Reset the tests fetch their singletons again.
			int today = Singleton<NCMBEventManager>.Instance.EventCourseDay;
			EngineLoop.Reset();
			// The difference is how far to move. Asking for day 4 when today is 10 gives
			// MoveDays(-6), which moves the start six days later.
			MoveDays(day - today);
			// A second start from Title reads the moved calendar. The assertion checks it landed
			// on the requested day before going on.
			SceneManager.Load("Title");
			host.Execute("wait 1");
			Assert.Equal(day, Singleton<NCMBEventManager>.Instance.EventCourseDay);
		}
		// The same message the game uses to leave Title. The wait gives the menu time to load and
		// make its first server calls.
		host.Execute("send GameManager LoadNextScene MainMenu");
		host.Execute("wait 5");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	/// Another player's record, sent as their game sends it (the store answers on the next frame).
	static void Send(string className, params object[] fields)
	{
		// Fields come in name and value pairs, read two at a time.
		NCMBObject obj = new NCMBObject(className);
		for (int i = 0; i < fields.Length; i += 2) obj[(string)fields[i]] = fields[i + 1];
		obj.SaveAsync();
		// One Step is enough, so the row is in the store file when Send returns and StoreFile can
		// read it.
		EngineLoop.Step();
	}

	/// Rivals 0.. with these values of key.
	static void Rivals(string className, string key, params long[] values)
	{
		// Rivals are named Rival0, Rival1 and so on in the order given, with avatar numbers equal
		// to their index. The first value is Rival0's.
		for (int i = 0; i < values.Length; i++) Send(className, "PlayerName", "Rival" + i, "avatarFace", i, "avatarBody", i, key, values[i]);
	}

	static string Get(string type, string path)
	{
		// Reads a field or property by dotted path on the object with that name. The result is a
		// string, so assertions compare against text such as "True" or "3".
		return Commands.Get(type, path);
	}

	/// The tournament button: the server time, the NPCs' update, then the day's tournament.
	void OpenTournament()
	{
		host.Execute("send MainMenuGUI openTournamentGUI");
		host.Execute("wait 5");
		// The tournament screen must be active once the server time and NPC update are done.
		Assert.Equal("True", Get("TournamentGUI", "gameObject.activeInHierarchy"));
	}

	/// The next day the game is started again: the title's once-a-day check (TitleGameGUI), then the main menu.
	void NextDayToMainMenu()
	{
		// Unlike ToMainMenu(day), this moves exactly one day from wherever the calendar is and
		// does not check the day. The longer wait on Title leaves room for the once-a-day check.
		EngineLoop.Reset();
		MoveDays(1);
		SceneManager.Load("Title");
		host.Execute("wait 2");
		host.Execute("send GameManager LoadNextScene MainMenu");
		host.Execute("wait 5");
	}

	[Fact]
	public void EventOpensWithItsRankingAndTheOldEventPaysByTheRankThatCameBack()
	{
		// 4 日目のイベント (MissionClearChallenge) に 3 人の成績 (下 12 桁の百万の位から上が数)
		ToMainMenu(4);
		// 9000000 has 9 in the millions place, so Rival0's row shows 9.
		Rivals("EventRanking_MissionClearChallenge", "RankingData", 9000000, 7000000, 5000000);
		host.Execute("send MainMenuGUI openEventGUI");
		host.Execute("wait 2");
		Assert.Equal("True", Get("EventGUI", "gameObject.activeInHierarchy"));
		// A fresh save starts with an event score of 0.
		Assert.Equal("0", Get("EventGUI", "mScoreText.text"));
		host.Execute("send EventGUI OpenEventRanking");
		host.Execute("wait 2");
		// One row per stored record. The player has sent nothing yet, so only the three rivals
		// appear.
		Assert.Equal("3", Get("EventRankingGUI", "m_ScrollViewContent.transform.childCount"));
		Assert.Equal("Rival0", GameObject.Find("EventRankingLog0").transform.Find("Name").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("9", GameObject.Find("EventRankingLog0").transform.Find("Value0").GetComponent<tk2dTextMesh>().text);
		host.Execute("send EventRankingGUI CloseEventRanking");
		// Closing the ranking brings back the event screen's parent.
		Assert.Equal("True", Get("EventGUI", "mParent.activeSelf"));
		host.Execute("send EventGUI OpenEventRewardConfirmation");
		Assert.Contains("1位 ×3000", Get("EventRewardConfirmation", "mRankRewardText.text"));
		host.Execute("send EventGUI OpenBingoGUI");
		Assert.Equal("0", Get("EventBingoCardGUI", "m_BingoNumText.text"));

		// ミッションを十クリアしてメニューに戻った時と同じ (成績・更新の印・ミッションの状態): 成績を送る
		GameManager gm = Singleton<GameManager>.Instance;
		gm.setEventData00(10);
		gm.IsEventDataUpdate = true;
		gm.GameStatus = GameManager.GameStatusNum.Mission;
		// GameGUIManager reads the status, the flag and the score set above and sends the score.
		host.Execute("send GameGUIManager ReturnMainMenuSendEventData");
		host.Execute("wait 1");
		JArray rows = (JArray)StoreFile()["EventRanking_MissionClearChallenge"];
		// Appended after the three rivals, so the player's row is index 3.
		Assert.Equal(4, rows.Count);
		// 10 × 1000000 with no cycle part on day 4.
		Assert.Equal(10000000L, (long)rows[3]["RankingData"]);
		// 3 日が過ぎてサーバーの暦が次の期間 (7 日目) に進む: 日が変わった最初のタップは知らせだけ
		MoveDays(3);
		// The event screen is closed first, so the next openEventGUI goes through the menu's
		// server check, which notices the changed day.
		host.Execute("send EventGUI closeEventGUI");
		OpenEventAfterTheDayChanged();
		// Money is taken after the notice and before the old event opens, so the difference is
		// only that event's reward.
		int money = gm.PlayerMoney;
		// 一つ前のイベント: 問い合わせた順位 (1 位) が返ってから報酬 (1 位 3000 と目標 10 の 500)
		host.Execute("send EventGUI OpenOldEvent");
		host.Execute("wait 1");
		Assert.Equal("True", Get("OldEventGUI", "m_OldGUI.activeSelf"));
		// Rank 1 comes back from the store because the player's 10000000 is above the rivals'
		// 9000000, 7000000 and 5000000.
		Assert.Equal(1, gm.EventMyOldRank);
		Assert.Equal(money + 3000 + 500, gm.PlayerMoney);
		// 一度きり: 戻ってもう一度開いても渡らない
		host.Execute("send OldEventGUI closeOldEventGUI");
		host.Execute("send EventGUI OpenOldEvent");
		host.Execute("wait 1");
		// The screen still opens on the second try. Only the reward is held back, so money stays
		// at money + 3500.
		Assert.Equal("True", Get("OldEventGUI", "m_OldGUI.activeSelf"));
		Assert.Equal(money + 3500, gm.PlayerMoney);

		// 7 日目からの期間 (MonsterFishParty) に大物を 300 匹: 送る成績 (× 10^7) は int を超えるが、次の期間の報酬の窓は 300 と読む
		host.Execute("send OldEventGUI closeOldEventGUI");
		host.Execute("send EventGUI closeEventGUI");
		// After closing, the current event is the one running from day 7.
		Assert.Equal(GameManager.EventType.MonsterFishParty, gm.CurrentEvent);
		gm.setEventData00(300);
		gm.IsEventDataUpdate = true;
		host.Execute("send GameGUIManager ReturnMainMenuSendEventData");
		host.Execute("wait 1");
		// Seven more days move past the MonsterFishParty period, so it becomes the old event.
		MoveDays(7);
		OpenEventAfterTheDayChanged();
		money = gm.PlayerMoney;
		host.Execute("send EventGUI OpenOldEvent");
		host.Execute("wait 1");
		Assert.Equal(GameManager.EventType.MonsterFishParty, gm.CurrentEventOld);
		// The reward window shows the score as 300, not the larger sent value.
		Assert.Equal("300", Get("OldEventGUI", "mEventRewardWindowGUI.mScore.text"));
		// The player's row is the only one in this event's class, so the rank is 1. A score of 300
		// reaches the highest goal, so the reward again totals 3500.
		Assert.Equal(money + 3000 + 500, gm.PlayerMoney);
		Assert.Empty(EngineLoop.Exceptions);
	}

	/// The event button once the server's day has changed: the first tap only tells of it, the next opens the screen.
	void OpenEventAfterTheDayChanged()
	{
		host.Execute("send MainMenuGUI openEventGUI");
		host.Execute("wait 2");
		// The first tap only shows the dialog with ErrorType 1. OK must be touched before the
		// second tap opens the screen.
		Assert.Equal("1", Get("NetworkErrorDialog", "ErrorType"));
		host.Execute("send NetworkErrorDialog TouchOkButton");
		host.Execute("send MainMenuGUI openEventGUI");
		host.Execute("wait 2");
	}

	static JObject StoreFile()
	{
		// Reads the whole file on each call, so it sees rows saved since the last read.
		return JObject.Parse(File.ReadAllText(StorePath));
	}

	/// <summary>
	/// Each case gives a day that holds the event, and a random seed. The seed fixes the catch, so
	/// the contest's weight and goal reward are the same on each run.
	/// </summary>
	[Theory]
	[InlineData(364, GameManager.EventType.CumulativeNumAnimals, 1)]
	[InlineData(347, GameManager.EventType.HeavyFishContest, 27)]
	public void CatchRaisesTheEventScoreSentOnTheReturnAndReadBackWholeByTheOldEventsReward(int day, GameManager.EventType ev, int seed)
	{
		// その日のイベント中の自由釣りで一匹: 匹数を数えるイベントは 1、重量のコンテストはその重さ (kg の整数部、
		// この種では 21.7kg の魚: 100 倍なら int で読めない)
		ToMainMenu(day);
		GameManager gm = Singleton<GameManager>.Instance;
		Assert.Equal(ev, gm.CurrentEvent);
		// Seeding before fishing makes the bite and the fish repeatable.
		UnityEngine.Random.InitState(seed);
		host.Execute("send GameGUIManager TouchFreeFishing");
		host.Execute("wait 0.5");
		host.Execute("send GameGUIManager PressFishingGo");
		host.Execute("wait 4");
		FishingJobTests.CastUntilBite(host);
		FishingJobTests.FightToLanding(host);
		float weight = Singleton<PlayerManager>.Instance.getFishList()[0].weight;
		// The cast to int drops the fraction of the weight in kilograms. A count event scores 1
		// per fish.
		int score = ev == GameManager.EventType.HeavyFishContest ? (int)weight : 1;
		Assert.Equal(score, gm.getEventData00());

		// 釣り上げの「次へ」、リザルトの終わりでメニューに戻ると送る (周回 × 10^12 + 成績 × 10^6)
		host.Execute("tap LandingNextButton");
		host.Execute("wait 1");
		host.Execute("tap ResultEndButton");
		host.Execute("wait 6");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		JArray rows = (JArray)StoreFile()["EventRanking_" + ev];
		Assert.Single(rows);
		// Integer division counts whole cycles of EventsMaxNumDays. The sent value is then cycle ×
		// 10^12 + score × 10^6, which for a count event with one fish is cycle + 1000000.
		long cycle = day / Bass3Define.EventsMaxNumDays * 1000000000000L;
		Assert.Equal(cycle + score * 1000000L, (long)rows[0]["RankingData"]);
		// The update flag clears once the score is sent.
		Assert.False(gm.IsEventDataUpdate);

		// 期間が終わってから始め、一つ前のイベントを開く: 一つ上の人がいて 2 位、報酬の窓は成績をそのまま読み、
		// 2 位の 2000 と届いた個人目標 (1・5・10 匹 / kg) の報酬を渡す
		Rivals("EventRanking_" + ev, "RankingData", cycle + (score + 1) * 1000000L);
		EngineLoop.Reset();
		// Moves to the start of the next holding period. With a period of P on day 347, it moves P
		// − 347 % P days, so the new day is a multiple of P.
		MoveDays(Bass3Define.EventHoldingPeriod - day % Bass3Define.EventHoldingPeriod);
		SceneManager.Load("Title");
		host.Execute("wait 1");
		host.Execute("send GameManager LoadNextScene MainMenu");
		host.Execute("wait 5");
		// GameManager is fetched again after the Reset.
		gm = Singleton<GameManager>.Instance;
		Assert.Equal(ev, gm.CurrentEventOld);
		int money = gm.PlayerMoney;
		host.Execute("send MainMenuGUI openEventGUI");
		host.Execute("wait 2");
		host.Execute("send EventGUI OpenOldEvent");
		host.Execute("wait 1");
		Assert.Equal(2, gm.EventMyOldRank);
		Assert.Equal(score.ToString(), Get("OldEventGUI", "mEventRewardWindowGUI.mScore.text"));
		// The goal reward follows the score: 10 or more gives 500, 5 to 9 gives 300, below 5 gives
		// 100. One animal gives 2000 + 100.
		Assert.Equal(money + 2000 + (score >= 10 ? 500 : score >= 5 ? 300 : 100), gm.PlayerMoney);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void TournamentOpensWithTheStoreRankingAndPicksRivalsToReplay()
	{
		// 4 日目の大会 (TournamentData4、周回 0): 登録済みの NPC の枠 (NPCNum) の 3 人の記録、
		// 釣果ログ (UpdateNPCEventData が書いた形) は 30 分に魚種 2、0.64kg・40.00cm の一匹
		ToMainMenu(4);
		// Three stored records in descending sort order. Each is tied to an NPC slot by NPCNum 1
		// to 3 and has one logged catch followed by an empty -1 slot.
		long[] sort = { 5000000200L, 4000000100L, 3000000050L };
		for (int i = 0; i < sort.Length; i++)
		{
			Send("TournamentData4", "PlayerName", "Rival" + i, "avatarFace", i, "avatarBody", i, "sort", sort[i], "NPCNum", i + 1,
				"playDataTime", new[] { 30, -1 }, "playDataFishKind", new[] { 2, -1 }, "playDataWeight", new[] { 64, -1 }, "playDataLength", new[] { 4000, -1 });
		}
		// Two profiles with OnlineAchievement. These are the rows the trophy ranking shows later.
		Rivals("ProfileData", "OnlineAchievement", 3000100, 1000000);
		// Rival0's store id lets yesterday's tournament row point to that profile.
		string rival0 = (string)StoreFile()["ProfileData"].First(r => (string)r["PlayerName"] == "Rival0")["objectId"];
		// Yesterday's table holds Rival0 alone.
		Send("TournamentData3", "PlayerName", "Rival0", "sort", 2000000100L, "ProfileId", rival0);
		OpenTournament();
		Assert.Equal("3", Get("GameManager", "TournamentRank"));
		Assert.Equal("Rival0", GameObject.Find("TopRankerName0").GetComponent<tk2dTextMesh>().text);
		// 起動時にリプレイの数をホール (0～17) ごとに数え終えている
		Assert.Equal("18", Get("NCMBReplayDataManager", "holeReplayReadCount"));
		// 過去の大会: 昨日までの 4 日分、昨日 (TournamentData3) の行をたどるとそのランキング
		host.Execute("send TournamentGUI closeTournamentGUI");
		host.Execute("send GameGUIManager TouchPastTournament");
		host.Execute("wait 1");
		// One row per past day.
		Assert.Equal("4", Get("TournamentPastIndexGUI", "m_ScrollViewContent.transform.childCount"));
		host.Execute("tap TournamentPastLog0/Frame");
		host.Execute("wait 2");
		// Following the row loads TournamentData3, so its only record, Rival0, is at the top.
		Assert.Equal("Rival0", Singleton<GameManager>.Instance.TournamentRanking[0].PlayerName);
		Assert.Equal("1", Get("GameManager", "TournamentRank"));
		// 行の人のプロフィールを閉じると、そのランキングに戻る
		string ranking = "TournamentRanking" + Singleton<GameManager>.Instance.GetTournamentCondition(3);
		host.Execute("tap " + ranking + "Log0/Frame");
		host.Execute("wait 1");
		Assert.Equal("Rival0", Get("ProfileGUI", "m_RankingName"));
		host.Execute("send ProfileGUI closeProfileGUI");
		Assert.Equal("True", Get(ranking + "GUI", "mParent.activeSelf"));
		host.Execute("send " + ranking + "GUI CloseTournamentRanking");
		host.Execute("send GameGUIManager TouchPastTournamentReturn");
		// トロフィーのランキング: トロフィーのある人の行
		host.Execute("send GameGUIManager OpenTrophyRanking");
		host.Execute("wait 2");
		// Two rows, one for each profile sent with OnlineAchievement.
		Assert.Equal("2", Get("TrophyRankingGUI", "m_ScrollViewContent.transform.childCount"));
		Assert.Empty(EngineLoop.Exceptions);
		// 今日の大会へ戻って釣りに出る: 参加を記録し、ランキングから二人を相手に選ぶ
		GameManager gm = Singleton<GameManager>.Instance;
		host.Execute("send MainMenuGUI openTournamentGUI");
		host.Execute("wait 3");
		host.Execute("send TournamentGUI GoFishingPress");
		// Going fishing records the entry for table 4. The value 0 is this round.
		Assert.Equal(0, gm.PlayerData.getTournamentParticipationIndex(4));
		Assert.Equal(2, gm.TournamentReplayDataNumNpc);
		Assert.StartsWith("Rival", gm.TournamentReplayDataNpc[0].PlayerName);
		// 選んだ相手 (NpcAId) の釣果ログは記録のもの、残りの枠は空き (-1)
		TournamentReplayData rivalA = gm.TournamentReplayDataNpc[gm.NpcAId];
		// The picked rival's first log slot matches the stored values 30, 2, 64 and 4000. Its
		// second slot is the empty -1.
		Assert.Equal(new[] { 30, 2, 64, 4000, -1 }, new[] { rivalA.PlayDataTime[0], rivalA.PlayDataFishKind[0], rivalA.PlayDataWeight[0], rivalA.PlayDataLength[0], rivalA.PlayDataTime[1] });
		// All three stored records are kept as top rankers.
		Assert.Equal(3, gm.TournamentTopRankerDataNum);
		// デモからゲームへ: ゲーム内の 30 分を過ぎると、相手はログどおり一匹 (0.64kg) を釣っている
		host.Execute("wait 60");
		// NPC 0 holds one fish whose total weight is the stored 64 divided by 100, 0.64.
		Assert.Equal(new[] { 1f, 0.64f }, new[] { Singleton<NPCManager>.Instance.getFishNum(0), Singleton<NPCManager>.Instance.getTotalWeight(0) });
		// 同じ日に記録が 10 件を超えると上のボタンは NPC を更新せずに開く: それでもメニューのボタンの覆いは外れる
		host.Execute("send GameManager LoadNextScene MainMenu");
		host.Execute("wait 5");
		host.Execute("send TournamentGUI closeTournamentGUI");
		MainMenuGUI menu = UnityEngine.Object.FindObjectOfType<MainMenuGUI>();
		// Seven more rows join the three rivals, so the day's table holds ten records.
		Rivals("TournamentData4", "sort", 2000000600L, 2000000500L, 2000000400L, 2000000300L, 2000000200L, 2000000100L, 2000000000L);
		host.Execute("send MainMenuGUI openTournamentGUI");
		host.Execute("wait 3");
		Assert.Equal("10", Get("GameManager", "TournamentRank"));
		Assert.Equal("True", Get("TournamentGUI", "gameObject.activeInHierarchy"));
		// The menu's button filter must be off even though the NPC update was skipped.
		Assert.False(menu.transform.Find("m_ButtonFilter").gameObject.activeSelf);
	}

	[Fact]
	public void RankingsShowTheStoreRows()
	{
		ToMainMenu();
		// Rival0's value, 50 × 100000000 + 3000, is larger than Rival1's 40 × 100000000 + 2000, so
		// Rival0 comes first.
		Rivals("ProfileData", "FishDataLMB", 50L * 100000000L + 3000, 40L * 100000000L + 2000);
		host.Execute("send GameGUIManager OpenLMBMonsterRanking");
		host.Execute("wait 2");
		Assert.Equal("True", Get("LMBMonsterRankingGUI", "gameObject.activeInHierarchy"));
		// 自分のプロフィールも一行 (値の大きい順)
		Assert.Equal("3", Get("GameManager", "RankingCount"));
		Assert.Equal("Rival0", Singleton<GameManager>.Instance.SelectProfile[0].mName);
		// 記録のある二人の行
		Assert.Equal("2", Get("LMBMonsterRankingGUI", "m_ScrollViewContent.transform.childCount"));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void ExpRankingsOnAWeekPastTwentyOneShowTheWeeksExperienceAndTheBigFishRankingOpensAfter()
	{
		// 30 週目の 2 日目: 週間の値は 週番号 × offsetWeeklyExp + 今週の経験値
		ToMainMenu(30 * Bass3Define.Weekly + 2);
		// Weekly values carry the week number times offsetWeeklyExp, so rows of the same week
		// compare by their low part.
		long week = 30 * Bass3Define.offsetWeeklyExp;
		Send("ProfileData", "PlayerName", "Rival0", "Exp", 900, "WeeklySort02", week + 900);
		Send("ProfileData", "PlayerName", "Rival1", "Exp", 300, "WeeklySort02", week + 300);
		// 自分は釣れた時の経験値 (今週の分にも入る) を、釣りから戻った時と同じくプロフィールで送る
		GameManager gm = Singleton<GameManager>.Instance;
		bool tackle, stage;
		// The out values say whether a tackle or stage opened. They are not checked here.
		gm.AddPlayerExp(500, out tackle, out stage);
		// SetProfileData(false) sends the profile the way a return from fishing does. The wait
		// lets it reach the store.
		Singleton<NCMBEventManager>.Instance.SetProfileData(false);
		host.Execute("wait 1");
		host.Execute("send GameGUIManager OpenExpRanking");
		host.Execute("wait 2");
		Assert.Equal("True", Get("ExpRankingGUI", "mParent.activeSelf"));
		// The three weekly rows are 900, 500 for the player and 300, so the player is second and
		// SelectProfileWeekly[1] holds week + 500.
		Assert.Equal(3, gm.WeeklyRankingCount);
		Assert.Equal(week + 500, gm.SelectProfileWeekly[1].mWeeklyExp);
		Assert.Equal(2, gm.WeeklyPlayerRank);
		Assert.Equal("3", Get("WeeklyExpRankingGUI", "m_ScrollViewContent.transform.childCount"));
		// The player's weekly text shows only this week's 500, without the week part.
		Assert.Equal("500", Get("WeeklyExpRankingGUI", "m_PlayerExp.text"));
		Assert.Equal(3, gm.RankingCount);
		host.Execute("send ExpRankingGUI CloseExpRanking");
		host.Execute("wait 1");
		host.Execute("send GameGUIManager OpenSelectFishKindGUI");
		// The big fish ranking for kind index 0 opens from the fish kind screen after the exp
		// ranking has closed.
		host.Execute("send SelectFishKindGUI OpenBigFishRanking 0");
		host.Execute("wait 2");
		Assert.Equal("True", Get("BigFishRankingGUI", "gameObject.activeInHierarchy"));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void TournamentPlayedToTimeUpIsRankedAndRewardedTheNextDayOnceAndTheBackKeyWeighsIn()
	{
		ToMainMenu();
		GameManager gm = Singleton<GameManager>.Instance;
		// Today's schedule day chooses the tournament table and round checked below.
		int day = Singleton<NCMBEventManager>.Instance.EventCourseDay;
		// 今日の大会に出て、何も釣らずに時間切れ: 釣果の記録の OK で成績を送り、今の順位の窓の OK でメニューへ
		OpenTournament();
		host.Execute("send TournamentGUI GoFishingPress");
		host.Execute("wait 12");
		Assert.Equal("Tournament", Get("GameManager", "GameStatus"));
		// 釣り場の対象魚の重み: 大会の対象魚の枠が一番重く、どの魚の重みも消えない (対象魚のいない釣り場もそのまま)
		FishManager.FishType[] target = gm.GetTournamentData.target;
		Assert.NotEqual(FishManager.FishType.Any, target[0]);
		// On each spot every weight must be positive. A tournament target's weight must be above
		// every other entry on that spot.
		foreach (GenerationProbability gp in UnityEngine.Object.FindObjectsOfType<GenerationProbability>())
		{
			string weights = string.Join(",", gp.mSpotTargetFishKind) + " = " + string.Join(",", gp.mSpotTargetProbability);
			Assert.True(gp.mSpotTargetProbability.All(w => w > 0), weights);
			for (int k = 0; k < gp.mSpotTargetFishKind.Length; k++)
			{
				if (Array.IndexOf(target, gp.mSpotTargetFishKind[k]) >= 0) Assert.True(gp.mSpotTargetProbability.Where((w, n) => n != k).All(w => w < gp.mSpotTargetProbability[k]), weights);
			}
		}
		// Waits in steps of 10, for at most 60 steps, until time is up and the catch log is
		// showing.
		for (int s = 0; s < 600 && !(gm.IsTimeUpFlag && Get("FishLogGUI", "gameObject.activeSelf") == "True"); s += 10) host.Execute("wait 10");
		host.Execute("tap m_OkButton");
		host.Execute("wait 2");
		Assert.Equal("True", Get("TournamentEndNowRankGUI", "mParent.activeSelf"));
		Assert.Equal("1位", Get("TournamentEndNowRankGUI", "m_RankText.text"));
		// The table is picked by day % TournamentNum. With no fish, the sort value is the round
		// part alone, day / TournamentNum × FishNumIndexSort.
		JArray rows = (JArray)StoreFile()["TournamentData" + day % Bass3Define.TournamentNum];
		Assert.Equal(gm.NiftyCloudData.ProfileId, (string)rows[0]["ProfileId"]);
		Assert.Equal(day / Bass3Define.TournamentNum * Bass3Define.FishNumIndexSort, (long)rows[0]["sort"]);
		host.Execute("tap m_OKButton");
		host.Execute("wait 5");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

		// 次の日: メニューが自分で大会の報酬の知らせを開き、送った記録の順位 (1 位) で一度だけ渡す
		NextDayToMainMenu();
		gm = Singleton<GameManager>.Instance;
		Assert.Equal("True", Get("TournamentInformationWindowGUI", "mParent.activeSelf"));
		Assert.Equal("1位", Get("TournamentInformationWindowGUI", "m_RankText.text"));
		int money = gm.PlayerMoney;
		int gold = gm.getSumGoldTrophy();
		host.Execute("send mTournamentInformationWindowGUI ReceiveReward");
		// Sent twice, but money and trophies change only once.
		host.Execute("send mTournamentInformationWindowGUI ReceiveReward");
		Assert.Equal(money + Bass3Define.TournamentRewardCoin[0], gm.PlayerMoney);
		Assert.Equal(gold + 1, gm.getSumGoldTrophy());

		// その日の大会はバックキーの計量で終える: 成績を送り、今の順位の窓
		host.Execute("send RewardWindowGUI closeRewardWindow");
		OpenTournament();
		host.Execute("send TournamentGUI GoFishingPress");
		host.Execute("wait 12");
		// Quit, then Yes, ends the game with a weigh-in.
		host.Execute("send BackKeyWindowGUI touchQuitButton");
		host.Execute("send BackKeyWindowGUI touchYesButton");
		host.Execute("wait 2");
		Assert.Equal("True", Get("TournamentEndNowRankGUI", "mParent.activeSelf"));
		// The next day's table, (day + 1) % TournamentNum, holds exactly the one record sent.
		Assert.Single((JArray)StoreFile()["TournamentData" + (day + 1) % Bass3Define.TournamentNum]);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void TournamentEntryThatSentNothingGetsTheEntryRewardOnce()
	{
		// 最初の週 (周回 0) の 1 日目の大会に出て、ゲームの途中でアプリを閉じる: 成績は送られていない
		ToMainMenu(1);
		OpenTournament();
		host.Execute("send TournamentGUI GoFishingPress");
		host.Execute("wait 12");
		// Still in Game when the app closes, so no record was sent.
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		// 次の日: 報酬の知らせは開くが順位は無い (送った記録が無い)。参加賞 (銅のトロフィー) を一度だけ
		NextDayToMainMenu();
		GameManager gm = Singleton<GameManager>.Instance;
		Assert.Equal("True", Get("TournamentInformationWindowGUI", "mParent.activeSelf"));
		// With no record there is no rank, and the text shows a dash.
		Assert.Equal("  -  ", Get("TournamentInformationWindowGUI", "m_RankText.text"));
		int money = gm.PlayerMoney;
		int gold = gm.getSumGoldTrophy();
		int bronze = gm.getSumBronzeTrophy();
		host.Execute("send mTournamentInformationWindowGUI ReceiveReward");
		// The entry reward is TournamentRewardCoin[4], and the participation slot clears to -1.
		Assert.Equal(money + Bass3Define.TournamentRewardCoin[4], gm.PlayerMoney);
		Assert.Equal(new[] { gold, bronze + 1 }, new[] { gm.getSumGoldTrophy(), gm.getSumBronzeTrophy() });
		Assert.Equal(-1, gm.PlayerData.getTournamentParticipationIndex(1));
		int after = gm.PlayerMoney;
		host.Execute("send mTournamentInformationWindowGUI ReceiveReward");
		// Participation is already cleared, so the second press pays nothing.
		Assert.Equal(after, gm.PlayerMoney);
		Assert.Equal(bronze + 1, gm.getSumBronzeTrophy());
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void UpgradeAndRestoreStayUnpaidAndTheCloudCopyRestoresTheSave()
	{
		ToMainMenu();
		GameManager gm = Singleton<GameManager>.Instance;
		int money = gm.PlayerMoney;
		// アップグレード (接続の確かめはメニューが取ったサーバー時間で通る): 課金は未払いと答える (何も渡らない)
		host.Execute("send UpgradeGUI TouchUpgradeButton");
		host.Execute("send UpgradeGUI TouchYesButton");
		host.Execute("wait 1");
		Assert.False(gm.PlayerData.BuyUpgrade);
		Assert.Equal(money, gm.PlayerMoney);
		// The done window stays hidden because nothing was bought.
		Assert.Equal("False", Get("UpgradeGUI", "mDoneWindow.activeSelf"));
		// オプションの購入の復元: 終わりの表示になるが、復元するものは無い
		host.Execute("send MainMenuGUI openOptionGUI");
		host.Execute("send OptionGUI OpenRestore");
		// The restore window opens on its confirm view. The complete text shows only after OK.
		Assert.Equal("False", Get("RestorePurchasesWindow", "completeText.activeSelf"));
		host.Execute("tap RestorePurchasesOkButton");
		host.Execute("wait 1");
		Assert.Equal("True", Get("RestorePurchasesWindow", "completeText.activeSelf"));
		host.Execute("tap RestorePurchasesNextButton");
		// Next closes the restore window.
		Assert.Equal("False", Get("OptionGUI", "m_RestoreWindow.activeSelf"));
		// 開き直すと確かめる表示から
		host.Execute("send OptionGUI OpenRestore");
		host.Execute("tap RestorePurchasesCancelButton");
		Assert.False(gm.PlayerData.BuyUpgrade);
		Assert.Equal(money, gm.PlayerMoney);
		// クラウドの写し (ショップで買った後と同じ呼び出し) をストアに送る
		host.Execute("send GameManager SetCloudData_SaveConnect");
		host.Execute("wait 1");
		// The cloud copy is one row in CloudSaveData.
		Assert.Single((JArray)StoreFile()["CloudSaveData"]);
		// 手元でコインが増えた後、タイトルの復元で写しに戻る
		gm.AddPlayerMoney(500);
		// Saved locally, so only a restore from the cloud copy can undo the 500.
		gm.Save();
		host.Execute("send GameManager LoadNextScene Title");
		host.Execute("wait 2");
		// StartRestoreGUI is made active directly before its Yes button is sent.
		GameObject.Find("TitleGameGUI").transform.Find("StartRestoreGUI").gameObject.SetActive(true);
		host.Execute("send StartRestoreGUI TouchRestoreYesButton");
		host.Execute("wait 1");
		// Money is back at the value in the cloud copy, so the 500 added locally is gone.
		Assert.Equal(money, Singleton<GameManager>.Instance.PlayerMoney);
		Assert.False(Singleton<GameManager>.Instance.PlayerData.BuyUpgrade);
		Assert.Empty(EngineLoop.Exceptions);
	}

	/// The debug menu shows only in debug mode: set it (and the panels used) on the game's own settings object.
	/// (The settings object is loaded once per process: the test sets them back when done.)
	static void DebugMode(bool on, params string[] fields)
	{
		// DebugParams is shared by the whole process, so changes here outlive the test unless they
		// are set back.
		DebugParams p = Singleton<DebugManager>.Instance.DebugParams;
		foreach (string f in fields)
		{
			// Each name must match a private instance field. A wrong name makes GetField return
			// null and SetValue throw.
			typeof(DebugParams).GetField(f, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(p, on);
		}
	}

	/// <summary>
	/// The flags turned on for the debug menu and turned off again in the finally block.
	/// </summary>
	static readonly string[] DebugFields = { "isDebugMode", "isMoner", "isTournamentNPCRegister", "isPlayerLvMode" };

	[Fact]
	public void DebugMenuButtonsChangeTheSaveAndRegisterTournamentNpcs()
	{
		ToMainMenu();
		GameManager gm = Singleton<GameManager>.Instance;
		int money = gm.PlayerMoney;
		// 出荷の設定ではデバッグメニューは出ない
		host.Execute("click Debug");
		host.Execute("click MonerUp");
		// With the shipped settings the clicks change nothing, so money is unchanged.
		Assert.Equal(money, gm.PlayerMoney);
		DebugMode(true, DebugFields);
		// The finally block restores the flags even when an assertion fails.
		try
		{
			DebugMenuRuns(gm, money);
		}
		finally
		{
			DebugMode(false, DebugFields);
		}
	}

	void DebugMenuRuns(GameManager gm, int money)
	{
		host.Execute("click Debug");
		host.Execute("click MonerUp");
		// MonerUp adds 1000, and MonerDown takes the same 1000 back.
		Assert.Equal(money + 1000, gm.PlayerMoney);
		host.Execute("click MonerDown");
		Assert.Equal(money, gm.PlayerMoney);
		// レベル 2 はまだ Lv10 で開くアマチュアに届かない
		host.Execute("click PlLvUp");
		Assert.Equal(2, gm.PlayerLV);
		Assert.Equal(GameManager.PlayerRankNum.Beginner, gm.PlayerRank);
		// NPC の登録 (日付はメニューが取ってある): 10 人を各大会の表へ登録する
		host.Execute("click トーナメント用NPCデータ送信");
		// The wait lets the sends reach the store.
		host.Execute("wait 2");
		JObject store = StoreFile();
		// TournamentData4 holds ten NPC rows, the first named NPC41.
		Assert.Equal(10, ((JArray)store["TournamentData4"]).Count);
		Assert.Equal("NPC41", (string)store["TournamentData4"][0]["PlayerName"]);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void DemoLeadsTheTournamentIntoTheGameAndPreviewAndTutorialStartTheirGames()
	{
		ToMainMenu(4);
		// Two rivals, so the demo shows two fleets.
		Rivals("TournamentData4", "sort", 5000000200L, 4000000100L);
		OpenTournament();
		// 大会に出る: デモで二人の相手の船団を見せ、演出の終わりでゲームへ
		host.Execute("send TournamentGUI GoFishingPress");
		host.Execute("wait 3");
		Assert.Equal("Demo", SceneManager.GetActiveScene().name);
		// Both the NPC count and the animator state name show the two fleets.
		Assert.Equal("2", Get("DemoManager", "m_NpcCount"));
		Assert.True(UnityEngine.Object.FindObjectOfType<DemoManager>().GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Demo_NpcNum_02"));
		Assert.Empty(EngineLoop.Exceptions);
		// The demo ends and loads Game with the tournament status.
		host.Execute("wait 8");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal("Tournament", Get("GameManager", "GameStatus"));
		// チュートリアル: メニューに戻り (大会の画面を閉じて)、オプションから始め直すとチュートリアルのゲーム
		host.Execute("send GameManager LoadNextScene MainMenu");
		host.Execute("wait 5");
		// The tournament screen is closed before Options, because the menu reopens it on return.
		host.Execute("send TournamentGUI closeTournamentGUI");
		host.Execute("send MainMenuGUI openOptionGUI");
		host.Execute("send OptionGUI StartTutorial");
		host.Execute("send OptionGUI TouchYesButton");
		host.Execute("wait 5");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal("Tutorial", Get("GameManager", "GameStatus"));
		// The tutorial places the boat at z = -5, checked to two decimal places.
		Assert.Equal(-5f, UnityEngine.Object.FindObjectOfType<Boat>().transform.position.z, 2);
		// プレビュー: メニューのコースのボタンで、そのコースのゲームをプレビューとして始める
		host.Execute("send GameManager LoadNextScene MainMenu");
		host.Execute("wait 5");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		// The course button starts a game in Preview status, with PreviewGameManager enabled.
		host.Execute("send PreviewMenuManager Push_CircleRake");
		host.Execute("wait 5");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal("Preview", Get("GameManager", "GameStatus"));
		Assert.Equal("True", Get("PreviewGameManager", "enabled"));
	}
}
