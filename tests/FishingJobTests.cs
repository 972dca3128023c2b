/*
 * Drives whole play sessions through the Commands host. A send calls a scene object's method by
 * name, a tap presses a named button, touch and release put a screen point down and lift it, and
 * wait runs the engine for that many seconds. Commands.Get reads a member path as a string. Each
 * test starts from a reset engine world, a fixed random seed, no save file and a registered scene
 * list, then goes from the title to the main menu and into a mode. The helpers share the
 * cast-until-bite and reel-holding loops, and most tests end by asserting that the engine loop
 * caught no exception.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The fishing jobs from the title, through the host's scene list and commands as a player's taps:
// free fishing (cast, bite, fight, landing: the catch in the save and experience), a solo mission
// with its time-up retry by a watched ad and a time up during a fight declined, a VS mission against
// NPCs, the rod and lure windows, the lure's actions and the reel gauge, the item window and the game menu.
public class FishingJobTests : IDisposable
{
	/// <summary>
	/// TextWriter.Null discards the host's output; the tests read state through Commands.Get and
	/// the singletons instead.
	/// </summary>
	readonly Commands host = new Commands(TextWriter.Null);

	public FishingJobTests()
	{
		// Resetting before any scene loads means no object from an earlier test survives into this
		// one.
		EngineLoop.Reset();
		// Seed 1 fixes the random draws, so the fish, bites and fights repeat on every run.
		UnityEngine.Random.InitState(1);
		// With no save file, every test starts as a new player.
		File.Delete(SaveData.FilePath);
		// Registers the scene list that the scene loads below look up by name.
		SceneList.Register();
	}

	/// The backend store the VS test wrote goes with it.
	public void Dispose()
	{
		// File.Delete does not throw for a missing file, so tests that never wrote the store
		// dispose without error.
		File.Delete(StorePath);
	}

	static string StorePath
	{
		// The local file the backend store writes; the weekly-experience test reads its
		// ProfileData.
		get { return Path.Combine(Application.persistentDataPath, "ncmb_local_store.json"); }
	}

	void ToMainMenu()
	{
		// Loads the title, waits a second for it to start, asks GameManager to change to MainMenu,
		// then waits five seconds for the change to finish.
		SceneManager.Load("Title");
		host.Execute("wait 1");
		host.Execute("send GameManager LoadNextScene MainMenu");
		host.Execute("wait 5");
	}

	static bool Is(string type, string member, string value)
	{
		// Compares the value read as a string, so callers test booleans against "True".
		return Commands.Get(type, member) == value;
	}

	/// Casts and waits for a bite; with none after a while, reels back (the retrieve's return
	/// button; the rectangle ad closes by itself) and casts again.
	internal static void CastUntilBite(Commands host)
	{
		// At most 8 casts; the fight check in both loop conditions ends the loop as soon as a fish
		// is on.
		for (int cast = 0; cast < 8 && !Is("FishManager", "IsFighting", "True"); cast++)
		{
			// From the second cast on, the previous lure is called back before casting again.
			if (cast > 0)
			{
				host.Execute("send RetrieveGUI TouchCastingCancel");
				host.Execute("wait 1");
			}
			host.Execute("send CastingGUI startCasting");
			// Up to 60 one-second waits per cast.
			for (int s = 0; s < 60 && !Is("FishManager", "IsFighting", "True"); s++) host.Execute("wait 1");
		}
		// Fails when 8 casts of up to 60 seconds each brought no fight.
		Assert.Equal("True", Commands.Get("FishManager", "IsFighting"));
	}

	/// Fights as the README says: holds the reel with a second finger while the reel gauge has charge and lets go
	/// when the tension passes 600 (or the press did not take), holds again under 400, until it is landed.
	internal static void FightToLanding(Commands host)
	{
		// Keeps tension under 400 while the fight lasts, then waits 3 seconds for the landing
		// screen.
		HoldReel(host, 400f, () => Is("FishManager", "IsFighting", "True"));
		host.Execute("wait 3");
	}

	/// The README's reel: while going, holds it when the gauge has charge and the tension is under holdUnder, lets go
	/// over 600 (or when the press did not take); the fish must not get away.
	static void HoldReel(Commands host, float holdUnder, Func<bool> going)
	{
		// Tracks whether finger 1 is down, and is set only from a command's result, so a press
		// that did not take counts as not held.
		bool held = false;
		// The step counts here read 30 steps as a second, so this cap is 240 seconds.
		for (int i = 0; i < 30 * 240 && going(); i++)
		{
			Fish fish = Singleton<FishManager>.Instance.FightFishGameObject;
			// A hook-off at any frame fails the test at once.
			Assert.False(fish.HookOffFlag);
			// Touches the reel button's screen place with finger 1, but only when the reel gauge
			// is above 0.2 and the tension is under holdUnder.
			if (!held && Singleton<TackleManager>.Instance.ElektelVolumeRate > 0.2f && fish.TensionGaugeValue < holdUnder) held = host.Execute("touch 1135 107 1");
			else if (held && (fish.TensionGaugeValue > 600f || !Singleton<PlayerManager>.Instance.Player.ReelIn)) held = !host.Execute("release 1");
			else EngineLoop.Step();
		}
		// Lifts the finger if the loop ended with it down, so the next command starts with no
		// touch.
		if (held) host.Execute("release 1");
	}

	[Fact]
	public void FreeFishingCatchesAFishIntoTheSaveWithExperience()
	{
		ToMainMenu();
		// 並の大きさの魚がかかる乱数 (1 ではデフォルトのタックルでは切れる大物)
		UnityEngine.Random.InitState(2);
		GameManager gm = Singleton<GameManager>.Instance;
		int exp = gm.PlayerEXP;
		host.Execute("send GameGUIManager TouchFreeFishing");
		host.Execute("wait 3");
		// GameStatus names the mode the menu chose.
		Assert.Equal("FreeFishing", Commands.Get("GameManager", "GameStatus"));
		host.Execute("send GameGUIManager PressFishingGo");
		host.Execute("wait 5");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);

		CastUntilBite(host);
		Assert.Equal("True", Commands.Get("FightGUI", "GUI.activeSelf"));
		// ポーズのボタンはキャストの画面だけ
		Assert.Equal("False", Commands.Get("InGameGUIManager", "m_PauseButton.activeSelf"));
		FightToLanding(host);
		Assert.Equal("True", Commands.Get("LandingGUI", "GUI.activeSelf"));

		// The first entry of the caught list. Its fish type's place in the course's FishType list
		// is the index the caught flag is kept under.
		PlayerManager.PlayerGetFishList fish = Singleton<PlayerManager>.Instance.getFishList()[0];
		int index = System.Array.IndexOf(gm.GetFreeMapInfoPoint().FishType, fish.fishType);
		Assert.True(gm.getFishFlag((int)gm.getCourseType(), index));
		Assert.True(gm.getMaxWeight((int)fish.fishType) >= fish.weight);
		Assert.True(gm.PlayerEXP > exp);
		// The save file on disk already holds the experience just gained.
		Assert.Contains("\"EXP\": " + gm.PlayerEXP, File.ReadAllText(Path.Combine(Application.persistentDataPath, "savedata.json")));
		// 釣り上げの「次へ」でリザルト (貯金箱の数を数え上げる)、そこから釣りに戻る
		host.Execute("tap LandingNextButton");
		host.Execute("wait 1");
		Assert.Equal("10", Commands.Get("ResultGUI", "CoinNumber.mNum"));
		host.Execute("tap ResultFishingButton");
		host.Execute("wait 1");
		Assert.Equal("True", Commands.Get("CastingGUI", "GUI.activeSelf"));
		Assert.Equal("True", Commands.Get("InGameGUIManager", "m_PauseButton.activeSelf"));
		// EngineLoop.Exceptions collects the errors scripts threw during the frames, so an error
		// in any of them fails the test.
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void FishLostBySlackIsFoughtAgainByTheOffersYesAndLanded()
	{
		ToFreeFishing();
		CastUntilBite(host);
		Fish fish = Singleton<FishManager>.Instance.FightFishGameObject;
		// 巻かずにいるとテンションが下がりきって数秒で針が外れ、やり直し (動画の報酬) の窓が出てプレイが止まる
		for (int i = 0; i < 30 * 30 && Singleton<FishManager>.Instance.HookOffStatus == FishManager.HookOffState.None; i++) EngineLoop.Step();
		Assert.Equal(FishManager.HookOffState.HookOff, Singleton<FishManager>.Instance.HookOffStatus);
		host.Execute("wait 3");
		Assert.Equal("True", Commands.Get("InGameGUIManager", "mHookOffReward.activeSelf"));
		Assert.True(Singleton<pssystem.PauseManager>.Instance.IsPause);
		// はいで動画を見ると同じ魚とのファイトがやり直しになり、釣り上げられる
		host.Execute("tap HookOffLookButton");
		// The tap alone, with no wait, resets the state and ends the pause, and the same Fish
		// object carries the new fight.
		Assert.Equal(FishManager.HookOffState.None, Singleton<FishManager>.Instance.HookOffStatus);
		Assert.Same(fish, Singleton<FishManager>.Instance.FightFishGameObject);
		Assert.False(Singleton<pssystem.PauseManager>.Instance.IsPause);
		FightToLanding(host);
		Assert.Equal("True", Commands.Get("LandingGUI", "GUI.activeSelf"));
		// The landed weight equals that of the fish hooked before the hook-off, so the retry
		// fights the same fish.
		Assert.Equal(fish.Weight, Singleton<PlayerManager>.Instance.getFishList()[0].weight);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void ReelHeldWithoutAPauseBreaksTheLine()
	{
		ToFreeFishing();
		CastUntilBite(host);
		// Waits up to 10 seconds for the reel gauge to pass 0.2, so the touch below takes.
		for (int i = 0; i < 30 * 10 && Singleton<TackleManager>.Instance.ElektelVolumeRate <= 0.2f; i++) EngineLoop.Step();
		// リールを押したまま放さないとテンションが上がりきり、15 秒ほどでラインが切れてやり直しの窓が出る
		host.Execute("touch 1135 107 1");
		for (int i = 0; i < 30 * 15 && Singleton<FishManager>.Instance.HookOffStatus == FishManager.HookOffState.None; i++) EngineLoop.Step();
		// LineBreak rather than HookOff: the status tells the two losses apart.
		Assert.Equal(FishManager.HookOffState.LineBreak, Singleton<FishManager>.Instance.HookOffStatus);
		host.Execute("release 1");
		host.Execute("wait 3");
		Assert.Equal("True", Commands.Get("InGameGUIManager", "mHookOffReward.activeSelf"));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void LureCalledBackDuringABiteStartsNoFight()
	{
		ToFreeFishing();
		host.Execute("send CastingGUI startCasting");
		// Waits up to 60 seconds for BiteDownWaitFlag, the bite that has not yet become a fight.
		for (int i = 0; i < 30 * 60 && !Singleton<FishManager>.Instance.BiteDownWaitFlag; i++) EngineLoop.Step();
		Assert.True(Singleton<FishManager>.Instance.BiteDownWaitFlag);
		// 食いついた魚はルアーを戻すと放し、次に投げたルアーのファイトにならない
		host.Execute("send RetrieveGUI TouchCastingCancel");
		host.Execute("wait 3");
		// After the call-back no fight runs, yet a later cast still brings a fish to fight.
		Assert.False(Singleton<FishManager>.Instance.IsFighting);
		CastUntilBite(host);
		host.Execute("wait 1");
		Assert.NotNull(Singleton<FishManager>.Instance.FightFish);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void SoloMissionIsClearedByItsCatchWithStars()
	{
		ToMainMenu();
		GameManager gm = Singleton<GameManager>.Instance;
		host.Execute("send GameGUIManager TouchMission");
		host.Execute("wait 3");
		host.Execute("send GameGUIManager PressFishingGo");
		host.Execute("wait 5");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal("Mission", Commands.Get("GameManager", "GameStatus"));
		Assert.Equal("Solo_Mission", Commands.Get("GameManager", "GetMissionInformation.missionType"));
		// The total of clears before the catch; the landing must add exactly one.
		int clears = gm.GetMissionTotalClear();

		// 一匹釣ればクリアのミッション: 釣り上げで条件を満たし、残り時間で星が決まって残る
		CastUntilBite(host);
		FightToLanding(host);
		Assert.True(Singleton<MissionManager>.Instance.IsSoloMissionClear());
		Assert.True(Singleton<InGameGUIManager>.Instance.ClearGUI.activeSelf);
		// Stars are kept per course and mission number, 1 to 3 for a clear.
		Assert.InRange(gm.getStarNum(gm.getCourseType(), gm.MissionNum), 1, 3);
		Assert.Equal(clears + 1, gm.GetMissionTotalClear());
		// クリアの演出 (文字がはねて星が回る) が終わると OK のボタン: 押すと初回クリアのコインが入る
		int money = gm.PlayerMoney;
		host.Execute("wait 2");
		host.Execute("tap mOkButton");
		Assert.True(gm.getMissionFastClearCoinNum(gm.MissionNum) > 0);
		// The first-clear coins are a positive amount, added to the money once at the OK tap.
		Assert.Equal(money + gm.getMissionFastClearCoinNum(gm.MissionNum), gm.PlayerMoney);
		Assert.False(Singleton<InGameGUIManager>.Instance.ClearGUI.activeSelf);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void SoloMissionCatchThatDoesNotClearSendsTheWeeksExperienceOnTheReturn()
	{
		// 最初のミッションをクリア済み: 輪を回して二つ目 (BluefinTrevally を一匹) へ。釣れるのは別の魚で、クリアにならない
		ToMainMenu();
		GameManager gm = Singleton<GameManager>.Instance;
		// Two stars on mission 0 of HR_00 mark it cleared, so the ring can move on to mission 1.
		gm.setStarNum(GameManager.CourseType.HR_00, 0, 2);
		// Touching at x 900, moving to x 400 and releasing drags across the ring to turn it.
		foreach (string line in new[] { "send GameGUIManager TouchMission", "wait 0.5", "tap StageIcon0", "wait 0.5",
			"touch 900 400", "touch 400 400", "wait 0.2", "release", "wait 0.5", "tap MissionGoFishingButton", "wait 5" }) host.Execute(line);
		Assert.Equal("1", Commands.Get("GameManager", "MissionNum"));
		CastUntilBite(host);
		FightToLanding(host);
		Assert.False(Singleton<MissionManager>.Instance.IsSoloMissionClear());
		// バックキーの終わるでメニューへ: プロフィールの行に今日の枠の週間経験値 (週番号 × offsetWeeklyExp + 今週の分) を送る
		host.Execute("send BackKeyWindowGUI touchQuitButton");
		// Quit, then yes, in the back-key window leaves the game for MainMenu.
		host.Execute("send BackKeyWindowGUI touchYesButton");
		host.Execute("wait 5");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		// The day picks the weekday slot as day % 7 and the week as day / 7. For example, day 9
		// gives slot 2, key WeeklySort02, and week 1.
		int day = Singleton<NCMBEventManager>.Instance.EventCourseDay;
		long weekly = gm.PlayerData.getWeeklyExp(day % 7);
		// The slot exceeds week times offsetWeeklyExp, so this week's share is above zero.
		Assert.True(weekly > day / 7 * Bass3Define.offsetWeeklyExp);
		// The store's profile row keeps the slot under a two-digit key, and it must equal the
		// save's value.
		Assert.Equal(weekly, (long)Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(StorePath))["ProfileData"][0]["WeeklySort" + (day % 7).ToString("D2")]);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void SoloMissionTimeUpRetryByAWatchedAdContinuesThePlay()
	{
		ToMainMenu();
		host.Execute("send GameGUIManager TouchMission");
		host.Execute("wait 3");
		host.Execute("send GameGUIManager PressFishingGo");
		host.Execute("wait 5");
		StageFlow flow = Singleton<StageFlow>.Instance;
		MissionInfoTbl.MissionInfo mission = Singleton<GameManager>.Instance.GetMissionInformation;
		// 釣らずに時間切れ: 延長するかを聞かれ、はいで動画を見ると時間が延びて続く
		host.Execute("wait " + ((mission.endTimeHour - mission.startTimeHour) * 60f + 5f).ToString(System.Globalization.CultureInfo.InvariantCulture));
		Assert.True(Singleton<GameManager>.Instance.IsTimeUpFlag);
		// Looks at the ad, then accepts the extension.
		host.Execute("tap TimeUpLookButton");
		host.Execute("tap ExtendTimeYesButton");
		host.Execute("wait 5");
		float played = flow.getGameTime();
		host.Execute("wait 2");
		// Game time moving on over two seconds shows that play runs again.
		Assert.True(flow.getGameTime() > played);
		Assert.False(Singleton<GameManager>.Instance.IsTimeUpFlag);
		Assert.False(Singleton<InGameGUIManager>.Instance.FailedGUI.activeSelf);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void SoloMissionTimeUpDuringAFightDeclinedLetsTheFishGoAndEndsInTheResult()
	{
		ToMainMenu();
		host.Execute("send GameGUIManager TouchMission");
		host.Execute("wait 3");
		host.Execute("send GameGUIManager PressFishingGo");
		host.Execute("wait 5");
		GameManager gm = Singleton<GameManager>.Instance;
		MissionInfoTbl.MissionInfo mission = gm.GetMissionInformation;
		// 時間切れの少し前にかかった魚を、張りを低く保って時間切れまでファイトする (時間切れでは魚が止まる)
		host.Execute("wait " + ((mission.endTimeHour - mission.startTimeHour) * 60f - 40f).ToString(System.Globalization.CultureInfo.InvariantCulture));
		CastUntilBite(host);
		// Holds only under tension 100, keeping the fish on until the time-up ends the loop.
		HoldReel(host, 100f, () => !gm.IsTimeUpFlag && Is("FishManager", "IsFighting", "True"));
		Assert.True(gm.IsTimeUpFlag);
		// The fight is still running when the time is up.
		Assert.Equal("True", Commands.Get("FishManager", "IsFighting"));
		host.Execute("wait 2");
		// 延長しない: 魚は逃げ、ファイトの GUI が閉じて失敗の画面、釣果の記録の OK でメニューへ
		host.Execute("tap NotTimeUpLookButton");
		host.Execute("wait 1");
		Assert.Equal("False", Commands.Get("FishManager", "IsFighting"));
		// The rod button GUI is gone once the fight is dropped.
		Assert.Null(UnityEngine.Object.FindObjectOfType<RodButtonGUI>());
		Assert.True(Singleton<InGameGUIManager>.Instance.FailedGUI.activeSelf);
		host.Execute("wait 5");
		host.Execute("tap m_OkButton");
		host.Execute("wait 3");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void VSMissionAgainstAnNpcEndsAtTimeUpWithTheResult()
	{
		ToMainMenu();
		GameManager gm = Singleton<GameManager>.Instance;
		// 接続の確かめはメニューが取ったサーバー時間で通る
		host.Execute("send GameGUIManager TouchMatchPlay");
		host.Execute("wait 3");
		Assert.Equal("VS", Commands.Get("GameManager", "GameStatus"));
		host.Execute("send GameGUIManager PressFishingGo");
		host.Execute("wait 5");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal("VS_Mission", Commands.Get("GameManager", "GetMissionInformation.missionType"));
		int rivals = gm.GetMissionInformation.npcDataNum.Length;
		Assert.True(rivals > 0);
		// NPCManager has one position entry per NPC the mission lists.
		Assert.Equal(rivals.ToString(), Commands.Get("NPCManager", "mNpcPositionData.Count"));
		// 相手のボートはミッションの NPC の位置から出る (自分のボートとは離れて)
		Vector3 rival = Singleton<NPCManager>.Instance.getNpcObjectTop(0).transform.position;
		// The NPC data's x is used directly as the rival boat's world x.
		Assert.Equal(gm.GetMissionInformation.npcDataNum[0].postionNumX, rival.x);
		Assert.True(Vector3.Distance(rival, UnityEngine.Object.FindObjectOfType<Boat>().transform.position) > 10f);

		// 釣らずに時間切れ: タイムアップの表示のあと、順位で負けの画面
		float minutes = (gm.GetMissionInformation.endTimeHour - gm.GetMissionInformation.startTimeHour) * 60f;
		// NPC はデータの確率で釣り、時間切れの前から順位の一位にいる
		host.Execute("wait " + (minutes - 10f).ToString(System.Globalization.CultureInfo.InvariantCulture));
		// Ten seconds before the end, NPC 0 has caught a fish, ranking slot 0 is first, and the
		// time is not up.
		Assert.True(Singleton<NPCManager>.Instance.getFishNum(0) > 0 && gm.getRanking(0) == 1 && !gm.IsTimeUpFlag);
		// Twenty more seconds carry the play past the end.
		host.Execute("wait 20");
		Assert.True(gm.IsTimeUpFlag);
		// 動画で延長するかを聞かれ、見ない: 失敗の画面 (落ちて回る) のあと、結果の記録に自分と相手の行
		host.Execute("tap NotTimeUpLookButton");
		host.Execute("wait 1");
		Assert.True(Singleton<InGameGUIManager>.Instance.FailedGUI.activeSelf);
		Assert.False(Singleton<InGameGUIManager>.Instance.ClearGUI.activeSelf);
		// A lost VS mission leaves 0 VS stars.
		Assert.Equal(0, gm.getVSStarNum(gm.getCourseType(), gm.MissionNum));
		host.Execute("wait 3");
		Assert.False(Singleton<InGameGUIManager>.Instance.FailedGUI.activeSelf);
		// Rows 0 to rivals inclusive, one per NPC plus the player's. Each row shows its fish
		// count, and only the player's row has a Result child.
		for (int i = 0; i <= rivals; i++)
		{
			GameManager.VSMissionFishLogStatus row = gm.getFishLogStatus(i);
			Assert.Equal(row.fishNum.ToString(), GameObject.Find("Rank" + i + "/Index0_TypeC").GetComponent<UnityEngine.UI.Text>().text);
			Assert.Equal(row.playerFlag, GameObject.Find("Rank" + i + "/Result") != null);
		}
		// There is no row past the last one.
		Assert.Null(GameObject.Find("Rank" + (rivals + 1)));
		host.Execute("tap BattleLogOkButton");
		host.Execute("wait 3");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void TackleEquipSavesTheChosenRod()
	{
		// ロッド 1 を持っているプレイヤーが、釣り場の装備窓でロッド 1 に替える
		SaveData save = new SaveData();
		save.Load();
		save.playerData.setTacklePurchased(TackleManager.TackleType.Tackle01);
		save.Save();
		ToMainMenu();
		host.Execute("send GameGUIManager TouchFreeFishing");
		host.Execute("wait 0.5");
		host.Execute("send GameGUIManager PressFishingGo");
		host.Execute("wait 4");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		// Counts the errors so far; this test checks only that the tackle window adds none.
		int errors = EngineLoop.Exceptions.Count;
		// 窓のボタンで開き (開く動きが終わると閉じるボタンが出る)、ロッドを選んで閉じる。鍵のかかったロッドは押せない
		host.Execute("tap TackleOpenButton");
		host.Execute("wait 0.5");
		// Tapping a locked rod's icon makes the host throw CommandException.
		Assert.Throws<CommandException>(() => host.Execute("tap TackleEquip/Icon_2"));
		host.Execute("tap TackleEquip/Icon_1");
		host.Execute("tap TackleBackButton");
		host.Execute("wait 0.5");
		// mState reads Close once the close animation has ended.
		Assert.Equal("Close", Commands.Get("TackleEquipWindow", "mState"));

		// A fresh SaveData loaded from disk shows the choice was written to the file.
		SaveData saved = new SaveData();
		saved.Load();
		Assert.Equal(TackleManager.TackleType.Tackle01, saved.playerData.getEquipTackle());
		Assert.Equal(errors, EngineLoop.Exceptions.Count);
	}

	/// <summary>
	/// The path most tests start from: menu, free fishing, then into the Game scene.
	/// </summary>
	void ToFreeFishing()
	{
		ToMainMenu();
		host.Execute("send GameGUIManager TouchFreeFishing");
		host.Execute("wait 0.5");
		host.Execute("send GameGUIManager PressFishingGo");
		host.Execute("wait 4");
	}

	[Fact]
	public void LureChosenByItsIconIsCastMovedByItsActionsAndBitten()
	{
		ToFreeFishing();
		// ルアーの窓で 0 番 (ペンシル) のアイコンを押して閉じ、投げる
		host.Execute("tap LureOpenButton");
		host.Execute("wait 0.5");
		host.Execute("tap Icon_0");
		host.Execute("tap LureBackButton");
		host.Execute("wait 0.5");
		host.Execute("tap CastingButton");
		host.Execute("wait 4");
		// The icon's choice shows as the equipped lure type and as the cloned lure object.
		Assert.Equal(BassLure.LureType.Pencil, Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure);
		Assert.Equal("gt3_lure00(Clone)", Singleton<PlayerManager>.Instance.CurrentEquipLure.name);
		// 1 番目 (巻く・止める) で寄ってきて止まり、2 番目はルアーの表の 2 番目のアクション (ドッグウォーク) で、
		// そのモーションの分だけ寄ってポーズに移る
		Transform lure = Singleton<PlayerManager>.Instance.SummaryLure.transform;
		// The checks below read the lure coming nearer as z falling.
		float far = lure.position.z;
		host.Execute("tap ActionButton1");
		host.Execute("wait 2");
		Assert.True(lure.position.z < far - 0.5f);
		host.Execute("tap ActionButton1");
		host.Execute("wait 1");
		float stopped = lure.position.z;
		host.Execute("tap ActionButton2");
		Assert.Equal(BassLure.ActionType.DogWalk, Singleton<PlayerManager>.Instance.getLureAction.getCurrentLureAction());
		host.Execute("wait 2");
		Assert.True(lure.position.z < stopped - 0.3f);
		Assert.Equal("posing", Commands.Get("LureAnimController", "CurrnetMotionIndex"));
		// ポーズのまま魚が食い (食わなければ戻して投げ直し、またアクションする)、ファイトでリールのゲージがたまる
		for (int cast = 0; cast < 8 && !Is("FishManager", "IsFighting", "True"); cast++)
		{
			if (cast > 0)
			{
				host.Execute("send RetrieveGUI TouchCastingCancel");
				host.Execute("wait 1");
				host.Execute("tap CastingButton");
				host.Execute("wait 4");
				host.Execute("tap ActionButton2");
			}
			for (int s = 0; s < 60 && !Is("FishManager", "IsFighting", "True"); s++) host.Execute("wait 1");
		}
		Assert.Equal("True", Commands.Get("FishManager", "IsFighting"));
		// The fill of LockOnGauge's child Image is the reel gauge value.
		UnityEngine.UI.Image gauge = UnityEngine.Object.FindObjectOfType<LockOnGauge>().GetComponentInChildren<UnityEngine.UI.Image>();
		// Waits up to 60 seconds for the gauge to fall below full.
		for (int i = 0; i < 30 * 60 && gauge.fillAmount >= 1f; i++) EngineLoop.Step();
		Assert.True(gauge.fillAmount < 1f);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void PadTouchMovesTheBoatForwardAndTurnsIt()
	{
		ToFreeFishing();
		Transform boat = UnityEngine.Object.FindObjectOfType<Boat>().transform;
		// Position and heading are taken before the pad is touched.
		Vector3 start = boat.position;
		float heading = boat.eulerAngles.y;
		// パッドの中心 (640 360) の上に触れると前へ進み、離すと惰性で進んで止まる
		host.Execute("touch 640 470");
		host.Execute("wait 2");
		host.Execute("release");
		host.Execute("wait 3");
		// Progress is measured along -forward, more than 3 units.
		Assert.True(Vector3.Dot(boat.position - start, -boat.forward) > 3f);
		// 右に触れると右へ回る (1 秒で 45 度)
		host.Execute("touch 740 360");
		host.Execute("wait 1");
		host.Execute("release");
		// Turning at 45 degrees a second, a one-second touch allows 40 to 50 degrees.
		Assert.InRange(boat.eulerAngles.y - heading, 40f, 50f);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void ItemInTheSaveIsUsedFromTheItemWindowAfterTheGameMenu()
	{
		SaveData save = new SaveData();
		save.Load();
		// Item 6 once and item 9 three times in the save before the game loads it.
		save.playerData.setItemPossessionNum(6, 1);
		save.playerData.setItemPossessionNum(9, 3);
		save.Save();
		ToFreeFishing();
		// ゲームメニューを開いて釣りに戻る
		host.Execute("tap PauseButton");
		Assert.Equal("True", Commands.Get("GameMenuGUI", "GUI.activeSelf"));
		host.Execute("tap GameMenuBackButton");
		Assert.Equal("True", Commands.Get("CastingGUI", "GUI.activeSelf"));
		// 持っていないアイテムは使う窓が開かず、持っているアイテムは使うと一つ減って効果が付き、効果中はその行のボタンが隠れる
		host.Execute("tap ItemButton");
		host.Execute("tap Item02/UseButton");
		// Item 2 is not owned, so no use window opens.
		Assert.Null(GameObject.Find("UseItemWindowGUI"));
		host.Execute("tap Item06/UseButton");
		host.Execute("tap m_UseButton");
		// Using item 6 takes its count from 1 to 0 and sets ItemFlag06.
		Assert.Equal(0, Singleton<GameManager>.Instance.PlayerData.getItemPossessionNum(6));
		Assert.True(Singleton<ItemManager>.Instance.FlagCheck(ItemManager.ItemFlag06));
		// The used row's button is hidden while the effect lasts.
		Assert.Null(GameObject.Find("Item06/UseButton"));
		// コインアップ中は一フレーム後にコインの係数が表の値 (1 より大きい) になる
		EngineLoop.Step();
		Assert.True(Singleton<ItemManager>.Instance.CoinUpCoefficient > 1f, "coin coefficient " + Singleton<ItemManager>.Instance.CoinUpCoefficient);
		host.Execute("tap ItemCloseButton");
		Assert.Null(GameObject.Find("ItemWindowGUI"));
		Assert.NotNull(GameObject.Find("ItemButton"));
		// スタミナ満タン (表の時間が負の、すぐ終わる効果): 投げて減ったスタミナが使うと満ちる
		host.Execute("send CastingGUI startCasting");
		host.Execute("wait 4");
		host.Execute("send RetrieveGUI TouchCastingCancel");
		host.Execute("wait 1");
		Player player = UnityEngine.Object.FindObjectOfType<Player>();
		// Casting has lowered stamina by more than 0.1.
		Assert.True(player.NowStamina < player.MaxStamina - 0.1f);
		host.Execute("tap ItemButton");
		host.Execute("tap Item09/UseButton");
		host.Execute("tap m_UseButton");
		// Item 9 drops from 3 to 2.
		Assert.Equal(2, Singleton<GameManager>.Instance.PlayerData.getItemPossessionNum(9));
		Assert.Equal(player.MaxStamina, player.NowStamina);
		// Its effect has already ended, so no flag is left set.
		Assert.False(Singleton<ItemManager>.Instance.FlagCheck(ItemManager.ItemFlag09));
		Assert.Empty(EngineLoop.Exceptions);
	}
}
