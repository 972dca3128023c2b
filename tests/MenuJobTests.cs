/*
 * Each fact gets a new instance whose constructor clears the local server store and then boots to
 * the main menu. Start can run again mid-test for a second start; the store file survives it while
 * the save file does not. Steps pass through one Commands host as command lines, and values come
 * back from Commands.Get as strings. Outcomes are read from a SaveData loaded fresh from disk, or
 * from the store's JSON file. Save puts other players' records into the store before a ranking
 * screen is opened.
 */
using System.IO;
using System.Reflection;
using NCMB;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The menu jobs from the start (Title, then the main menu), through the host's scene list and commands
// as a player's taps: stage select and course release, the shop, options, the coin bonus by a watched ad,
// the profile's name edit, the coin present, the data takeover and the rankings. What the player gets is
// read back from the save file.
public class MenuJobTests
{
	/// <summary>
	/// There is one host per test instance, and every Run goes through it; TextWriter.Null discards
	/// whatever the commands print.
	/// </summary>
	readonly Commands mHost = new Commands(TextWriter.Null);
	/// <summary>
	/// This is read back as JSON: each class name maps to an array of records.
	/// </summary>
	static readonly string StorePath = Path.Combine(Application.persistentDataPath, "ncmb_local_store.json");

	public MenuJobTests()
	{
		// The store is deleted only here and not in Start, so records written before a second
		// Start are still there afterwards.
		File.Delete(StorePath);
		Start();
	}

	// A start on a fresh data folder (the server's store stays), to the main menu.
	void Start()
	{
		// A second call resets the engine loop and deletes the save file, leaving the GameManager
		// state and save of the first start behind.
		EngineLoop.Reset();
		File.Delete(SaveData.FilePath);
		SceneList.Register();
		SceneManager.Load("Title");
		// The main menu is reached by sending LoadNextScene rather than by the title's tap, with 3
		// seconds of engine time before the test's own steps.
		Run("wait 1", "send GameManager LoadNextScene MainMenu", "wait 3");
	}

	void Run(params string[] lines)
	{
		// Lines run in the order given, each to completion before the next.
		foreach (string line in lines) mHost.Execute(line);
	}

	static SaveData Saved()
	{
		// Each call loads the file afresh, so the result shows what was last written to disk, not
		// the in-memory GameManager state.
		SaveData saved = new SaveData();
		saved.Load();
		return saved;
	}

	// Another player's record, as their game saved it to the server.
	static void Save(string className, params object[] fields)
	{
		NCMBObject obj = new NCMBObject(className);
		// Fields come as name and value pairs: an even index holds a string name and the next
		// index holds its value.
		for (int i = 0; i < fields.Length; i += 2) obj[(string)fields[i]] = fields[i + 1];
		obj.SaveAsync();
		// One engine frame runs after the save before the caller goes on.
		EngineLoop.Step();
	}

	static string Text(string path)
	{
		// GameObject.Find returns null for a missing path, which would make GetComponent throw
		// here.
		return GameObject.Find(path).GetComponent<tk2dTextMesh>().text;
	}

	// 十の位を隠した順位: 一の位は見本の行の二つの桁の位置の間、一の位から 3 割の所 (行のローカルの x)
	static void OnesDigitIsPlacedInTheRow(string prefab, string row)
	{
		Transform log = ((GameObject)Resources.Load("GUI/" + prefab)).transform;
		float tens = log.Find("Rank0").localPosition.x;
		float ones = log.Find("Rank1").localPosition.x;
		// With a worked case, a Rank0 at x 20 and a Rank1 at x 40 give 40 + (20 − 40) × 0.3 = 34.
		// The comparison holds to three decimal places, using the prefab loaded from Resources as
		// the template row.
		Assert.Equal(ones + (tens - ones) * 0.3f, GameObject.Find(row + "/Rank1").transform.localPosition.x, 3);
	}

	[Fact]
	public void FreeFishingFromTheMenuPlaysTheCourseChosenInTheStageSelect()
	{
		// 釣りへ → ステージセレクト (初めての案内が出ていても押せる) → メニューのコース (1) でなくコース 0 → 条件選択 → 釣りへ
		Assert.Equal("HR_01", Commands.Get("GameManager", "mCourseType"));
		Run("send GameGUIManager TouchFreeFishing", "wait 0.5");
		Assert.NotNull(GameObject.Find("StageSelectGUI"));
		Assert.True(Singleton<GameGUIManager>.Instance.GetDirectionActive());
		Run("tap StageIcon0", "wait 0.2");
		Assert.NotNull(GameObject.Find("ConditionSelectGUI"));
		Run("send GameGUIManager PressFishingGo", "wait 3");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		// Course 0 here, against the HR_01 checked before, shows that the stage select's choice is
		// the one played.
		Assert.Equal("0", Commands.Get("StageParent", "mCurrentIndex"));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void StageSelectReleasesALockedCourseForCoinsAndOpensIt()
	{
		// 釣りへ → コースのプレビュー → 戻るとステージセレクトが開く (GameGUIManager.Start)
		Run("send GameGUIManager TouchFreeFishing", "wait 0.5", "send PreviewMenuManager Push_ThunderRake", "wait 2",
			"send GameManager LoadNextScene MainMenu", "wait 2");
		// Exceptions raised during the preview round trip are counted here, so only later ones
		// fail the test at the end.
		int errors = EngineLoop.Exceptions.Count;
		Assert.Equal("FreeFishing", Commands.Get("GameManager", "GameStatus"));
		Assert.NotNull(GameObject.Find("StageSelectGUI"));

		// レベル 3 のコースは Lv1 では閉じている: 押すと解放の窓、900 コインで開けて保存
		Run("tap StageIcon2/Lock");
		Assert.NotNull(GameObject.Find("CourseReleaseGUI"));
		Run("send CourseReleaseGUI PressReleaseButton", "send CourseReleaseGUI CloseReleaseEndGUI", "tap StageIcon2", "wait 0.2");
		// The starting 3000 coins less the 900 paid gives 2100.
		Assert.Equal(2100, Saved().playerData.Money);
		// Index 2 is the third course, the one under StageIcon2.
		Assert.True(Saved().courseRelease.CourseReleaseFlag[2]);
		Assert.Equal("HR_02", Commands.Get("GameManager", "mCourseType"));
		Assert.NotNull(GameObject.Find("ConditionSelectGUI"));
		// Choosing the course moves on to condition select and takes the stage select away.
		Assert.Null(GameObject.Find("StageSelectGUI"));
		Assert.Equal(errors, EngineLoop.Exceptions.Count);
	}

	[Fact]
	public void MissionRingChoosesTheSecondMissionOnceTheFirstIsCleared()
	{
		// 最初のミッションを星二つでクリアしたプレイヤー (ミッションに入ると二つ目が開く)
		Singleton<GameManager>.Instance.setStarNum(GameManager.CourseType.HR_00, 0, 2);
		// ミッション → コースのプレビュー → 戻るとミッションのステージセレクト、コースを押すとミッションの画面と輪
		Run("send GameGUIManager TouchMission", "wait 0.5", "send PreviewMenuManager Push_ThunderRake", "wait 2",
			"send GameManager LoadNextScene MainMenu", "wait 2");
		Assert.NotNull(GameObject.Find("MissionStageSelectGUI"));
		Run("tap StageIcon0", "wait 0.5");
		// The first icon opens the mission ring on mission 0.
		Assert.Equal("0", Commands.Get("GameManager", "MissionNum"));
		// 輪のボタン (見本の複製) はどれも、そのミッションの初クリアのコインを出す
		foreach (MissionInfoSetting info in GameObject.Find("MissionRotationGUI").GetComponentsInChildren<MissionInfoSetting>())
		{
			// The coin text is a private field, so it is read by reflection from each button in
			// the ring.
			UnityEngine.UI.Text coin = (UnityEngine.UI.Text)typeof(MissionInfoSetting).GetField("m_FirstClearCoinText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(info);
			Assert.Equal(Singleton<GameManager>.Instance.GetMissionInfo(info.MissionIndex).CoinNum.ToString(), coin.text);
		}
		// 左へスワイプすると一つ回って二つ目 (開いている)、もう一つで三つ目 (閉じている: 鍵が出る)、右へ戻して釣りへ
		string[] left = { "touch 900 400", "touch 400 400", "wait 0.2", "release", "wait 0.5" };
		Run(left);
		Assert.Equal("1", Commands.Get("GameManager", "MissionNum"));
		Assert.Null(GameObject.Find("LockGoFishingButton"));
		Run(left);
		Assert.Equal("2", Commands.Get("GameManager", "MissionNum"));
		Assert.NotNull(GameObject.Find("LockGoFishingButton"));
		// This swipe runs the other way, from x 400 to 900, and turns the ring back to mission 1,
		// which the end of the test checks.
		Run("touch 400 400", "touch 900 400", "wait 0.2", "release", "wait 0.5");
		// ミッションの画面から開いたランキングを閉じると、ミッションの画面に戻る
		Run("send GameGUIManager OpenMissionRankingToMissionSelect", "wait 1", "send MissionRankingGUI CloseMissionRanking");
		Run("tap MissionGoFishingButton", "wait 3");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal("1", Commands.Get("GameManager", "MissionNum"));
		Assert.Equal("Mission", Commands.Get("GameManager", "GameStatus"));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void PreviewCastsAndRetrievesByItselfAndReturnsToTheMissionStageSelectWithTheUpgradeOffer()
	{
		// ミッションのステージセレクトからコースのプレビュー: ひとりでに投げて巻く
		Run("send GameGUIManager TouchMission", "wait 0.5", "send PreviewMenuManager Push_CircleRake", "wait 6");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		// WaitRitriave is the phase name as the Player reports it.
		Assert.Equal("WaitRitriave", Commands.Get("Player", "CurrentPhase"));
		// A lure beyond z 10 is taken as sign that the cast went out.
		Assert.True(Object.FindObjectOfType<BassLure>().transform.position.z > 10f);
		// 糸が巻き終わると自分で終わり、ミッションのステージセレクトへ戻って、買っていないプレイヤーにアップグレードを出す
		Run("wait 40");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Equal("Mission", Commands.Get("GameManager", "GameStatus"));
		Assert.NotNull(GameObject.Find("MissionStageSelectGUI"));
		Assert.NotNull(GameObject.Find("mUpgrade"));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void ShopSellsABoatALureAndClothesForCoins()
	{
		Run("send MainMenuGUI moveShopScene", "wait 3");
		Assert.Equal("Shop", SceneManager.GetActiveScene().name);
		// The lure count before buying is read first, so the check at the end is relative to it.
		int lureOwned = Saved().playerData.getLureOwned(2);

		// ボート 1 (1000): 試乗して買う
		Run("send ShopGUIManager OpenShopCategory1", "send BoatPurchaseGUI PressedTestdriveButton 1",
			"send BoatPurchaseGUI PressedPurchaseButton 1", "send BoatPurchaseDialogGUI PressPurchaseButton");
		// ルアー 2 (500 で 5 個)、持っているルアー 4 は窓に出る Lv1 の強化の値 (100)
		Run("send ShopGUIManager OpenShopCategory2", "tap LureList2/StrengthButton", "send LureStrengtheningDialogGUI PressedLureStrengtheningButton",
			"tap LureStrengtheningGUI/m_LureStrengtheningEndDialogGUI/CloseButton", "tap LureList4/StrengthButton");
		Assert.Equal("100", Commands.Get("LureStrengtheningDialogGUI", "m_LurePurchaseNum.text"));
		Run("send LureStrengtheningDialogGUI PressedLureStrengtheningButton", "tap LureStrengtheningGUI/m_LureStrengtheningEndDialogGUI/CloseButton");
		// 服 2 (1000): 試着して買う
		Run("send ShopGUIManager OpenShopCategory4", "tap Clothes02/TryonButton", "tap Clothes02/PurchaseButton",
			"send ClothesPurchaseGUI PressPurchaseButton", "wait 0.2");

		SaveData saved = Saved();
		// Worked through: 3000 less the boat's 1000, lure 2's 500, lure 4's strengthening 100 and
		// the clothes' 1000 leaves 400.
		Assert.Equal(400, saved.playerData.Money);
		Assert.True(saved.playerData.getBoatPurchased(BoatManager.BoatType.Boat01));
		// Buying the boat also equips it.
		Assert.Equal(BoatManager.BoatType.Boat01, saved.playerData.getEquipBoat());
		Assert.Equal(lureOwned + 5, saved.playerData.getLureOwned(2));
		Assert.True(saved.playerData.getClothesPurchased(2));
		Assert.Equal(2, saved.playerData.getEquipClothes());

		Run("send ShopGUIManager ReturnMainMenu", "wait 3");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void OptionsSaveAndApplyVolumesAndVibration()
	{
		// set_value reaches the sliders' value setter directly, as though they had been dragged.
		Run("send MainMenuGUI openOptionGUI", "wait 0.2", "send SliderBGM set_value 0.25", "send SliderSE set_value 0.5",
			"tap VibrationOffButton", "wait 0.2");
		Assert.Equal("0.25", Commands.Get("SoundManager", "BGMVolume"));
		Assert.Equal("0.5", Commands.Get("SoundManager", "SEVolume"));
		// 言語ごとの表示: 日本語の端末では日本語の方だけ
		Assert.NotNull(GameObject.Find("Title_jp"));
		Assert.Null(GameObject.Find("Title_en"));

		Run("send OptionGUI closeOptionGUI", "wait 0.2");
		SaveData saved = Saved();
		// The sliders' 0.25 and 0.5 are stored in the save as 25 and 50.
		Assert.Equal(25, saved.systemData.BGMVolume);
		Assert.Equal(50, saved.systemData.SEVolume);
		// The vibration off tap is saved when the option window closes.
		Assert.False(saved.systemData.IsVibration);
		Assert.Equal("MainMenu", Commands.Get("GameManager", "GameStatus"));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void CoinBonusByAWatchedAdAddsTheCoinsItLandsOnToTheSave()
	{
		// 広告が読めるとメインメニューに動画のボタンが出る: 見終わるとくじが回り、止まった枚数が保存される
		Assert.Equal("True", Commands.Get("CoinBonusGUI", "m_RewardButton.gameObject.activeInHierarchy"));
		int money = Saved().playerData.Money;
		Run("tap CoinBonusButton", "wait 3");
		// The count the draw landed on is read from the window's text and added to the balance
		// read before the tap.
		int coin = int.Parse(Commands.Get("CoinBonusGUI", "m_CoinText.text"));
		Assert.True(coin > 0);
		Assert.Equal(money + coin, Saved().playerData.Money);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void ProfileNameEditSavesACleanNameAndRefusesABannedOne()
	{
		// EndEdit hands the text field a finished edit, here a name with a space.
		Run("send MainMenuGUI openProfileGUI", "wait 0.5", "send m_TextInput EndEdit Angler Joe");
		Assert.Equal("Angler Joe", Saved().playerData.Name);
		// A refused name leaves both the save and the shown name as they were.
		Run("send m_TextInput EndEdit ばかもの", "wait 0.2");
		Assert.Equal("Angler Joe", Saved().playerData.Name);
		Assert.Equal("Angler Joe", Commands.Get("ProfileGUI", "m_PlayerName.text"));

		// 次のメインメニューでプロフィールがサーバーに送られる
		Run("send ProfileGUI closeRectangle", "send MainMenuGUI moveShopScene", "wait 3", "send ShopGUIManager ReturnMainMenu", "wait 3");
		// The shop round trip brings the main menu back, and then the store file holds the profile
		// record with the new name.
		Assert.Equal("Angler Joe", (string)JObject.Parse(File.ReadAllText(StorePath))["ProfileData"][0]["PlayerName"]);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void ShopSellsItemsAndFacesAndEveryWindowCloses()
	{
		Run("send MainMenuGUI moveShopScene", "wait 3");
		// アイテム 5 (500): 買うと使う窓が開き、閉じる
		Run("tap Item05/PurchaseButton", "tap m_PurchaseButton");
		Assert.NotNull(GameObject.Find("UseItemWindowGUI"));
		// Closing the use window is needed before the next category's buttons are tapped.
		Run("tap UseItemWindowGUI/CloseButton");
		// 顔 4 (2000): 試着して買うと着ている。買った後の窓を閉じる
		Run("send ShopGUIManager OpenShopCategory3", "tap Face04/TryonButton");
		// Trying on sets TryonFace before any purchase.
		Assert.Equal("4", Commands.Get("ShopGUIManager", "TryonFace"));
		Run("tap Face04/PurchaseButton", "tap FaceShopGUI/m_PurchaseDialog/BuyButton", "tap FaceShopGUI/m_PurchaseEndDialog/CloseButton");
		// 残り 500: アイテム 9 (100 で 3 個) は買え、アイテム 5 はコイン不足の窓で断られ、その窓を閉じる
		Run("send ShopGUIManager OpenShopCategory0", "tap Item09/PurchaseButton", "tap m_PurchaseButton", "tap UseItemWindowGUI/CloseButton",
			"tap Item05/PurchaseButton", "tap m_PurchaseButton");
		Assert.NotNull(GameObject.Find("m_CoinShortageGUI"));
		Run("tap m_CoinShortageGUI/CloseButton");
		// After each close, none of the shop's windows is left in the scene.
		foreach (string window in new[] { "UseItemWindowGUI", "PurchaseWindowGUI", "m_CoinShortageGUI", "m_PurchaseDialog", "m_PurchaseEndDialog" })
		{
			Assert.Null(GameObject.Find(window));
		}

		Run("send ShopGUIManager ReturnMainMenu", "wait 3");
		SaveData saved = Saved();
		// Worked through: 3000 less item 5's 500, face 4's 2000 and item 9's 100 leaves 400. That
		// is too little for a second item 5, so its count stays 1.
		Assert.Equal(400, saved.playerData.Money);
		Assert.Equal(1, saved.playerData.getItemPossessionNum(5));
		Assert.Equal(3, saved.playerData.getItemPossessionNum(9));
		Assert.True(saved.playerData.getFacePurchased(4));
		Assert.Equal(4, saved.playerData.getEquipFace());
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void LockedMissionRefusesTheGoButtonsTapAndTheLocksAdOpensIt()
	{
		// 最初のミッションをクリアしていないプレイヤー: 輪を一つ回すと二つ目 (閉じている: 鍵が釣りへのボタンを覆う)
		Run("send GameGUIManager TouchMission", "wait 0.5", "send PreviewMenuManager Push_ThunderRake", "wait 2",
			"send GameManager LoadNextScene MainMenu", "wait 2", "tap StageIcon0", "wait 0.5",
			"touch 900 400", "touch 400 400", "wait 0.2", "release", "wait 0.5");
		GameManager gm = Singleton<GameManager>.Instance;
		Assert.Equal(1, gm.MissionNum);
		// Before the tap, mission 1 of the chosen course is not released.
		Assert.False(gm.isCourseRelease(gm.getCourseType(), 1));
		// 釣りへのタップは手前の鍵が受け、始まらない。鍵の動画を見終わるとミッションが開く
		Run("tap MissionGoFishingButton", "wait 1");
		// The scene is still MainMenu, so the tap on the go button started no stage.
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.True(gm.isCourseRelease(gm.getCourseType(), 1));
		Assert.Null(GameObject.Find("LockGoFishingButton"));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void CoinPresentIsPaidOnceAndClosesItsWindow()
	{
		// サーバーの一括配布が前の値と違う時に NCMBEventManager がすること: メニューが窓を開く
		GameManager gm = Singleton<GameManager>.Instance;
		// The present's value and its flag are set together; the menu checks the flag within the
		// half second that follows.
		gm.PlayerData.AllCoinPresent = 700;
		gm.AllCoinPresentFlag = true;
		Run("wait 0.5");
		Assert.Equal("700", Commands.Get("CoinPresentGUI", "m_CoinNum.text"));
		Run("tap PresentReceiveButton", "wait 0.5");
		Assert.Null(GameObject.Find("CoinPresentGUI"));
		// Receiving clears the flag, so the present is not shown again.
		Assert.False(gm.AllCoinPresentFlag);
		// The starting 3000 plus the 700 present gives 3700.
		Assert.Equal(3700, Saved().playerData.Money);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void TakeoverIdAndPasswordTakeTheSaveOverOnAFreshStart()
	{
		// 大物の記録 (シイラ 95.5 cm) と VS の星 (コース 1 の三つ目に 3 つ) のあるセーブ
		Singleton<GameManager>.Instance.setVSStarNum(GameManager.CourseType.HR_01, 2, 3);
		Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList[0].Fish = FishManager.FishType.MahiMahi;
		Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList[0].FishLength = 95.5f;
		Run("send MainMenuGUI openProfileGUI", "wait 0.5", "send m_TextInput EndEdit Angler Joe", "send ProfileGUI closeRectangle",
			"send MainMenuGUI openOptionGUI", "tap DataTakeoverButton", "tap TakeoverIssueButton", "wait 0.5");
		// The id, the password and the profile id are taken before Start deletes the save, so they
		// can be typed and compared on the second start.
		string id = Commands.Get("DataTakeoverGUI", "m_IdText.text");
		string password = Commands.Get("DataTakeoverGUI", "m_PasswordText.text");
		string profileId = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
		Run("tap m_SaveEndGUI/OkButton", "tap TakeoverCloseButton");
		Assert.NotNull(GameObject.Find("OptionGUI"));

		// 新しい端末: 違うパスワードは断られ、正しいもので預けたセーブになる
		Start();
		Assert.NotEqual("Angler Joe", Saved().playerData.Name);
		Run("send MainMenuGUI openOptionGUI", "tap DataTakeoverButton", "send DataTakeoverGUI EndEditId " + id,
			"send DataTakeoverGUI EndEditPassword x" + password, "tap TakeoverReceiveButton", "wait 0.5");
		Assert.NotNull(GameObject.Find("m_ErrorGUI"));
		Run("tap m_ErrorGUI/OkButton", "send DataTakeoverGUI EndEditPassword " + password, "tap TakeoverReceiveButton", "wait 0.5");
		Assert.NotNull(GameObject.Find("m_ReceiveEndGUI"));
		Run("tap m_ReceiveEndGUI/OkButton", "tap TakeoverCloseButton");
		Assert.NotNull(GameObject.Find("OptionGUI"));
		Assert.Equal("Angler Joe", Saved().playerData.Name);
		// The taken-over save carries the first start's profile id.
		Assert.Equal(profileId, Saved().m_NiftyCloud.ProfileId);
		// 大物の記録は同じ魚で戻る。VS の星は VS に戻り、ミッションの星にはならない
		Assert.Equal(FishManager.FishType.MahiMahi, Saved().playerData.FishSizeRankingList[0].Fish);
		Assert.Equal(3, Saved().vsData.getStarNum(GameManager.CourseType.HR_01, 2));
		Assert.Equal(0, Saved().missionData.getStarNum(GameManager.CourseType.HR_01, 2));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void ExpSmbAndBigFishRankingsShowTheStoreRows()
	{
		for (int i = 0; i < 3; i++)
		{
			// The values fall as i rises, so Rival0 leads every ranking and Rival2 comes last,
			// which the row checks below rely on.
			Save("ProfileData", "PlayerName", "Rival" + i, "Exp", 5000 - 1000 * i, "FishDataSMB", (3 - i) * 10000000L + 2500,
				"VSRankingData", (300 - 10 * i) * Bass3Define.MissionRankingSortNum + 5);
			// FishKind 5 matches the FishKindIcon5 tapped later for the big fish ranking.
			Save("WeeklyFishData", "PlayerName", "Rival" + i, "FishKind", 5, "AllFishData", (300 - 10 * i) * 100000L + 5000);
		}
		Run("send GameGUIManager TouchLeaderBoardIcon", "wait 1", "send GameGUIManager OpenExpRanking", "wait 1", "send ExpRankingGUI OpenAllRanking");
		Assert.Equal("Rival0", Text("AllExpRankingLog0/Name"));
		Assert.Equal("Rival2", Text("AllExpRankingLog2/Name"));
		Run("send ExpRankingGUI closeRectangle", "send GameGUIManager OpenSMBMonsterRanking", "wait 1");
		Assert.Equal("Rival1", GameObject.Find("SMBMonsterRankingLog1/Name").GetComponent<UnityEngine.UI.Text>().text);
		// 記録の無い自分の行を飛ばしても、取得した件数の先の空きの欄は行にしない
		Assert.Null(GameObject.Find("SMBMonsterRankingLog3"));
		// 十の位の無い順位の一の位は、行の中の桁の位置 (ローカル) から置かれる
		OnesDigitIsPlacedInTheRow("SMBMonsterRankingLog", "SMBMonsterRankingLog1");
		// 行を押すとその人のプロフィール、閉じるとランキングに戻る
		Run("tap SMBMonsterRankingLog1/Frame");
		// Tapping a row opens the profile for that row's player.
		Assert.Equal("Rival1", Commands.Get("ProfileGUI", "m_RankingName"));
		Run("send ProfileGUI closeProfileGUI");
		// Closing the profile shows the ranking's parent again.
		Assert.Equal("True", Commands.Get("SMBMonsterRankingGUI", "mParent.activeSelf"));
		// その後で自分の欄を押すと、自分の名前のプロフィール (閉じた人の名前は残らない)
		Run("send SMBMonsterRankingGUI TouchRanker25");
		Assert.Equal(Singleton<GameManager>.Instance.PlayerData.Name, Commands.Get("ProfileGUI", "m_PlayerName.text"));
		Run("send ProfileGUI closeProfileGUI");
		Run("send SMBMonsterRankingGUI closeRectangle");
		// Closing the ranking returns to the leaderboard index.
		Assert.Equal("True", Commands.Get("GameGUIManager", "m_LeaderBoardIndexGUI.activeSelf"));
		Run("send GameGUIManager OpenVSRanking", "wait 1");
		OnesDigitIsPlacedInTheRow("TotalMissionRankingLog", "TotalMissionRankingLog1");
		Run("send m_MatchPlayRankingGUI CloseMissionRanking", "send GameGUIManager OpenSelectFishKindGUI", "tap FishKindIcon5", "wait 1",
			"send BigFishRankingGUI OpenAllRanking");
		Assert.Equal("Rival0", Text("BigFishAllRankingLog0/Name"));
		// The row at index 2 shows rank 3, one more than its index.
		Assert.Equal("3", Text("BigFishAllRankingLog2/Rank"));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void TapOnAnExpRankingRowPastTheFirstOpensThatRivalsProfile()
	{
		// 五人の記録: 全期間の経験値と、今日の曜日の週の値 (週番号 × offsetWeeklyExp + 今週の経験値)
		int day = Singleton<NCMBEventManager>.Instance.EventCourseDay;
		for (int i = 0; i < 5; i++)
		{
			Save("ProfileData", "PlayerName", "Rival" + i, "Exp", 5000 - 1000 * i,
				"WeeklySort" + (day % Bass3Define.Weekly).ToString("D2"), day / Bass3Define.Weekly * Bass3Define.offsetWeeklyExp + 500 - 100 * i);
		}
		// Row 3, the fourth, belongs to Rival3, so rows after the first open the right rival.
		Run("send GameGUIManager OpenExpRanking", "wait 1", "tap WeeklyExpRankingLog3/Frame");
		Assert.Equal("Rival3", Commands.Get("ProfileGUI", "m_RankingName"));
		// The all-time list is opened from the same screen, and its row 4 gives Rival4.
		Run("send ProfileGUI closeProfileGUI", "send ExpRankingGUI OpenAllRanking", "tap AllExpRankingLog4/Frame");
		Assert.Equal("Rival4", Commands.Get("ProfileGUI", "m_RankingName"));
		Assert.Empty(EngineLoop.Exceptions);
	}
}
