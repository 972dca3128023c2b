using System;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The online jobs, each from the start through the host's scene list and commands. The backend's
// store starts with what the server holds (the time manager's event dates, rows of other players).
public class OnlineJobTests : IDisposable
{
	readonly Commands host = new Commands(TextWriter.Null);

	public OnlineJobTests()
	{
		EngineLoop.Reset();
		SceneList.Register();
	}

	/// The save and the store this test made go with it.
	public void Dispose()
	{
		EngineLoop.Reset();
		foreach (string f in Directory.GetFiles(Application.persistentDataPath)) File.Delete(f);
	}

	/// The server's records: the time manager (an event started days ago) and the given classes' rows.
	static void Store(params object[] classAndRows)
	{
		string t = "2026-01-01T00:00:00.000Z";
		JObject tm = new JObject { ["objectId"] = "TimeManager00001", ["createDate"] = t, ["updateDate"] = t,
			["version"] = 1, ["forcedVersion"] = 1, ["eventState"] = 1,
			// 日の切り替えは日本時間 (+9 時間) で数える: 今日は 4 日目
			["startDate"] = DateTime.Now.AddHours(9).AddDays(-4).AddMinutes(-30).ToString("yyyy-MM-dd HH:mm:00", System.Globalization.CultureInfo.InvariantCulture),
			["lastDate"] = DateTime.Now.AddDays(30).ToString("yyyy-MM-dd 00:00:00", System.Globalization.CultureInfo.InvariantCulture),
			["releaseData"] = "2026-01-01 00:00:00", ["purchaseEndFlag"] = false, ["coinPresent"] = 0 };
		JObject root = new JObject { ["TimeManager_Google"] = new JArray(tm) };
		for (int i = 0; i + 1 < classAndRows.Length; i += 2)
		{
			JArray rows = new JArray();
			int n = 0;
			foreach (JObject row in (JObject[])classAndRows[i + 1])
			{
				row["objectId"] = "Row" + (n++).ToString("D13");
				row["createDate"] = t;
				row["updateDate"] = t;
				rows.Add(row);
			}
			root[(string)classAndRows[i]] = rows;
		}
		Directory.CreateDirectory(Application.persistentDataPath);
		foreach (string f in Directory.GetFiles(Application.persistentDataPath)) File.Delete(f);
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "ncmb_local_store.json"), root.ToString());
	}

	void ToMainMenu()
	{
		SceneManager.Load("Title");
		host.Execute("wait 1");
		host.Execute("send GameManager LoadNextScene MainMenu");
		host.Execute("wait 5");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	static JObject[] Players(string key, params long[] values)
	{
		JObject[] rows = new JObject[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			rows[i] = new JObject { ["PlayerName"] = "Rival" + i, ["avatarFace"] = i, ["avatarBody"] = i, [key] = values[i] };
		}
		return rows;
	}

	static string Get(string type, string path)
	{
		return Commands.Get(type, path);
	}

	[Fact]
	public void EventOpensWithItsRankingRewardsAndBingo()
	{
		// 今のイベント (4 日目: MissionClearChallenge) に 3 人の成績 (下 12 桁の百万の位から上が数)
		Store("EventRanking_MissionClearChallenge", Players("RankingData", 9000000, 7000000, 5000000));
		ToMainMenu();
		host.Execute("send MainMenuGUI openEventGUI");
		host.Execute("wait 2");
		// 日が変わった最初のタップは知らせだけ、次のタップで開く
		Assert.Equal("1", Get("NetworkErrorDialog", "ErrorType"));
		host.Execute("send MainMenuGUI openEventGUI");
		host.Execute("wait 2");
		Assert.Equal("True", Get("EventGUI", "gameObject.activeInHierarchy"));
		Assert.Equal("0", Get("EventGUI", "mScoreText.text"));
		host.Execute("send EventGUI OpenEventRanking");
		host.Execute("wait 2");
		Assert.Equal("3", Get("EventRankingGUI", "m_ScrollViewContent.transform.childCount"));
		Assert.Equal("Rival0", GameObject.Find("EventRankingLog0").transform.Find("Name").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("9", GameObject.Find("EventRankingLog0").transform.Find("Value0").GetComponent<tk2dTextMesh>().text);
		host.Execute("send EventGUI OpenEventRewardConfirmation");
		Assert.Contains("1位 ×3000", Get("EventRewardConfirmation", "mRankRewardText.text"));
		host.Execute("send EventGUI OpenBingoGUI");
		Assert.Equal("0", Get("EventBingoCardGUI", "m_BingoNumText.text"));

		// ミッションを二つクリアしてメニューに戻った時と同じ (成績・更新の印・ミッションの状態): 成績を送る
		GameManager gm = Singleton<GameManager>.Instance;
		gm.setEventData00(2);
		gm.IsEventDataUpdate = true;
		gm.GameStatus = GameManager.GameStatusNum.Mission;
		host.Execute("send GameGUIManager ReturnMainMenuSendEventData");
		host.Execute("wait 1");
		JArray rows = (JArray)StoreFile()["EventRanking_MissionClearChallenge"];
		Assert.Equal(4, rows.Count);
		Assert.Equal(2000000L, (long)rows[3]["RankingData"]);
		// 3 日が過ぎてサーバーの暦が次の期間 (7 日目) に進むと、終わったイベントの報酬: 4 位 (2～5 位) と目標 1
		JObject store = StoreFile();
		store["TimeManager_Google"][0]["startDate"] = DateTime.Now.AddHours(9).AddDays(-7).AddMinutes(-30).ToString("yyyy-MM-dd HH:mm:00", System.Globalization.CultureInfo.InvariantCulture);
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "ncmb_local_store.json"), store.ToString());
		host.Execute("send EventGUI closeEventGUI");
		host.Execute("send MainMenuGUI openEventGUI");
		host.Execute("wait 2");
		int money = gm.PlayerMoney;
		// 日に一度の知らせの印 (日の変わりの確かめが立てる) で、メニューが終わったイベントの知らせを開く
		gm.OpenEventOneDayFlag = true;
		host.Execute("wait 1");
		Assert.Equal("True", Get("EventInformationGUI", "gameObject.activeInHierarchy"));
		host.Execute("send EventInformationGUI OpenEventResult");
		host.Execute("wait 1");
		Assert.Equal(4, gm.EventMyOldRank);
		Assert.Equal(money + 2000 + 100, gm.PlayerMoney);
		// 一度きり: 戻ってもう一度開いても渡らない
		host.Execute("send OldEventGUI returnMainMenu");
		host.Execute("wait 1");
		host.Execute("send MainMenuGUI openEventGUI");
		host.Execute("wait 2");
		host.Execute("send EventGUI OpenOldEvent");
		host.Execute("wait 1");
		Assert.Equal("True", Get("OldEventGUI", "gameObject.activeInHierarchy"));
		Assert.Equal(money + 2100, gm.PlayerMoney);
		Assert.Empty(EngineLoop.Exceptions);
	}

	static JObject StoreFile()
	{
		return JObject.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "ncmb_local_store.json")));
	}

	[Fact]
	public void TournamentOpensWithTheStoreRankingAndPicksRivalsToReplay()
	{
		// 4 日目の大会 (TournamentData4、周回 0): 登録済みの NPC の枠 (NPCNum) の 3 人の記録
		JObject[] npc = Players("sort", 5000000200L, 4000000100L, 3000000050L);
		for (int i = 0; i < npc.Length; i++) npc[i]["NPCNum"] = i + 1;
		// 釣果ログ (UpdateNPCEventData が書いた形): 30 分に魚種 2、0.64kg・40.00cm の一匹
		foreach (JObject row in npc)
		{
			row["playDataTime"] = new JArray(30, -1); row["playDataFishKind"] = new JArray(2, -1);
			row["playDataWeight"] = new JArray(64, -1); row["playDataLength"] = new JArray(4000, -1);
		}
		Store("TournamentData4", npc, "TournamentData3", Players("sort", 2000000100L), "ProfileData", Players("OnlineAchievement", 3000100, 1000000));
		ToMainMenu();
		// 日が変わった最初のタップは NPC の更新と知らせ、次のタップで開く
		host.Execute("send MainMenuGUI openTournamentGUI");
		host.Execute("wait 5");
		host.Execute("send MainMenuGUI openTournamentGUI");
		host.Execute("wait 5");
		Assert.Equal("True", Get("TournamentGUI", "gameObject.activeInHierarchy"));
		Assert.Equal("3", Get("GameManager", "TournamentRank"));
		Assert.Equal("Rival0", GameObject.Find("TopRankerName0").GetComponent<tk2dTextMesh>().text);
		// 起動時にリプレイの数をホール (0～17) ごとに数え終えている
		Assert.Equal("18", Get("NCMBReplayDataManager", "holeReplayReadCount"));
		// 過去の大会: 昨日までの 4 日分、昨日 (TournamentData3) の行をたどるとそのランキング
		host.Execute("send TournamentGUI closeTournamentGUI");
		host.Execute("send GameGUIManager TouchPastTournament");
		host.Execute("wait 1");
		Assert.Equal("4", Get("TournamentPastIndexGUI", "m_ScrollViewContent.transform.childCount"));
		host.Execute("tap TournamentPastLog0/Frame");
		host.Execute("wait 2");
		Assert.Equal("Rival0", Singleton<GameManager>.Instance.TournamentRanking[0].PlayerName);
		Assert.Equal("1", Get("GameManager", "TournamentRank"));
		host.Execute("send GameGUIManager TouchPastTournamentReturn");
		// トロフィーのランキング: トロフィーのある人の行
		host.Execute("send GameGUIManager OpenTrophyRanking");
		host.Execute("wait 2");
		Assert.Equal("2", Get("TrophyRankingGUI", "m_ScrollViewContent.transform.childCount"));
		Assert.Empty(EngineLoop.Exceptions);
		// 今日の大会へ戻って釣りに出る: 参加を記録し、ランキングから二人を相手に選ぶ
		GameManager gm = Singleton<GameManager>.Instance;
		host.Execute("send MainMenuGUI openTournamentGUI");
		host.Execute("wait 3");
		host.Execute("send TournamentGUI GoFishingPress");
		Assert.Equal(0, gm.PlayerData.getTournamentParticipationIndex(4));
		Assert.Equal(2, gm.TournamentReplayDataNumNpc);
		Assert.StartsWith("Rival", gm.TournamentReplayDataNpc[0].PlayerName);
		// 選んだ相手 (NpcAId) の釣果ログは記録のもの、残りの枠は空き (-1)
		TournamentReplayData rivalA = gm.TournamentReplayDataNpc[gm.NpcAId];
		Assert.Equal(new[] { 30, 2, 64, 4000, -1 }, new[] { rivalA.PlayDataTime[0], rivalA.PlayDataFishKind[0], rivalA.PlayDataWeight[0], rivalA.PlayDataLength[0], rivalA.PlayDataTime[1] });
		Assert.Equal(3, gm.TournamentTopRankerDataNum);
		// デモからゲームへ: ゲーム内の 30 分を過ぎると、相手はログどおり一匹 (0.64kg) を釣っている
		host.Execute("wait 60");
		Assert.Equal(new[] { 1f, 0.64f }, new[] { Singleton<NPCManager>.Instance.getFishNum(0), Singleton<NPCManager>.Instance.getTotalWeight(0) });
	}

	[Fact]
	public void RankingsShowTheStoreRows()
	{
		Store("ProfileData", Players("FishDataLMB", 50L * 100000000L + 3000, 40L * 100000000L + 2000));
		ToMainMenu();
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
	public void TournamentRewardIsTakenOnce()
	{
		Store();
		SceneManager.Load("Title");
		host.Execute("wait 1");
		// 昨日 (3 日目) の大会に出たセーブ、日が変わって報酬の知らせを待つ印
		GameManager gm = Singleton<GameManager>.Instance;
		gm.PlayerData.setTournamentParticipationIndex(3, 0);
		gm.OpenTournamentOneDayFlag = true;
		host.Execute("send GameManager LoadNextScene MainMenu");
		host.Execute("wait 5");
		int money = gm.PlayerMoney;
		int gold = gm.getSumGoldTrophy();
		// サーバー時間を取ると (イベントのボタン) 日が分かり、報酬の知らせが開く
		host.Execute("send MainMenuGUI openEventGUI");
		host.Execute("wait 3");
		Assert.Equal("True", Get("TournamentInformationWindowGUI", "gameObject.activeInHierarchy"));
		host.Execute("send mTournamentInformationWindowGUI ReceiveReward");
		// 自分より上の記録は無い: 1 位の金のトロフィーとコイン
		Assert.Equal(money + Bass3Define.TournamentRewardCoin[0], gm.PlayerMoney);
		Assert.Equal(gold + 1, gm.getSumGoldTrophy());
		Assert.Equal(-1, gm.PlayerData.getTournamentParticipationIndex(3));
		int after = gm.PlayerMoney;
		host.Execute("send mTournamentInformationWindowGUI ReceiveReward");
		Assert.Equal(after, gm.PlayerMoney);
		Assert.Equal(gold + 1, gm.getSumGoldTrophy());
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void UpgradeAndRestoreStayUnpaidAndTheCloudCopyRestoresTheSave()
	{
		Store();
		ToMainMenu();
		GameManager gm = Singleton<GameManager>.Instance;
		int money = gm.PlayerMoney;
		// 課金の前の接続の確かめにはサーバー時間 (TimeManager) の ID が要る: イベントのボタンで取る
		host.Execute("send MainMenuGUI openEventGUI");
		host.Execute("wait 2");
		// アップグレード: 課金は未払いと答える (何も渡らない)
		host.Execute("send UpgradeGUI TouchUpgradeButton");
		host.Execute("send UpgradeGUI TouchYesButton");
		host.Execute("wait 1");
		Assert.False(gm.PlayerData.BuyUpgrade);
		Assert.Equal(money, gm.PlayerMoney);
		Assert.Equal("False", Get("UpgradeGUI", "mDoneWindow.activeSelf"));
		// オプションの購入の復元: 終わりの表示になるが、復元するものは無い
		host.Execute("send MainMenuGUI openOptionGUI");
		host.Execute("send OptionGUI OpenRestore");
		host.Execute("send RestorePurchasesWindow Open");
		host.Execute("send RestorePurchasesWindow OK");
		host.Execute("wait 1");
		Assert.Equal("True", Get("RestorePurchasesWindow", "completeText.activeSelf"));
		Assert.False(gm.PlayerData.BuyUpgrade);
		Assert.Equal(money, gm.PlayerMoney);
		// クラウドの写し (ショップで買った後と同じ呼び出し) をストアに送る
		host.Execute("send GameManager SetCloudData_SaveConnect");
		host.Execute("wait 1");
		JObject store = JObject.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "ncmb_local_store.json")));
		Assert.Single((JArray)store["CloudSaveData"]);
		// 手元でコインが増えた後、タイトルの復元で写しに戻る
		gm.AddPlayerMoney(500);
		gm.Save();
		host.Execute("send GameManager LoadNextScene Title");
		host.Execute("wait 2");
		GameObject.Find("TitleGameGUI").transform.Find("StartRestoreGUI").gameObject.SetActive(true);
		host.Execute("send StartRestoreGUI TouchRestoreYesButton");
		host.Execute("wait 1");
		Assert.Equal(money, Singleton<GameManager>.Instance.PlayerMoney);
		Assert.False(Singleton<GameManager>.Instance.PlayerData.BuyUpgrade);
		Assert.Empty(EngineLoop.Exceptions);
	}

	/// The debug menu shows only in debug mode: set it (and the panels used) on the game's own settings object.
	/// (The settings object is loaded once per process: the test sets them back when done.)
	static void DebugMode(bool on, params string[] fields)
	{
		DebugParams p = Singleton<DebugManager>.Instance.DebugParams;
		foreach (string f in fields)
		{
			typeof(DebugParams).GetField(f, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(p, on);
		}
	}

	static readonly string[] DebugFields = { "isDebugMode", "isMoner", "isTournamentNPCRegister" };

	[Fact]
	public void DebugMenuButtonsChangeTheSaveAndRegisterTournamentNpcs()
	{
		Store();
		ToMainMenu();
		GameManager gm = Singleton<GameManager>.Instance;
		int money = gm.PlayerMoney;
		// 出荷の設定ではデバッグメニューは出ない
		host.Execute("click Debug");
		host.Execute("click MonerUp");
		Assert.Equal(money, gm.PlayerMoney);
		DebugMode(true, DebugFields);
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
		Assert.Equal(money + 1000, gm.PlayerMoney);
		host.Execute("click MonerDown");
		Assert.Equal(money, gm.PlayerMoney);
		// NPC の登録: 一回目は日付の取得、二回目に今日から 10 の大会へ NPC を登録する
		host.Execute("click トーナメント用NPCデータ送信");
		host.Execute("wait 1");
		host.Execute("click トーナメント用NPCデータ送信");
		host.Execute("wait 2");
		JObject store = JObject.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "ncmb_local_store.json")));
		Assert.Equal(10, ((JArray)store["TournamentData4"]).Count);
		Assert.Equal("NPC41", (string)store["TournamentData4"][0]["PlayerName"]);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void DemoLeadsTheTournamentIntoTheGameAndPreviewAndTutorialStartTheirGames()
	{
		JObject[] npc = Players("sort", 5000000200L, 4000000100L);
		Store("TournamentData4", npc);
		ToMainMenu();
		host.Execute("send MainMenuGUI openTournamentGUI");
		host.Execute("wait 5");
		host.Execute("send MainMenuGUI openTournamentGUI");
		host.Execute("wait 5");
		// 大会に出る: デモで二人の相手の船団を見せ、演出の終わりでゲームへ
		host.Execute("send TournamentGUI GoFishingPress");
		host.Execute("wait 3");
		Assert.Equal("Demo", SceneManager.GetActiveScene().name);
		Assert.Equal("2", Get("DemoManager", "m_NpcCount"));
		Assert.True(UnityEngine.Object.FindObjectOfType<DemoManager>().GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Demo_NpcNum_02"));
		Assert.Empty(EngineLoop.Exceptions);
		host.Execute("wait 8");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal("Tournament", Get("GameManager", "GameStatus"));
		// チュートリアル: メニューに戻り (大会の画面を閉じて)、オプションから始め直すとチュートリアルのゲーム
		host.Execute("send GameManager LoadNextScene MainMenu");
		host.Execute("wait 5");
		host.Execute("send TournamentGUI closeTournamentGUI");
		host.Execute("send MainMenuGUI openOptionGUI");
		host.Execute("send OptionGUI StartTutorial");
		host.Execute("send OptionGUI TouchYesButton");
		host.Execute("wait 5");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal("Tutorial", Get("GameManager", "GameStatus"));
		Assert.Equal(-5f, UnityEngine.Object.FindObjectOfType<Boat>().transform.position.z, 2);
		// プレビュー: メニューのコースのボタンで、そのコースのゲームをプレビューとして始める
		host.Execute("send GameManager LoadNextScene MainMenu");
		host.Execute("wait 5");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		host.Execute("send PreviewMenuManager Push_CircleRake");
		host.Execute("wait 5");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal("Preview", Get("GameManager", "GameStatus"));
		Assert.Equal("True", Get("PreviewGameManager", "enabled"));
	}
}
