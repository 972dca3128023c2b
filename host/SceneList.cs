// The host's scene list: what each scene of the game holds, built when SceneManager loads it. Each builder
// makes the scene's named objects with the game's components, links the objects that several scripts share,
// switches off the windows that their screens open later, and sets the array lengths and the few inspector
// values the code reads. The scene loader fills every serialized field still empty afterwards (a child named
// after the field, or Resources/Settings/<Type>.json), then runs Awake and OnEnable in the order added.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Static registry of per-scene builders. Register fills SceneManager.Builders, and each builder
/// makes one scene's objects through the private tools at the bottom of the class. Those tools are
/// Obj, Off, Button, Link, Set, Hide, Get, Child, Many and Rows, and every field they touch is
/// reached by name through reflection. Any renamed field in a game script therefore surfaces as an
/// ArgumentException from Field or Owner when the scene loads.
/// </summary>
public static class SceneList
{
	/// <summary>
	/// Must run before the first SceneManager.LoadScene call, because loading looks its builder up
	/// by scene name. Program.Main calls it first for that reason. Running it again only overwrites
	/// the same six keys with the same delegates.
	/// </summary>
	public static void Register()
	{
		// Keys are scene names as passed to SceneManager.LoadScene; the values are the static
		// builder methods below, stored as delegates.
		SceneManager.Builders["Title"] = Title;
		// MainMenu is registered under two keys. A load of either "MainMenu" or "StageSelect"
		// builds the identical object tree.
		SceneManager.Builders["MainMenu"] = MainMenu;
		// The stage select is the main menu's own screen: GameGUIManager opens it from GameStatus.
		SceneManager.Builders["StageSelect"] = MainMenu;
		// Shop, Game and Demo each call Common first, as Title and MainMenu do, so every scene
		// starts with the same debug holders, GUI camera and, if needed, managers.
		SceneManager.Builders["Shop"] = Shop;
		SceneManager.Builders["Game"] = Game;
		// Demo has no MenuStage or PlayerStage. Its boats and bodies are built inside the builder
		// itself.
		SceneManager.Builders["Demo"] = Demo;
	}

	// ---------------------------------------------------------------- scenes

	/// Every scene: the debug and settings holders, the 2D GUI camera, and (started in this scene) the
	/// managers that the first scene leaves alive.
	static void Common()
	{
		// DebugManager and DefineTable come first in every scene, so their Awake runs before that
		// of any manager or screen added after them.
		Obj("DebugManager", null, typeof(DebugManager));
		Obj("DefineTable", null, typeof(DefineTable));
		// The GUI camera is a plain root named "GUICamera". Game later finds it with
		// GameObject.Find by this exact name and hangs InGameGUIManager under it.
		GameObject cam = Obj("GUICamera", null, typeof(Camera), typeof(tk2dCamera));
		// カメラは 2D の GUI (z = 0) の手前: タッチの光線は手前の当たり判定に当たる (カメラの子の GUI はカメラと同じ面)
		cam.transform.position = new Vector3(0f, 0f, -10f);
		// 2D の GUI は正射影 (画面中央が原点、基準解像度のピクセル)
		cam.GetComponent<Camera>().orthographic = true;
		// An orthographic size is half the visible height in world units. Half the native height
		// therefore makes one world unit equal one native pixel, which is why the GUI positions
		// and collider sizes elsewhere are written in pixels.
		cam.GetComponent<Camera>().orthographicSize = Bass3Define.OriginalHeight / 2f;
		// The cast to int matches the field as it is filled here. Set would otherwise pass the
		// float through System.Convert.ChangeType, which gives the same value.
		Set(cam.GetComponent<tk2dCamera>(), "nativeResolutionWidth", (int)Bass3Define.OriginalWidth);
		Set(cam.GetComponent<tk2dCamera>(), "nativeResolutionHeight", (int)Bass3Define.OriginalHeight);
		// The managers are built only when no GameManager exists yet. On the first scene this
		// creates them. A later scene load finds the GameManager the first scene kept alive and
		// adds nothing, so no second copy of any manager appears.
		if (UnityEngine.Object.FindObjectOfType<GameManager>() == null) Managers();
	}

	/// The managers that keep themselves with DontDestroyOnLoad, each its own root, in Awake order:
	/// sound, fade and backend before GameManager, whose Awake uses them.
	static void Managers()
	{
		// LanguageManager is the first manager added, so its Awake runs before those of the sound,
		// fade and GameManager objects below.
		Obj("LanguageManager", null, typeof(LanguageManager));
		// Sounds turns the sixteen names into entries. Names with a leading "+" become one-shots
		// and the others loop, so for example bgmMenu loops and +seButton plays once.
		Set(Obj("SoundManager", null, typeof(SoundManager)).GetComponent<SoundManager>(), "infos", Sounds(
			"bgmMenu", "bgmFishing", "bgmUnder", "+jingFail", "+jingSucceed", "seBoatmove", "+seBoatstart", "+seButton",
			"+seCancel", "+seCasting", "+seDogwalk", "seElectricCurrent", "+seFishsplash", "+seHopping", "+seLure", "seReel"));
		// Fade gets two switched-off MeshRenderer children. Link passes each child object, and
		// Set's conversion hands the field the MeshRenderer when the field is typed that way.
		GameObject fade = Obj("Fade", null, typeof(Fade));
		// Off creates the child first, and Link then sets it. Hide is not needed because the field
		// is filled directly.
		Link(fade, "filter", Off("Filter", fade, typeof(MeshRenderer)));
		Link(fade, "m_WhiteFilter", Off("WhiteFilter", fade, typeof(MeshRenderer)));
		// EventManager goes in before the network-related managers and GameManager, keeping the
		// Awake order the method summary asks for.
		Obj("EventManager", null, typeof(EventManager));
		// The three children are built switched off and linked at once, so the manager can show
		// and hide them itself later.
		GameObject ncmb = Obj("NCMBEventManager", null, typeof(NCMBEventManager));
		Link(ncmb, "connectingObj", Off("Connecting", ncmb, typeof(tk2dSprite)));
		Link(ncmb, "LoadObj", Off("Loading", ncmb, typeof(tk2dSprite)));
		Link(ncmb, "errorWindow", Off("NetworkErrorDialog", ncmb, typeof(NetworkErrorDialog)));
		// Two more persistent managers follow. Both come before GameManagerObject, so both exist
		// when GameManager's Awake runs.
		Obj("NCMBReplayDataManager", null, typeof(NCMBReplayDataManager));
		Obj("AdmobRewardManager", null, typeof(AdmobRewardManager));
		// GameManager is built by its own helper, which also fills its inspector tables. It comes
		// after sound, fade and the event and backend managers, as the summary of Managers
		// requires.
		GameManagerObject();
		// AppInitFishPoint is the last manager added, so its Awake sees an already awake
		// GameManager.
		Obj("AppInitFishPoint", null, typeof(AppInitFishPoint));
	}

	/// GameManager with the tables it holds in the inspector.
	static void GameManagerObject()
	{
		// Every table below is either a child of this object or a field on its GameManager.
		// EventScreens later reads m_EventInfoTable back from it through
		// FindObjectOfType<GameManager>.
		GameObject go = Obj("GameManager", null, typeof(GameManager));
		GameManager gm = go.GetComponent<GameManager>();
		// One MissionInfoReleaseTbl per course. CourseType.Num is the count of courses, so the
		// tables are indexed by course.
		int courses = (int)GameManager.CourseType.Num;
		// ミッション解放: 1 つ目は最初から、以後は前のミッションをクリアすると開く (VS は 6 行を読む)
		MissionInfoReleaseTbl[] release = Many<MissionInfoReleaseTbl>(go, "MissionInfoRelease", courses);
		// Every course gets the same release chain. Row i opens after mission i-1 is cleared.
		foreach (MissionInfoReleaseTbl tbl in release)
		{
			// Tracing the lambda: row 0 gives NoneRelease, MissionCrearNo 0, CrearNum 0 and
			// PointNo 1. Row 3 gives CrearNumRelease, MissionCrearNo 2, CrearNum 3 and PointNo 4.
			// Math.Max keeps row 0's MissionCrearNo at 0 instead of -1.
			Rows(tbl, "m_MissionInfo", Bass3Define.MissionMaxNum, i => new object[] {
				"missionType", i == 0 ? GameManager.MissionReleaseType.NoneRelease : GameManager.MissionReleaseType.CrearNumRelease,
				"MissionCrearNo", Math.Max(i - 1, 0), "CrearNum", i, "PointNo", i + 1 });
		}
		// The array passes through Set unchanged when the field's type is already
		// MissionInfoReleaseTbl[]. Otherwise Convert rebuilds it element by element.
		Set(gm, "m_MissionInfoRelease", release);
		// Passing null for values gives BoatNum (six) rows, each left at its default field values.
		Rows(Child<BoatInfoTbl>(gm, "m_BoatInfoTbl"), "m_BoatInfo", BoatNum, null);
		// トーナメント: 29 の時間帯 (朝から夕方) と 10 の大会 (二つのコースで、そのコースの魚を狙う)
		TournamentConditionInfoTbl condition = Obj("TournamentConditionInfo", go, typeof(TournamentConditionInfoTbl)).GetComponent<TournamentConditionInfoTbl>();
		// Start and end hours repeat every six rows. Row 0 runs 6:00 to 12:00, row 5 runs 11:00 to
		// 17:00, and row 6 is 6:00 to 12:00 again, across all 29 rows.
		Rows(condition, "m_TournamentConditionInfo", 29, i => new object[] {
			"startTimeHour", 6 + i % 6, "startTimeMinute", 0, "endTimeHour", 12 + i % 6, "endTimeMinute", 0 });
		// GameManager takes an array of condition tables; this scene holds exactly one.
		Set(gm, "m_TournamentConditionInfo", new[] { condition });
		// The tournament rows draw their target fish from the MapInfo asset, so that asset must
		// load here.
		TournamentDataTbl data = Obj("TournamentData", go, typeof(TournamentDataTbl)).GetComponent<TournamentDataTbl>();
		// MapInfo supplies each course's fish kinds. FishingPoints and NpcTables load the same
		// asset again for their own use.
		MapExcelData map = Resources.Load<MapExcelData>("Data/MapInfo");
		// Row i alternates courses with i % 2, cycles conditions with i % 3, and picks FishType[i
		// / 2 % 4]. Row 5 is course 1, condition 2 and that course's third kind. Indexes up to 3
		// are read, so each of the first two free maps needs at least four kinds or this throws.
		Rows(data, "m_TournamentData", 10, i => new object[] {
			"course", (GameManager.CourseType)(i % 2), "condition", (GameManager.TournamentConditionType)(i % 3),
			"target", new[] { map.MapInfo[0].FreeMap[i % 2].FishType[i / 2 % 4] }, "lureCondition", GameManager.LureConditionType.ALL,
			"KeeperSize_cm", 30f });
		// As with the condition tables, a single data table is wrapped in a one-element array.
		Set(gm, "m_TournamentDataTbl", new[] { data });
		// Ten NPC tables, each a child named TournamentNpcData0 to TournamentNpcData9 of the
		// GameManager object.
		TournamentNpcDataTbl[] npc = Many<TournamentNpcDataTbl>(go, "TournamentNpcData", 10);
		for (int t = 0; t < npc.Length; t++)
		{
			// Rows calls the lambda during this same iteration, so `table` holds the index of the
			// table being filled.
			int table = t;
			// Table 2, row 3 traces to name NPC24, face 3 % FaceTypeNum, body 5 % ClothesTypeNum,
			// boat 3, level 16, and catches seeded with 5. Names run NPC1 to NPC100 across the
			// hundred rows.
			Rows(npc[t], "m_TournamentNpcData", 10, i => new object[] {
				"mPlayerName", "NPC" + (table * 10 + i + 1), "mAvatarFace", i % Bass3Define.FaceTypeNum,
				"mAvatarBody", (i + table) % Bass3Define.ClothesTypeNum, "mAvatarBoat", i % BoatNum, "mPlayerLv", 1 + i * 5,
				"mTournamentNpcFishData", NpcCatches(table + i) });
		}
		// The field name here has no underscore after the m, unlike its neighbours; Set needs it
		// exactly as the GameManager script declares it.
		Set(gm, "mTournamentNpcDataTbl", npc);
		// ルアーの潜行時間ごとのカメラ切り替え、ルアーごとの射程
		Rows(Child<LureDivingFlameTbl>(gm, "m_LureDivingFlame"), "m_LureFlameInfo", 2, i => new object[] {
			"Flame", 30f + 30f * i, "FlameMinParam", i == 0 ? -1f : 3f, "FlameMaxParam", i == 0 ? 3f : -1f });
		// One default row per lure type. The count follows BassLure.LureType.Num, so adding a lure
		// type adds a row.
		Rows(Child<LureDistanceRangeTbl>(gm, "mLureDistanceRangeTbl"), "m_LureActionInitTbl", (int)BassLure.LureType.Num, null);
		// The camera table is only made to exist, with no rows filled. The scene loader's settings
		// pass can fill its remaining fields.
		Child<CameraSettingParamTbl>(gm, "mCameraSettingParamTbl");
		// イベントの報酬と目標 (GameManager.EventType の順): 順位帯ごと、個人目標 1・5・10 ごと
		Rows(Child<EventInfoTable>(gm, "m_EventInfoTable"), "m_EventInfo", Enum.GetValues(typeof(GameManager.EventType)).Length, i => new object[] {
			"rankReward", new[] { 3000, 2000, 1000, 500, 100 }, "personalGoalNum", new[] { 0, 1, 5, 10 },
			"personalReward", new[] { 100, 300, 500 }, "goalMessageType", 0 });
		// チュートリアル: 岸近くから三つの点をたどってボートを進め、魚は三つの深さに置く
		TutorialInitTbl.TutorialInit tutorial = new TutorialInitTbl.TutorialInit {
			InitPlayerPosX = 0f, InitPlayerPosZ = -5f, InitPlayerAnzleY = 180f, NextStateLength = 3f, angle = 30f, MoveTime = 1f, LureIconMoveTime = 1f,
			AutoMoveCastPointTime = 2f, AutoMoveCastPointSpeed = 1f, AnalogKeyMoveSave = 50f, HandleRestriction = 5f,
			RoutePoint = new[] { new Vector3(0f, 0f, 5f), new Vector3(3f, 0f, 20f), new Vector3(3f, 0f, 35f) },
			FishPointY = new[] { -2f, -3f, -4f } };
		// The tutorial entry is one object. Set replaces the whole field with it after Child makes
		// sure the table exists.
		Set(Child<TutorialInitTbl>(gm, "mTutorialInitTbl"), "m_TutorialInit", tutorial);
		// These two float values are plain inspector numbers on GameManager, set last so they are
		// in place before its Awake.
		Set(gm, "biteDownWaitMax", 2f);
		Set(gm, "levitationLength", 0.5f);
	}

	/// <summary>
	/// Title runs Common before its own objects, so the shared managers are awake before
	/// TitleGameGUI.
	/// </summary>
	static void Title()
	{
		// Common comes first, so the GUI camera and the managers precede every Title object in
		// Awake order.
		Common();
		// The title script is a root. Its restore window is a switched-off child, so the restore
		// window's Awake waits until it is opened.
		GameObject title = Obj("TitleGameGUI", null, typeof(TitleGameGUI));
		GameObject restore = Off("StartRestoreGUI", title, typeof(StartRestoreGUI));
		// MenuStage is built before FirstStart, which looks up "MenuCamera" by name for the
		// first-start shop.
		MenuStage();
		BackKeyWindow();
		// タイトルのボタン: タップで先へ、復元の窓 (はい・いいえ・OK)
		GameObject screen = Obj("TitleGUI", title);
		Link(title, "m_TitleGUI", screen);
		// A tap on StartButton sends TouchTitle to the title object; RestoreButton sends
		// OpenRestore to it.
		Button("StartButton", screen, title, "TouchTitle");
		Button("RestoreButton", screen, title, "OpenRestore");
		Link(title, "m_StartRestoreGUI", restore);
		// Button returns the new object, and Link stores it through Set, so the field receives the
		// object or its component of the field's type.
		Link(restore, "mYesButton", Button("RestoreYesButton", restore, restore, "TouchRestoreYesButton"));
		Link(restore, "mNoButton", Button("RestoreNoButton", restore, restore, "TouchRestoreNoButton"));
		Link(restore, "mOkButton", Button("RestoreOkButton", restore, restore, "TouchRestoreOkButton"));
		// FirstStart runs last because it builds PlayerStage and the name and how-to-play screens
		// that the title's tutorial path reaches.
		FirstStart(title);
	}

	/// A new player's first start in the title: the face and clothes shop (with the shop's try-on holder
	/// and counters), the name, the how-to-play pages, then the title's tutorial start.
	static void FirstStart(GameObject title)
	{
		// The first-start shop is a switched-off root, and the title's m_FirstStartShop field
		// points at it.
		GameObject shop = Off("FirstStartShopGUIManager", null, typeof(FirstStartShopGUIManager));
		Link(title, "m_FirstStartShop", shop);
		FirstStartShopGUIManager manager = shop.GetComponent<FirstStartShopGUIManager>();
		// PlayerStage creates the root named "PlayerManager" that the next step finds by name. The
		// two must stay in this order.
		GameObject boat = PlayerStage();
		// Get returns m_PlayerBodyTrans as a Transform. The body's object is then shared with the
		// shop and later with the name screen.
		GameObject body = Get<Transform>(GameObject.Find("PlayerManager"), "m_PlayerBodyTrans").gameObject;
		Link(shop, "m_Boat", boat);
		Link(shop, "m_Player", body);
		// MenuCamera was made by MenuStage in Title, so Find succeeds only because Title calls
		// MenuStage before FirstStart.
		Link(shop, "m_Main3DCamera", GameObject.Find("MenuCamera"));
		// Two default rows, filled into the table that Child creates when the field is empty.
		Rows(Child<SettingMenuTransTbl>(manager, "m_SettingMenuTransTbl"), "m_SettingMenuTransTbl", 2, null);
		// Many cannot find a RectTransform on a fresh object, so it adds one, which replaces the
		// plain Transform. There is one scroll bar per TitleShopNum entry.
		Set(manager, "m_ScrollBar", Many<RectTransform>(shop, "ScrollBar", (int)GameManager.TitleShopNum.Num));
		// Hide makes a switched-off child for each of the three fields, skipping any field already
		// holding a live object.
		Hide(shop, "m_CoinShortageGUI", "m_PurchaseWarningGUI", "mFacePurchaseGUI");
		// The fast-text button is built active and then switched off. Its object stays linked so
		// the shop can show it later.
		GameObject fast = Button("FastText", shop, shop, "FastTextFilterTouch");
		fast.SetActive(false);
		Link(shop, "m_FastText", fast);
		// 売り場 (TitleShopNum 順): 顔、服 (ショップと同じ窓と行、試着はショップと同じく ShopGUIManager が持つ)
		Obj("ShopGUIManager", shop, typeof(ShopGUIManager));
		// Faces use the same ClothesPurchaseGUI script as clothes. DressCounter tells them apart
		// through m_IsFace.
		GameObject face = Off("FaceShopGUI", shop, typeof(ClothesPurchaseGUI));
		GameObject clothes = Off("ClothesPurchaseGUI", shop, typeof(ClothesPurchaseGUI));
		Set(manager, "m_ShopCategory", new[] { face, clothes });
		// The price table is a child of the first-start shop and is shared by both counters
		// through DressCounter.
		ShopInfoTbl info = Obj("ShopInfoTbl", shop, typeof(ShopInfoTbl)).GetComponent<ShopInfoTbl>();
		ShopPrices(info);
		// Each DressCounter call builds one row per face or clothes type, with the buy dialog and
		// bought window of its counter.
		DressCounter(face, true, info);
		DressCounter(clothes, false, info);
		// コイン不足の窓は売り場の管理のもの (閉じるボタンで閉じる)
		GameObject shortage = Get<Transform>(shop, "m_CoinShortageGUI").gameObject;
		// The close button targets the shop manager, not the window, so closing runs
		// CloseCoinShortageGUI on FirstStartShopGUIManager.
		Button("CloseButton", shortage, shop, "CloseCoinShortageGUI");
		// Both counters share this one shortage window.
		Link(face, "m_CoinShortageGUI", shortage);
		Link(clothes, "m_CoinShortageGUI", shortage);
		// 売り場のボタンと OK (名前の入力へ)
		GameObject menu = Off("FirstStartShopMenuGUI", shop, typeof(FirstStartShopMenuGUI));
		Link(shop, "mShopMenuGUI", menu);
		// Category buttons 0 and 1 send OpenShopCategory0 and OpenShopCategory1 to the shop
		// manager, matching the face-then-clothes order of m_ShopCategory.
		Set(menu.GetComponent<FirstStartShopMenuGUI>(), "m_CategoryIcon", new[] {
			Button("FaceCategoryButton", menu, shop, "OpenShopCategory0"), Button("ClothesCategoryButton", menu, shop, "OpenShopCategory1") });
		// The OK button goes to the menu itself; its field mGameGUI points back at the shop.
		Button("FirstStartOkButton", menu, menu, "TouchOkButton");
		Link(menu, "mGameGUI", shop);
		// 名前: 入力の窓 (OK で説明の頁へ)、頁を送る幕
		GameObject name = Off("NameEditGUI", null, typeof(NameEditGUI));
		Link(menu, "mNameEditGUI", name);
		Link(name, "m_Player", body);
		// The window and its TextInput stay active children, so they show as soon as the name
		// screen is switched on.
		GameObject window = Obj("NameEditWindow", name);
		Link(name, "mNameEditWindow", window);
		Link(name, "mTextInput", Obj("NameInput", window, typeof(TextInput)));
		// A tap on the OK button sends TouchOkButton to the name screen.
		Button("NameOkButton", window, name, "TouchOkButton");
		// The filter button is built and then switched off, like the fast-text button, and linked
		// as mFilter.
		GameObject filter = Button("NameEditFilter", name, name, "TouchFilter");
		filter.SetActive(false);
		Link(name, "mFilter", filter);
		// 操作説明: 頁をめくり、終わるとタイトルのチュートリアルへ (前の画面は無い)
		GameObject how = Obj("HowToPlayGUI", null, typeof(HowToPlayGUI));
		Link(name, "mTitleTutorialGUI", how);
		GameObject pages = Off("HowToPlayWindow", how);
		Link(how, "m_HowToPlayWindow", pages);
		// All three pages send NextHowToPlay to the screen, so each tap turns one page.
		Set(how.GetComponent<HowToPlayGUI>(), "m_HowToPlayObject", new[] {
			Button("HowToPlayPage0", pages, how, "NextHowToPlay"), Button("HowToPlayPage1", pages, how, "NextHowToPlay"), Button("HowToPlayPage2", pages, how, "NextHowToPlay") });
		// None gives a destroyed object, so m_BeforeGUI reads as null to the game yet is not
		// refilled by the scene loader.
		Link(how, "m_BeforeGUI", None());
		// When the pages end, the screen sends the string in m_NextProcessing, StartTutorial, to
		// the title object.
		Link(how, "m_NextProcessingObject", title);
		Set(how.GetComponent<HowToPlayGUI>(), "m_NextProcessing", "StartTutorial");
	}

	/// <summary>
	/// MainMenu also serves the "StageSelect" key. All screen windows are built here, and
	/// GameGUIManager decides which to open.
	/// </summary>
	static void MainMenu()
	{
		// Common first, so the managers and the GUI camera precede GameGUIManager in Awake order.
		Common();
		// GameGUIManager is an active root. Every screen below hangs under it and is mostly
		// switched off.
		GameObject gui = Obj("GameGUIManager", null, typeof(GameGUIManager));
		// 開く画面はすべて隠しておく (GameGUIManager.Start が GameStatus から開く)
		GameObject main = Off("MainMenuGUI", gui, typeof(MainMenuGUI));
		GameObject option = Off("OptionGUI", gui, typeof(OptionGUI));
		GameObject profile = Off("ProfileGUI", gui, typeof(ProfileGUI));
		GameObject tournament = Off("TournamentGUI", gui, typeof(TournamentGUI));
		GameObject mission = Off("MissionGUI", gui, typeof(MissionGUI));
		GameObject vs = Off("MultiPlayGUI", gui, typeof(MultiPlayGUI));
		// The course stage select carries three scripts, while the mission stage select below has
		// only two. The later StageSelctGUI lookup relies on that difference.
		GameObject stageSelect = Off("StageSelectGUI", gui, typeof(StageSelectGUIManager), typeof(RotationGUI_Fly), typeof(StageSelctGUI));
		GameObject missionSelect = Off("MissionStageSelectGUI", gui, typeof(StageSelectGUIManager), typeof(RotationGUI_Fly));
		// The condition-select and leaderboard-index windows are plain switched-off objects with
		// no script of their own.
		GameObject condition = Off("ConditionSelectGUI", gui);
		GameObject leaderBoard = Off("LeaderBoardIndexGUI", gui);
		GameObject missionRanking = Off("MissionRankingGUI", gui, typeof(MissionRankingGUI));
		GameObject lmb = Off("LMBMonsterRankingGUI", gui, typeof(LMBMonsterRankingGUI));
		GameObject smb = Off("SMBMonsterRankingGUI", gui, typeof(SMBMonsterRankingGUI));
		GameObject trophy = Off("TrophyRankingGUI", gui, typeof(TrophyRankingGUI));
		// The upgrade icon is an active child of the main menu, shared later by MainMenuGUI and
		// UpgradeGUI.
		GameObject upgradeIcon = Obj("UpgradeIcon", main);
		// コース解放の窓: 本体 (mParent) と、買った後・コイン不足の窓
		GameObject courseRelease = Off("CourseReleaseGUI", gui, typeof(CourseReleaseGUI));
		// Hide must come before the Get calls below, which read the two children it creates.
		Hide(courseRelease, "mParent", "m_ReleaseEndGUI");
		// 本体の解放するボタンと閉じるボタン
		Button("CourseReleaseButton", Get<Transform>(courseRelease, "mParent").gameObject, courseRelease, "PressReleaseButton");
		Button("CourseReleaseCloseButton", Get<Transform>(courseRelease, "mParent").gameObject, courseRelease, "CloseCourseRelease");
		// The end window's close button is named CloseButton, like several other close buttons, so
		// lookups by name stay inside this parent.
		Button("CloseButton", Get<Transform>(courseRelease, "m_ReleaseEndGUI").gameObject, courseRelease, "CloseReleaseEndGUI");
		// コイン不足の窓はメニューのもの: 閉じると解放の窓に戻る (ステージ解放の GUI は解放の窓の本体)
		Link(gui, "m_Freefishing_PointReleaseGUI", Get<Transform>(courseRelease, "mParent").gameObject);
		Link(gui, "m_Mission_PointReleaseGUI", Get<Transform>(courseRelease, "mParent").gameObject);
		Link(gui, "mMainMenuGUI", main);
		Link(gui, "mOptionGUI", option);
		Link(gui, "m_TournamentGUI", tournament);
		Link(gui, "m_MissionGUI", mission);
		// The same mission screen is set under two field names of GameGUIManager, m_MissionGUI and
		// mMissionGUI.
		Link(gui, "mMissionGUI", mission);
		Link(gui, "m_MultiPlayGUI", vs);
		// Likewise the VS screen fills both m_MultiPlayGUI and m_VSGUI.
		Link(gui, "m_VSGUI", vs);
		Link(gui, "mStageSelectGUI", stageSelect);
		Link(gui, "m_MissionStageSelectGUI", missionSelect);
		Link(gui, "m_ConditionSelectGUI", condition);
		Link(gui, "m_LeaderBoardIndexGUI", leaderBoard);
		Link(gui, "m_MissionRankingGUI", missionRanking);
		Link(missionRanking, "m_MissionGUI", mission);
		Link(gui, "m_LMBMonsterRankingGUI", lmb);
		Link(gui, "m_SMBMonsterRankingGUI", smb);
		Link(gui, "m_TrophyRankingGUI", trophy);
		// 経験値と大物 (魚種を選んでから) のランキング: 今週・全期間のタブはプロフィールから戻る先と同じもの
		GameObject exp = Off("ExpRankingGUI", gui, typeof(ExpRankingGUI));
		// The weekly and all-time tabs are made as switched-off children of the experience
		// ranking. The profile links to these same objects further down.
		Hide(exp, "m_WeeklyExpRankingGUI", "m_AllExpRankingGUI");
		Link(exp, "m_LeaderBoardIndexGUI", leaderBoard);
		GameObject fishKind = Off("SelectFishKindGUI", gui, typeof(SelectFishKindGUI));
		GameObject bigFish = Off("BigFishRankingGUI", gui, typeof(BigFishRankingGUI));
		// Big-fish ranking and fish-kind selection point at each other, the kind screen under two
		// field names.
		Hide(bigFish, "m_BigFishWeeklyRankingGUI", "m_BigFishAllRankingGUI");
		Link(bigFish, "m_SelectFishKindGUI", fishKind);
		Link(fishKind, "m_BigFishRanking", bigFish);
		Link(fishKind, "m_BigFishRankingGUI", bigFish);
		// 魚種のボタンは魚の番号順 (押すとその魚のランキング)
		tk2dButton[] fishIcons = new tk2dButton[(int)FishManager.FishType.Num];
		// The count follows FishManager.FishType.Num. Each icon is built with no target and an
		// empty message, so a tap on one sends nothing by itself; the icons reach
		// SelectFishKindGUI only through m_FishIcon.
		for (int i = 0; i < fishIcons.Length; i++) fishIcons[i] = Button("FishKindIcon" + i, fishKind, null, "").GetComponent<tk2dButton>();
		Set(fishKind.GetComponent<SelectFishKindGUI>(), "m_FishIcon", fishIcons);
		Link(gui, "m_ExpRankingGUI", exp);
		Link(gui, "m_SelectFishKindGUI", fishKind);
		// Get<Component> returns whatever each field holds, and Link then copies it to the
		// profile. Hide above must already have made these tabs.
		foreach (string f in new[] { "m_WeeklyExpRankingGUI", "m_AllExpRankingGUI" }) Link(profile, f, Get<Component>(exp, f));
		foreach (string f in new[] { "m_BigFishWeeklyRankingGUI", "m_BigFishAllRankingGUI" }) Link(profile, f, Get<Component>(bigFish, f));
		// お金のプレゼント (受け取ると閉じる) とデータ引き継ぎ (オプションから開き、閉じるとオプションへ)
		GameObject present = Off("CoinPresentGUI", gui, typeof(CoinPresentGUI));
		Button("PresentReceiveButton", present, present, "ReceiveCoinPresent");
		Link(gui, "mCoinPresentGUI", present);
		GameObject takeover = Off("DataTakeoverGUI", gui, typeof(DataTakeoverGUI));
		Link(takeover, "m_OptionGUI", option);
		// Each of the three result windows gets its own OkButton sending CloseResult to
		// DataTakeoverGUI.
		Hide(takeover, "m_SaveEndGUI", "m_ReceiveEndGUI", "m_ErrorGUI");
		foreach (string f in new[] { "m_SaveEndGUI", "m_ReceiveEndGUI", "m_ErrorGUI" }) Button("OkButton", Get<Transform>(takeover, f).gameObject, takeover, "CloseResult");
		// The ID and password texts sit inside the save-end window, which Hide made just above.
		Link(takeover, "m_IdText", Obj("IdText", Get<Transform>(takeover, "m_SaveEndGUI").gameObject, typeof(UnityEngine.UI.Text)));
		Link(takeover, "m_PasswordText", Obj("PasswordText", Get<Transform>(takeover, "m_SaveEndGUI").gameObject, typeof(UnityEngine.UI.Text)));
		Button("TakeoverIssueButton", takeover, takeover, "IssueDataTakeover");
		Button("TakeoverReceiveButton", takeover, takeover, "ReceiveDataTakeover");
		Button("TakeoverCloseButton", takeover, takeover, "CloseDataTakeover");
		Link(gui, "mDataTakeoverBase", takeover);
		Link(gui, "mDataTakeoverSaveEnd", Get<Transform>(takeover, "m_SaveEndGUI").gameObject);
		Link(option, "m_DataTakeoverGUI", takeover);
		// The option screen's button opens the takeover window, and the takeover window's
		// m_OptionGUI returns to the option screen.
		Button("DataTakeoverButton", option, option, "OpenDataTakeover");
		// Hide skips fields already holding live objects, such as m_ExpRankingGUI, mCoinPresentGUI
		// and mDataTakeoverBase, and makes switched-off children for the rest. The later Get calls
		// on m_MatchPlayRankingGUI, m_CoinBonusGUI, mDirectionGUI and m_CoinShortageGUI read
		// children made here.
		Hide(gui, "m_MatchPlayRankingGUI", "m_LeaderBoardBackRectangle", "m_ExpRankingGUI", "m_SelectFishKindGUI",
			"mTournamentPastIndexGUI", "m_PurchaseWarningGUI", "m_CoinShortageGUI", "mTournamentInformationWindowGUI",
			"mCoinPresentGUI", "mDataTakeoverBase", "mDataTakeoverSaveEnd",
			"mDirectionGUI", "m3DRotationGUI", "mReleaseMemorialGUI", "m_SettingGUI", "m_CoinBonusGUI",
			"m_Mission_PointReleaseGUI", "m_Freefishing_PointReleaseGUI", "m_StageRotationGUI");
		// SMB と VS のランキング: 行の順位の数字 (0-9)・顔・服・線の絵 (ふだんと選んだ行)、自分の順位の四桁、行のボタンを受けるのは自分
		// (VS のは、VS から開いたら閉じると VS へ)
		GameObject vsRanking = Get<MatchPlayRankingGUI>(gui, "m_MatchPlayRankingGUI").gameObject;
		// The SMB ranking and the VS ranking get the same parts, so the same loop body builds
		// both.
		foreach (GameObject ranking in new[] { smb, vsRanking })
		{
			// Pictures loads rank_num_0 to rank_num_9. Face and clothes pictures get one more than
			// the type counts, and the line pictures come in two.
			Link(ranking, "m_RankNumImage", Pictures("Texture/Ranking/rank_num_", 10));
			Link(ranking, "m_PlayerFaceImage", Pictures("Texture/Ranking/icon_character", Bass3Define.FaceTypeNum + 1));
			Link(ranking, "m_PlayerClothesImage", Pictures("Texture/Ranking/icon_character_body", Bass3Define.ClothesTypeNum + 1));
			Link(ranking, "m_Line", Pictures("Texture/Ranking/line", 2));
			// 行の親は、行を選んだ時と戻った時に行を探す mContent でもある
			GameObject content = Obj("m_ScrollViewContent", ranking);
			Link(ranking, "m_ScrollViewContent", content);
			Link(ranking, "mContent", content);
			// Four sprite children, PlayerRankNum0 to PlayerRankNum3, for the player's own rank.
			Link(ranking, "m_PlayerRankNum", Many<tk2dSprite>(ranking, "PlayerRankNum", 4));
		}
		// The SMB ranking points at itself, and the VS ranking likewise points at itself under
		// mMissionRanking.
		Link(smb, "mSMBMonsterRanking", smb);
		Link(vsRanking, "mMissionRanking", vsRanking);
		Link(vsRanking, "mMissionGUI", vs);
		// Five coin amounts for the bonus, set on the CoinBonusGUI that Hide made.
		Set(Get<CoinBonusGUI>(gui, "m_CoinBonusGUI"), "m_CoinTable", new[] { 100, 200, 300, 500, 1000 });
		// 初めての案内は自分のボタンで閉じる
		Button("DirectionCloseButton", Get<DirectionGUI>(gui, "mDirectionGUI").gameObject, gui, "endDirection");
		GameObject menuShortage = Get<Transform>(gui, "m_CoinShortageGUI").gameObject;
		Link(courseRelease, "m_CoinShortageGUI", menuShortage);
		// The menu's coin-shortage window closes through GameGUIManager, and the release window
		// shares it.
		Button("CloseButton", menuShortage, gui, "CloseCoinShortageGUI");
		GameObject reward = Obj("RewardItemGUI", gui, typeof(RewardItemGUI));
		Link(gui, "m_RewardItemGUI", reward);
		// Hide gives the reward item object a switched-off m_RewardWindow. The reward item object
		// itself stays active.
		Hide(reward, "m_RewardWindow");
		// 動画の報酬 (コインのくじ、アイテム): ボタンはメインメニューが開いていて広告が読めている間だけ出る。
		// くじの窓とアイテムの窓は閉じるボタンで閉じる
		GameObject coinBonus = Get<CoinBonusGUI>(gui, "m_CoinBonusGUI").gameObject;
		// Hide built the coin bonus switched off, and it is switched back on here so its button
		// can show. The bonus window inside stays hidden.
		coinBonus.SetActive(true);
		Hide(coinBonus, "m_BonusWindow");
		Link(coinBonus, "m_DisplayWindow", main);
		// The reward button targets the coin bonus itself with OnRewardAdsMove, and the same
		// pattern repeats for the reward item below.
		Link(coinBonus, "m_RewardButton", Button("CoinBonusButton", coinBonus, coinBonus, "OnRewardAdsMove"));
		Button("CoinBonusCloseButton", Get<Transform>(coinBonus, "m_BonusWindow").gameObject, coinBonus, "CloseWindow");
		Link(reward, "m_DisplayWindow", main);
		Link(reward, "m_RewardButton", Button("RewardItemButton", reward, reward, "OnRewardAdsMove"));
		Button("RewardItemCloseButton", Get<Transform>(reward, "m_RewardWindow").gameObject, reward, "CloseWindow");
		// 鍵の付いたミッションの「釣りへ」: 押すと動画、見終わると開く
		Link(mission, "m_LockGoFishingGUI", Button("LockGoFishingButton", mission, mission, "OnRewardAdsMove"));
		// メインメニューと、そこから開く画面が同じものを指す
		Link(main, "m_OptionGUI", option);
		Link(main, "m_ProfileGUI", profile);
		Link(main, "m_TournamentGUI", tournament);
		Link(main, "mUpgradeIcon", upgradeIcon);
		// EventScreens and TournamentScreens must run before the profile loop below, which reads
		// the ranking fields they set on the profile.
		EventScreens(gui, main, profile);
		TournamentScreens(gui, main, tournament, profile);
		// Every ranking screen, including the VS one, returns to the same profile and leaderboard
		// index.
		foreach (GameObject ranking in new[] { missionRanking, lmb, smb, trophy, vsRanking })
		{
			Link(ranking, "m_ProfileGUI", profile);
			Link(ranking, "m_LeaderBoardIndexGUI", leaderBoard);
		}
		// The main menu's button filter starts as a switched-off child.
		Hide(main, "m_ButtonFilter");
		Link(option, "m_MainMenuGUI", main);
		// 購入の復元の窓: OK (復元を始める)・キャンセル、終わりに出る次へ (どちらも閉じる)
		GameObject restoreWindow = Off("RestorePurchasesWindow", option, typeof(RestorePurchasesWindow));
		Link(option, "m_RestoreWindow", restoreWindow);
		Link(restoreWindow, "okButton", Button("RestorePurchasesOkButton", restoreWindow, restoreWindow, "OK"));
		Link(restoreWindow, "cancelButton", Button("RestorePurchasesCancelButton", restoreWindow, restoreWindow, "Close"));
		Link(restoreWindow, "tapNextButton", Button("RestorePurchasesNextButton", restoreWindow, restoreWindow, "Close"));
		// Hide skips m_DataTakeoverGUI, already linked above, and adds switched-off children for
		// the other two fields.
		Hide(option, "m_SCTLGUI", "m_DataTakeoverGUI", "m_StartTutorialConfirmationGUI");
		// 音量のスライダー、バイブレーションの On/Off ボタン (押すと VibrationGUI.PushButton)、言語ごとの表示
		Link(option, "m_SliderBGM", Obj("SliderBGM", option, typeof(UnityEngine.UI.Slider)));
		Link(option, "m_SliderSE", Obj("SliderSE", option, typeof(UnityEngine.UI.Slider)));
		GameObject vibration = Obj("VibrationGUI", option, typeof(VibrationGUI));
		Link(option, "m_VibrationGUI", vibration);
		foreach (string f in new[] { "m_OnButton", "m_OffButton" })
		{
			// f.Substring(2) drops the "m_", so the two buttons are named VibrationOnButton and
			// VibrationOffButton. They get the same three components as Button, with the target
			// set right after.
			GameObject b = Obj("Vibration" + f.Substring(2), vibration, typeof(tk2dSprite), typeof(BoxCollider), typeof(tk2dButton));
			b.GetComponent<tk2dButton>().targetObject = vibration;
			b.GetComponent<tk2dButton>().messageName = "PushButton";
			Link(vibration, f, b);
		}
		// The value is a long. Set passes it unchanged when the field is a long and converts it
		// otherwise.
		Set(vibration.GetComponent<VibrationGUI>(), "m_VibrationTime", 300L);
		// The field name is written as the LanguageSwitch script declares it. Values 0 and 1 give
		// one switch per language.
		Set(Obj("Title_jp", option, typeof(LanguageSwitch)).GetComponent<LanguageSwitch>(), "langauge", 0);
		Set(Obj("Title_en", option, typeof(LanguageSwitch)).GetComponent<LanguageSwitch>(), "langauge", 1);
		Link(profile, "m_MainMenuGUI", main);
		Link(profile, "m_MissionRankingGUI", missionRanking);
		Link(profile, "m_LMBMonsterRankingGUI", lmb);
		Link(profile, "m_SMBMonsterRankingGUI", smb);
		Link(profile, "m_TrophyRankingGUI", trophy);
		// プロフィールが閉じると戻るランキングと、その行から開くプロフィールは同じもの
		foreach (string f in new[] { "m_MissionRankingGUI", "m_LMBMonsterRankingGUI", "m_SMBMonsterRankingGUI", "m_TrophyRankingGUI",
			"m_BigFishWeeklyRankingGUI", "m_BigFishAllRankingGUI", "m_TournamentRankingTotalWeightGUI", "m_TournamentRankingFishNumGUI",
			"m_TournamentRankingMaxLengthGUI", "m_EventRankingGUI", "m_AllExpRankingGUI", "m_WeeklyExpRankingGUI" })
		{
			Link(Get<Component>(profile, f).gameObject, "m_ProfileGUI", profile);
		}
		Link(mission, "m_MissionStageSelectGUI", missionSelect);
		Link(vs, "m_MissionStageSelectGUI", missionSelect);
		// The course and mission stage selects share this setup. The later parts differ only in
		// what each holds.
		foreach (GameObject select in new[] { stageSelect, missionSelect })
		{
			Link(select, "m_MissionGUI", mission);
			Link(select, "m_MultiPlayGUI", vs);
			Link(select, "m_ConditionSelectGUI", condition);
			// Four theme entries and two field names per select, as children named StageThemaInfo0
			// to StageThemaInfo3 and FieldName0 to FieldName1.
			Set(select.GetComponent<StageSelectGUIManager>(), "m_StageThemaInfo", Many<StageThemaInfo>(select, "StageThemaInfo", 4));
			Set(select.GetComponent<StageSelectGUIManager>(), "m_FieldName", Many<AutoTextSetter>(select, "FieldName", 2));
			// フィールドの名前と説明: コース番号を付けて読むファイルの頭
			for (int i = 0; i < 2; i++) Prefix(select.transform.Find("FieldName" + i).GetComponent<AutoTextSetter>(), "common/course_name_");
			Prefix(Child<AutoTextSetter>(select.GetComponent<StageSelectGUIManager>(), "m_FieldDescription"), "common/course_description_");
			// コースの輪: 見本のボタン (コース用の MissionInfoSetting) をコースの数だけ複製して回し、釣りへのボタンで中央のコースに入る
			int courseNum = (int)GameManager.CourseType.Num;
			RotationGUI_Fly ring = select.GetComponent<RotationGUI_Fly>();
			Set(ring, "isCourseSelect", true);
			// One rotation row per course, where row i starts at course i in both indexes.
			Rows(ring, "m_RotationInfo", courseNum, i => new object[] { "CurrentIndex", i, "DummyCurrentIndex", i });
			Set(ring, "m_ScreenYMin", 0.3f);
			Set(ring, "m_ScreenYMax", 0.8f);
			// The go-fishing button sends PressedStageSelectIcon to the select itself, the same
			// message the stage icons send to themselves.
			Link(select, "m_GoFishingButton", Button("GoFishingButton", select, select, "PressedStageSelectIcon"));
			// The course button is a switched-off template. Its tap goes to its own
			// SliderIconPressed.
			GameObject bass = Off("CourseButton", select, typeof(MissionInfoSetting), typeof(RotationPressIcon_Fly), typeof(tk2dButton));
			bass.GetComponent<tk2dButton>().targetObject = bass;
			bass.GetComponent<tk2dButton>().messageName = "SliderIconPressed";
			Set(bass.GetComponent<MissionInfoSetting>(), "m_IsCourseMode", true);
			// One theme row holding a one-element icon array. The icon is a tk2dSprite child of
			// the template.
			Rows(bass.GetComponent<MissionInfoSetting>(), "m_CourseTheme", 1, i => new object[] { "m_ThemeIcon", new[] { Obj("CourseIcon", bass, typeof(tk2dSprite)).GetComponent<tk2dSprite>() } });
			Link(select, "m_BassButton", bass);
			Link(bass, "m_RotationGUI", select);
			// 2D のコースのアイコン: 押すとそのコースへ (足りないレベルのコースは解放の窓)
			GameObject[] locks = new GameObject[courseNum];
			GameObject[] fish = new GameObject[courseNum];
			for (int i = 0; i < courseNum; i++)
			{
				// Each stage icon gets a BoxCollider but no sprite, and sends
				// PressedStageSelectIcon to itself.
				GameObject icon = Obj("StageIcon" + i, select, typeof(BoxCollider), typeof(StageSelectIcon), typeof(tk2dButton));
				icon.GetComponent<tk2dButton>().targetObject = icon;
				icon.GetComponent<tk2dButton>().messageName = "PressedStageSelectIcon";
				Set(icon.GetComponent<StageSelectIcon>(), "mStageSelectIndex", i);
				Link(icon, "m_CurrentStageSelectGUI", select);
				Link(icon, "m_MissionGUI", mission);
				Link(icon, "m_ConditionSelectGUI", condition);
				Link(icon, "m_CourseReleaseGUI", courseRelease);
				// 閉じたコースはアイコンの当たり判定が消え (StageSelctGUI)、上の鍵の印を押すと解放の窓
				locks[i] = Button("Lock", icon, icon, "PressedStageSelectIcon");
				fish[i] = Obj("FishIcon", icon);
			}
			// The course select already has StageSelctGUI. The mission select has none, so `??`
			// adds it there, and both then receive the lock and fish-icon arrays.
			Set(select.GetComponent<StageSelctGUI>() ?? select.AddComponent<StageSelctGUI>(), "m_LockGUI", locks);
			Set(select.GetComponent<StageSelctGUI>(), "m_FishIcon", fish);
		}
		// ミッションの輪 (ミッションの画面と一緒に出る): 見本のボタンをコースのミッションの数だけ複製して回し、中央 (2 番)
		// のミッションを選ぶ (はじめは最初のミッション。隣のボタンを押すかスワイプで回る)。回っている間は釣りへのボタンを押せない。
		// ミッションのステージセレクトでコースを押すと、ミッションの画面とこの輪が開く
		GameObject missionRing = Obj("MissionRotationGUI", mission, typeof(RotationGUI_Fly));
		RotationGUI_Fly missionRotation = missionRing.GetComponent<RotationGUI_Fly>();
		// Row i holds mission (i + 2) % MissionMaxNum. Row 0 holds 2, row MissionMaxNum - 2 holds
		// 0 and the last row holds 1, which lines mission 0 up with the centre slot at index 2.
		Rows(missionRotation, "m_RotationInfo", Bass3Define.MissionMaxNum, i => new object[] {
			"CurrentIndex", (i + 2) % Bass3Define.MissionMaxNum, "DummyCurrentIndex", (i + 2) % Bass3Define.MissionMaxNum });
		Set(missionRotation, "m_ScreenYMin", 0.3f);
		Set(missionRotation, "m_ScreenYMax", 0.8f);
		Link(missionRing, "m_MissionGUI", mission);
		Link(missionRing, "m_MultiPlayGUI", vs);
		Link(missionRing, "m_GoFishingButton", Button("MissionGoFishingButton", mission, mission, "OpenSettingGUI"));
		// 釣りへのボタンと、それを覆う鍵 (MissionGUI): 二つだけの場所に置き、鍵が手前 (タッチは手前の当たり判定へ)
		Get<BoxCollider>(missionRing, "m_GoFishingButton").transform.localPosition = new Vector3(3f, -2f, 0f);
		Get<Transform>(mission, "m_LockGoFishingGUI").localPosition = new Vector3(3f, -2f, -1f);
		// The mission button is the switched-off template that the ring copies.
		GameObject missionButton = Off("MissionButton", missionRing, typeof(MissionInfoSetting), typeof(RotationPressIcon_Fly), typeof(BoxCollider), typeof(tk2dButton));
		missionButton.GetComponent<tk2dButton>().targetObject = missionButton;
		missionButton.GetComponent<tk2dButton>().messageName = "SliderIconPressed";
		tk2dSprite[] themeIcons = Many<tk2dSprite>(missionButton, "ThemeIcon", 4);
		// All nine main theme rows and the three other theme rows share one array of four sprites.
		Rows(missionButton.GetComponent<MissionInfoSetting>(), "m_MissionTheme", 9, i => new object[] { "m_ThemeIcon", themeIcons });
		Rows(missionButton.GetComponent<MissionInfoSetting>(), "m_OtherMissionTheme", 3, i => new object[] { "m_ThemeIcon", themeIcons });
		// Three star sprites, StarIcon0 to StarIcon2.
		Set(missionButton.GetComponent<MissionInfoSetting>(), "m_StarIcon", Many<tk2dSprite>(missionButton, "StarIcon", 3));
		Link(missionRing, "m_BassButton", missionButton);
		Link(missionButton, "m_RotationGUI", missionRing);
		// The earlier Hide on the GUI manager gave m3DRotationGUI a placeholder child. This link
		// replaces the field's value with the ring.
		Link(gui, "m3DRotationGUI", missionRing);
		Link(mission, "m_3DRotationGUI", missionRing);
		Link(missionSelect, "m_RotationMissionGUI", missionRing);
		// Find reaches the StageIcon children that the loop above created in the mission select,
		// so each icon's mission ring field points at this ring.
		for (int i = 0; i < (int)GameManager.CourseType.Num; i++) Link(missionSelect.transform.Find("StageIcon" + i).gameObject, "m_RotationMissionGUI", missionRing);
		// The upgrade screen is an active root. Its filter is linked first, so the Hide that
		// follows skips mFilter.
		GameObject upgrade = Obj("UpgradeGUI", null, typeof(UpgradeGUI));
		Link(upgrade, "mUpgradeIcon", upgradeIcon);
		Link(upgrade, "mFilter", Off("mFilter", upgrade, typeof(MeshRenderer)));
		Hide(upgrade, "mFilter", "mUpgrade", "mDoneWindow");
		// アップグレードの窓: はい (課金)・いいえ
		Button("UpgradeYesButton", Get<Transform>(upgrade, "mUpgrade").gameObject, upgrade, "TouchYesButton");
		Button("UpgradeNoButton", Get<Transform>(upgrade, "mUpgrade").gameObject, upgrade, "TouchNoButton");
		// StageParent is a root here as in Game and Demo.
		Obj("StageParent", null, typeof(StageParent));
		// プレビュー: コースごとに九つの開始位置 (ボートは水面、岸から沖を向く)
		GameObject preview = Obj("PreviewMenuManager", gui, typeof(PreviewMenuManager), typeof(FreeFishingInitTransTbl));
		Link(preview, "m_FreeFishingTransInfoTbl", preview);
		// One row per course, each with nine start points. Point 0 is (-20, 0, -5), point 4 is (0,
		// 0, -7) and point 8 is (20, 0, -9), all turned 180 degrees.
		Rows(preview.GetComponent<FreeFishingInitTransTbl>(), "m_FreeFishingTransInfo", (int)GameManager.CourseType.Num, c => {
			Vector3[] pos = new Vector3[9];
			Vector3[] rot = new Vector3[9];
			for (int i = 0; i < 9; i++)
			{
				pos[i] = new Vector3(-20f + 5f * i, 0f, -5f - 2f * (i % 3));
				rot[i] = new Vector3(0f, 180f, 0f);
			}
			return new object[] { "initPosition", pos, "initRotation", rot };
		});
		// メニューに浮かぶ三そうの NPC のボート: NPCManager がコースごとの位置に並べる (沖に横一列、岸を向く)
		GameObject npc = Obj("NPCManager", null, typeof(NPCManager));
		// Each course row gets three boats at x -8, 0 and 8, all at z 25 and turned 180 degrees,
		// through the table Child creates on NPCManager.
		Rows(Child<SettingBoatParamPositionTbl>(npc.GetComponent<NPCManager>(), "m_SettingBoatParam"), "m_SettingBoatParamPosition",
			(int)GameManager.CourseType.Num, c => new object[] { "NpcData", Array.ConvertAll(new[] { -8f, 0f, 8f }, x =>
				new SettingBoatParamPositionTbl.SettingNpcBoatParamPosition { BoatPos = new Vector3(x, 0f, 25f), BoatAngle = new Vector3(0f, 180f, 0f) }) });
		// MenuStage here creates "Aquarium", which the water-tank button below finds by name.
		MenuStage();
		// 水槽の切り替えボタン (自分の水槽の時は枠の中のボタンで戻す)
		Link(main, "m_WaterTank", Button("m_WaterTank", main, GameObject.Find("Aquarium"), "PushChange"));
		// BackKeyWindow goes last, as in every scene builder.
		BackKeyWindow();
	}

	/// The event screens: the current event, the one before it, its ranking, rewards and bingo card,
	/// all closed, sharing one table of goals and rewards (a row per GameManager.EventType).
	static void EventScreens(GameObject gui, GameObject main, GameObject profile)
	{
		// The event screen is a switched-off child of the GUI manager, opened from the main menu.
		GameObject ev = Off("EventGUI", gui, typeof(EventGUI));
		Link(main, "m_EventGUI", ev);
		// ランキングと一つ前のイベントが閉じると出すのは、開く時に隠した窓 (EventGUI・OldEventGUI の)
		Hide(ev, "mParent");
		GameObject window = Get<Transform>(ev, "mParent").gameObject;
		// The event table was made on GameManager by GameManagerObject, so the current and old
		// event screens and the reward confirmation all share one table.
		EventInfoTable table = Get<EventInfoTable>(UnityEngine.Object.FindObjectOfType<GameManager>().gameObject, "m_EventInfoTable");
		GameObject old = Off("OldEventGUI", gui, typeof(OldEventGUI));
		GameObject ranking = Off("EventRankingGUI", gui, typeof(EventRankingGUI));
		GameObject confirm = Off("EventRewardConfirmation", gui, typeof(EventRewardConfirmation));
		GameObject bingo = Off("EventBingoCardGUI", gui, typeof(EventBingoCardGUI));
		GameObject card = Obj("Card", bingo);
		// Nine bingo cells, Cell0 to Cell8, each with an Icon sprite and a plain Hole child.
		for (int i = 0; i < 9; i++)
		{
			GameObject cell = Obj("Cell" + i, card);
			Obj("Icon", cell, typeof(tk2dSprite));
			Obj("Hole", cell);
		}
		Link(bingo, "m_Card", card);
		GameObject info = Off("EventInformationGUI", gui, typeof(EventInformationGUI));
		Link(gui, "m_EventBingoCardGUI", bingo);
		Link(gui, "m_EventInformationGUI", info);
		Link(info, "m_MainMenuGUI", main);
		Link(info, "m_OldEventGUI", old);
		Hide(info, "mParent");
		// The current and old event screens share the main menu, the bingo card and the reward
		// confirmation.
		foreach (GameObject go in new[] { ev, old })
		{
			Link(go, "m_MainMenuGUI", main);
			Link(go, "m_BingoGUI", bingo);
			Link(go, "m_EventRewardConfirmation", confirm);
		}
		Link(ev, "m_EventInfoTable", table);
		Link(ev, "m_OldEventGUI", old);
		Link(ev, "m_EventRankingGUI", ranking);
		// The old event screen holds the same table under two field names.
		Link(old, "m_EventInfoTbl", table);
		Link(old, "m_EventInfoTable", table);
		// The old event screen points back at the current event's window body, so closing it can
		// show that window again.
		Link(old, "m_NowEventGUI", window);
		Link(old, "mEventRankingGUI", ranking);
		// 報酬の窓: 報酬を渡す時に幕と中身 (順位・成績・コイン) を出し、閉じるボタンで閉じる
		GameObject rewardWindow = Obj("mEventRewardWindowGUI", old, typeof(EventRewardWindowGUI));
		Link(old, "mEventRewardWindowGUI", rewardWindow);
		Hide(rewardWindow, "mFilter", "mParent");
		// Its close button sits in the body and sends closeRewardWindow to the window.
		Button("EventRewardCloseButton", Get<Transform>(rewardWindow, "mParent").gameObject, rewardWindow, "closeRewardWindow");
		// 目標のメッセージ: MessageType<種類>_JP / _EN、それぞれ数字の Num
		GameObject messages = Obj("MessageType", old);
		// Children are named MessageType0_JP and MessageType0_EN, each switched off, each with a
		// Num text.
		foreach (string lang in new[] { "_JP", "_EN" })
		{
			Obj("Num", Off("MessageType0" + lang, messages), typeof(UnityEngine.UI.Text));
		}
		Link(old, "m_MessageType", messages);
		Link(confirm, "m_EventInfoTable", table);
		Link(ranking, "m_ProfileGUI", profile);
		// The profile and event ranking point at each other, as the other rankings do.
		Link(profile, "m_EventRankingGUI", ranking);
		// Hide makes the old screen's m_OldGUI, and the ranking links to that same object as its
		// old event window.
		Hide(old, "m_OldGUI");
		Link(ranking, "m_OldEventGUI", Get<Transform>(old, "m_OldGUI").gameObject);
		Link(ranking, "m_NowEventGUI", window);
	}

	/// The tournament screen: its window, the three best anglers shown, and a ranking for each
	/// condition (closed), whose rows open the profile.
	static void TournamentScreens(GameObject gui, GameObject main, GameObject tournament, GameObject profile)
	{
		// The tournament screen returns to the main menu through its own mMainMenuGUI field.
		Link(tournament, "mMainMenuGUI", main);
		// TopRankerDataNum name texts and face sprites, named TopRankerName0.. and
		// TopRankerFace0...
		Set(tournament.GetComponent<TournamentGUI>(), "m_TopRankerName", Many<tk2dTextMesh>(tournament, "TopRankerName", Bass3Define.TopRankerDataNum));
		Set(tournament.GetComponent<TournamentGUI>(), "m_TopRankerFace", Many<tk2dSprite>(tournament, "TopRankerFace", Bass3Define.TopRankerDataNum));
		foreach (Type t in new[] { typeof(TournamentRankingFishNumGUI), typeof(TournamentRankingTotalWeightGUI), typeof(TournamentRankingMaxLengthGUI) })
		{
			// Each ranking object is named after its type. The field names add "m_" to that, for
			// example m_TournamentRankingFishNumGUI on profile, tournament and past index alike.
			GameObject ranking = Off(t.Name, gui, t);
			Link(ranking, "m_ProfileGUI", profile);
			Link(profile, "m_" + t.Name, ranking);
			Link(tournament, "m_" + t.Name, ranking);
			// mTournamentPastIndexGUI was made by MainMenu's Hide, which runs before
			// TournamentScreens.
			Link(Get<TournamentPastIndexGUI>(gui, "mTournamentPastIndexGUI").gameObject, "m_" + t.Name, ranking);
		}
		// 前の大会の順位の報酬: 薄暗くするフィルター (色を変える) の上の窓
		GameObject reward = Obj("RewardWindowGUI", gui, typeof(RewardWindowGUI));
		Link(reward, "mFilter", Off("Filter", reward, typeof(MeshRenderer)));
		Hide(reward, "mParent");
		// mTournamentInformationWindowGUI also comes from MainMenu's Hide, so its reward field
		// gets this window.
		Link(Get<TournamentInformationWindowGUI>(gui, "mTournamentInformationWindowGUI").gameObject, "m_RewardWindowGUI", reward);
	}

	/// <summary>
	/// Shop defines a local Button that shadows the class method inside this builder. Four-argument
	/// calls must therefore name SceneList.Button explicitly.
	/// </summary>
	static void Shop()
	{
		// Common first, then the shop manager as the scene's main root.
		Common();
		GameObject shop = Obj("ShopGUIManager", null, typeof(ShopGUIManager));
		// コイン不足の窓: どの売り場の窓もこれを開き、ShopGUIManager が閉じる (購入の注意は閉じておく)
		Hide(shop, "m_CoinShortageGUI", "m_PurchaseWarningGUI");
		GameObject shortage = Get<Transform>(shop, "m_CoinShortageGUI").gameObject;
		// Qualified because the local Button defined below shadows the class method inside Shop.
		SceneList.Button("CloseButton", shortage, shop, "CloseCoinShortageGUI");
		// One price table for the whole shop. ShopPrices fills it, and the boat, lure and dress
		// counters and dialogs all link to it.
		ShopInfoTbl info = Obj("ShopInfoTbl", shop, typeof(ShopInfoTbl)).GetComponent<ShopInfoTbl>();
		ShopPrices(info);
		// The five counters and two dialogs start switched off under the shop manager.
		GameObject boat = Off("BoatPurchaseGUI", shop, typeof(BoatPurchaseGUI));
		GameObject lure = Off("LureStrengtheningGUI", shop, typeof(LureStrengtheningGUI));
		GameObject clothes = Off("ClothesPurchaseGUI", shop, typeof(ClothesPurchaseGUI));
		GameObject face = Off("FaceShopGUI", shop, typeof(ClothesPurchaseGUI));
		GameObject boatDialog = Off("BoatPurchaseDialogGUI", shop, typeof(BoatPurchaseDialogGUI));
		GameObject lureDialog = Off("LureStrengtheningDialogGUI", shop, typeof(LureStrengtheningDialogGUI));
		// ボタンの絵は日本語と英語の二枚 (Bass3Define.Jp_Texture_Index, En_Texture_Index)
		Texture[] Art(string name)
		{
			// The two textures come from Resources Texture/Shop/<name>_jp and _en, in that order.
			return new[] { Resources.Load<Texture>("Texture/Shop/" + name + "_jp"), Resources.Load<Texture>("Texture/Shop/" + name + "_en") };
		}
		foreach (string f in new[] { "m_PurchaseButtonTexture", "m_TestDriveTexture", "m_EquipTexture", "m_PlayerEquipTexture" })
		{
			// For example m_PurchaseButtonTexture gets Art("PurchaseButtonTexture"), a jp and en
			// pair.
			Set(boat.GetComponent<BoatPurchaseGUI>(), f, Art(f.Substring(2)));
		}
		foreach (string f in new[] { "m_StrengthTexture", "m_MaxStrengthTexture", "m_BuyTexture" })
		{
			Set(lure.GetComponent<LureStrengtheningGUI>(), f, Art(f.Substring(2)));
		}
		// 押すと target に message を送る 2D ツールキットのボタン (触れる当たり判定付き)
		void Button(GameObject go, GameObject target, string message)
		{
			go.AddComponent<BoxCollider>();
			tk2dButton button = go.AddComponent<tk2dButton>();
			button.targetObject = target;
			button.messageName = message;
		}
		// 売り場 (GameManager.ShopNum 順): アイテム、ボート、ルアー、顔、服。アイテムは購入の窓から使う窓へ
		GameObject items = Off("ItemShopGUI", shop);
		Set(shop.GetComponent<ShopGUIManager>(), "m_ShopCategory", new[] { items, boat, lure, face, clothes });
		// The purchase window opens the use window and the shared shortage window.
		GameObject purchase = Off("PurchaseWindowGUI", items, typeof(PurchaseWindowGUI));
		GameObject use = Off("UseItemWindowGUI", items, typeof(UseItemWindowGUI));
		Link(purchase, "m_UseItemWindowGUI", use);
		Link(purchase, "m_CoinShortageGUI", shortage);
		// Buttons are named after their fields. Link then stores each button object in that field.
		Link(purchase, "m_PurchaseButton", SceneList.Button("m_PurchaseButton", purchase, purchase, "PressPurchaseButton"));
		Link(purchase, "m_CancelButton", SceneList.Button("m_CancelButton", purchase, purchase, "ClosePurchaseWindow"));
		Link(use, "m_UseButton", SceneList.Button("m_UseButton", use, use, "PressUseItemButton"));
		SceneList.Button("CloseButton", use, use, "CloseItemUseWindow");
		// アイテムの行: Item00.. の購入ボタンが行のアイテムの購入の窓を開く
		for (int i = 0; i < Bass3Define.ItemKindMax; i++)
		{
			// Rows are named Item00, Item01 and so on by the D2 format. Each row's button sends
			// PressedPurchaseButton to itself and carries its index i in ItemPurchaseButtonIndex.
			GameObject button = SceneList.Button("PurchaseButton", Obj("Item" + i.ToString("D2"), items), null, "PressedPurchaseButton");
			button.GetComponent<tk2dButton>().targetObject = button;
			Set(button.AddComponent<ItemPurchaseButtonIndex>(), "m_ItemIndex", i);
			Link(button, "m_PurchaseWindowGUI", purchase);
		}
		// ルアーの行 (押すと強化か購入の窓)
		for (int i = 0; i < (int)BassLure.LureType.Num; i++)
		{
			// One row per lure type, LureList0 upward, each knowing its index and the shared
			// strengthening dialog.
			GameObject row = Obj("LureList" + i, lure, typeof(LureListGUI));
			Set(row.GetComponent<LureListGUI>(), "m_LureIndex", i);
			Link(row, "m_StrengtheDialogGUI", lureDialog);
			// The strength button is a plain child that gets a collider and button from the local
			// Button, sending OpenStrengtheningDialog to the row.
			Button(Obj("StrengthButton", row), row, "OpenStrengtheningDialog");
		}
		// 服と顔の売り場 (同じ窓、顔は m_IsFace): 行と確認の窓、コイン不足はショップのもの
		DressCounter(clothes, false, info);
		DressCounter(face, true, info);
		Link(clothes, "m_CoinShortageGUI", shortage);
		Link(face, "m_CoinShortageGUI", shortage);
		Link(boat, "m_ShopInfoTbl", info);
		Link(boat, "m_PurchaseDialogGUI", boatDialog);
		Link(boatDialog, "m_ShopInfoTbl", info);
		Link(boatDialog, "m_BoatPurchaseGUI", boat);
		Link(lure, "m_ShopInfotbl", info);
		Link(lureDialog, "m_ShopInfoTbl", info);
		// Hide makes the end dialogs here, and the Get calls below read them back.
		Hide(boat, "m_PurchaseEndDialogGUI");
		Hide(lure, "m_LureStrengtheningEndDialogGUI");
		// ボートとルアーの窓は買った後の窓 (売り場のもの、売り場が閉じる) かコイン不足の窓を開いてから自分を閉じる
		GameObject boatEnd = Get<Transform>(boat, "m_PurchaseEndDialogGUI").gameObject;
		GameObject lureEnd = Get<Transform>(lure, "m_LureStrengtheningEndDialogGUI").gameObject;
		Link(boatDialog, "m_PurchaseEndDialog", boatEnd);
		Link(lureDialog, "m_LureStrengtheningEndDialogGUI", lureEnd);
		Link(boatDialog, "m_CoinShortageGUI", shortage);
		Link(lureDialog, "m_CoinShortageGUI", shortage);
		// Each end dialog's close button targets the counter, not the dialog.
		SceneList.Button("CloseButton", boatEnd, boat, "CloseBoatPurchaseEndDialog");
		SceneList.Button("CloseButton", lureEnd, lure, "CloseLureStrengtheningEndDialogGUI");
		// Six boat price texts, BoatPrice0 to BoatPrice5.
		Set(boat.GetComponent<BoatPurchaseGUI>(), "m_BoatPriceText", Many<UnityEngine.UI.Text>(boat, "BoatPrice", BoatNum));
		foreach (string f in new[] { "m_CoinIcon", "m_PlayerEquip", "m_EquipButton", "m_TestDriveButton", "m_PurchaseButton" })
		{
			// Set converts each Transform to the field's element type. A GameObject element gives
			// its object, and a component element is taken or added on the child.
			Set(boat.GetComponent<BoatPurchaseGUI>(), f, Many<Transform>(boat, f, BoatNum));
		}
		foreach (string f in new[] { "m_PurchaseButtonRawImage", "m_TestDriveRawImage", "m_EquipRawImage", "m_PlayerEquipRawImage" })
		{
			Set(boat.GetComponent<BoatPurchaseGUI>(), f, Many<UnityEngine.UI.RawImage>(boat, f, BoatNum));
		}
		int lures = (int)BassLure.LureType.Num;
		// One level text and one coin text per lure type.
		Set(lure.GetComponent<LureStrengtheningGUI>(), "m_LureLevelText", Many<UnityEngine.UI.Text>(lure, "LureLevel", lures));
		Set(lure.GetComponent<LureStrengtheningGUI>(), "m_CoinNum", Many<UnityEngine.UI.Text>(lure, "CoinNum", lures));
		foreach (string f in new[] { "m_WhiteBack", "m_CoinIcon" })
		{
			Set(lure.GetComponent<LureStrengtheningGUI>(), f, Many<Transform>(lure, f, lures));
		}
		foreach (string f in new[] { "m_StrengthButton", "m_StrengthCompButton", "m_StrengthRawImage", "m_MaxStrengthRawImage" })
		{
			// Convert adds a RawImage to each child when the field's element type calls for one.
			Set(lure.GetComponent<LureStrengtheningGUI>(), f, Many<UnityEngine.UI.RawImage>(lure, f, lures));
		}
		// The shop also shows the menu's 3D view and the dressed player, built here after the
		// counters.
		MenuStage();
		PlayerStage();
		BackKeyWindow();
	}

	/// <summary>
	/// Game builds the stage managers, cameras, player, lure and fishing GUI. The calls at its end
	/// depend on objects created earlier in it.
	/// </summary>
	static void Game()
	{
		Common();
		// The GUI camera comes from Common and is found by name to parent the in-game GUI.
		GameObject gui = GameObject.Find("GUICamera");
		Obj("StageFlow", null, typeof(StageFlow));
		Obj("StageParent", null, typeof(StageParent));
		Obj("MissionManager", null, typeof(MissionManager));
		Obj("ItemManager", null, typeof(ItemManager));
		// エフェクトは種類ごとに一つ (EffectType の順): しばらくで消える粒子
		GameObject effect = Resources.Load<GameObject>("Effect/Effect");
		// Array.ConvertAll turns an array of nulls, one per EffectType value, into an array
		// holding the same prefab in every slot.
		Set(Obj("EffectManager", null, typeof(EffectManager)).GetComponent<EffectManager>(), "m_Effect",
			Array.ConvertAll(new GameObject[Enum.GetValues(typeof(EffectManager.EffectType)).Length], e => effect));
		Obj("LightningEffectManager", null, typeof(LightningEffectManager), typeof(LineRenderer));
		Obj("TouchManager", null, typeof(TouchManager));
		Obj("NPCManager", null, typeof(NPCManager));
		// NPC のボートが動く先: コースごとに 20 か所 (沖の円周上)
		GameObject npcMove = Obj("NPCMoveManager", null, typeof(NPCMoveManager));
		NPCMovePosTbl[] moves = Many<NPCMovePosTbl>(npcMove, "NPCMovePos", (int)GameManager.CourseType.Num);
		foreach (NPCMovePosTbl tbl in moves)
		{
			// Angles step 0.314 radians, so 20 points go about once around. Point 0 is (60, 0,
			// 40), and point 5 is about (0, 0, 70), an ellipse 60 wide in x and 30 deep in z
			// centred at z 40.
			Rows(tbl, "m_NPCMovePos", 20, i => new object[] {
				"mPos", new Vector3(Mathf.Cos(i * 0.314f) * 60f, 0f, 40f + Mathf.Sin(i * 0.314f) * 30f), "mRotation", Vector3.zero });
		}
		Link(npcMove, "mNPCMovePosTbl", moves);
		// NPC tables per course. Demo builds the same data through the same helper.
		NpcTables(Obj("NPCInfoTblManager", null, typeof(NPCInfoTblManager)).GetComponent<NPCInfoTblManager>());
		// プレビューの時だけ残る (ボートと魚の置き場所を名前で探す)
		Obj("PreviewGameManager", null, typeof(PreviewGameManager));
		// The preview manager finds these two by name. The boat place is turned 180 degrees, and
		// the fish place sits 3 below and 20 ahead.
		Obj("BoatPosition", null).transform.eulerAngles = new Vector3(0f, 180f, 0f);
		Obj("FishPosition", null).transform.position = new Vector3(0f, -3f, 20f);
		// カメラ: 種類ごとに自分を StageCameraManager に登録する
		GameObject cams = Obj("StageCameraManager", null, typeof(StageCameraManager));
		Link(cams, "m_GUICamera", gui);
		foreach (Type t in new[] { typeof(PlayerCamera), typeof(BoatCamera), typeof(CastingCamera), typeof(CastingMoveCamera),
			typeof(CastPointCamera), typeof(FightCamera), typeof(UnderwaterFightCamera), typeof(AquaticCamera), typeof(AnotherWindowCamera) })
		{
			Obj(t.Name, cams, typeof(Camera), t, typeof(BaseCameraEffect));
		}
		// 水中カメラの前の魚の置き場 (手前から A, B, C の層、各 3x3 の 0-8、4 が中央)
		Transform under = cams.transform.Find("UnderwaterFightCamera");
		for (int layer = 0; layer < 3; layer++)
		{
			for (int i = 0; i < 9; i++)
			{
				// "ABC"[layer] is a char, so names run Block_A0 to Block_C8. Block 0 of layer A
				// sits at (-1.5, -1, 3), block 4 at (0, 0, 3), and layer C at z 7.
				Obj("Block_" + "ABC"[layer] + i, under.gameObject).transform.localPosition = new Vector3((i % 3 - 1) * 1.5f, (i / 3 - 1) * 1f, 3f + 2f * layer);
			}
		}
		Link(cams, "m_LandingCamera", Obj("LandingCamera", cams, typeof(Camera), typeof(CameraBase)));
		Link(cams, "m_FishJumpCamera", Obj("FishJumpCamera", cams, typeof(Camera), typeof(CameraBase)));
		// ボートと釣り人、ルアー
		GameObject boat = PlayerStage();
		// 岸から沖 (釣り場のある +z) へ投げる向き: 釣り人はボートの後ろを向く
		boat.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		GameObject player = Obj("Player", boat);
		GameObject body = Get<Transform>(GameObject.Find("PlayerManager"), "m_PlayerBodyTrans").gameObject;
		// The body is moved from the boat to the player, with its local placement kept since
		// worldPositionStays is false.
		body.transform.SetParent(player.transform, false);
		// Two models for the two rod types, each a child of the player.
		Set(Obj("Model_Fly", player, typeof(PlayerModel)).GetComponent<PlayerModel>(), "m_RodType", LureInfo.RodType.Fly);
		Set(Obj("Model_Lure", player, typeof(PlayerModel)).GetComponent<PlayerModel>(), "m_RodType", LureInfo.RodType.Lure);
		// ルアー (BassLure の Awake がモデルを作る) は Player の Awake (竿とルアーを隠す) より先に起きる
		GameObject lure = Obj("Lure", player, typeof(BassLure));
		// Player is added after its children are built, so its Awake comes after the lure's.
		player.AddComponent<Player>();
		Link(player, "m_RodAnimator", Obj("RodAnimator", player, typeof(Animator)));
		// The mask is cast to LayerMask first, so Set passes it as an instance of the field's type
		// rather than converting an int.
		Set(player.GetComponent<Player>(), "mGroundMask", (LayerMask)LayerMask.GetMask("Ground", "AquaticGround"));
		// CastPoint is an active root. FishManager and RetrieveGUI find it later by name.
		Link(player, "m_CastPoint", Obj("CastPoint", null, typeof(CastPoint), typeof(RayCast)));
		GameObject lureModel = Obj("LureModel", lure);
		// The water mover and rope end point at each other, and the lure and player both hold the
		// lure model.
		GameObject waterMove = Obj("WaterMove", lure, typeof(Rigidbody), typeof(SphereCollider), typeof(LureWaterMove));
		GameObject ropeEnd = Obj("RopeEnd", lure, typeof(LureRopeEnd));
		Link(waterMove, "_RopeEnd", ropeEnd);
		Link(ropeEnd, "_WaterMove", waterMove);
		Link(lure, "_LureModel", lureModel);
		Link(lure, "_Line", Obj("Line", lure, typeof(Line), typeof(LineRenderer)));
		Link(lure, "_WaterMove", waterMove);
		// The lure's player model is the fly model, found among the player's children by name.
		Link(lure, "_PlayerModel", player.transform.Find("Model_Fly").gameObject);
		Link(player, "_LureModel", lureModel);
		Link(player, "m_Lure", lure);
		Link(cams.transform.Find("AnotherWindowCamera").gameObject, "m_Target", lure);
		Link(cams.transform.Find("UnderwaterFightCamera").gameObject, "m_Lure", lure);
		// ルアーの動き (LureAction) は投げるルアー自身に付く (BassLure を同じ物から取る)
		GameObject summary = lure;
		// LureAction goes on the lure object itself. Every `summary` reference below is that same
		// lure object.
		lure.AddComponent<LureAction>();
		// 着水したルアーは水深 (その下の地面まで) を測って潜る
		Set(lure.GetComponent<LureAction>(), "mLayerMask", (LayerMask)LayerMask.GetMask("Ground", "AquaticGround"));
		Link(GameObject.Find("PlayerManager"), "m_SummaryLure", summary);
		// 竿と、投げて動かすルアー (Player.FishingRod の順)
		Set(player.GetComponent<Player>(), "_FishingRod", new[] { Obj("Rod", player), summary });
		// 釣れた魚のサイズアイコン (はねて出る)
		Link(player, "m_SizeIconAnimation", Off("m_SizeIconAnimation", player, typeof(tk2dSprite), typeof(ScaleBouncingAnimation), typeof(SpriteAlphaBouncingAnimation)));
		Hide(player, "mMissionFailed");
		// FishManager exists before InGameGUI, which finds it by name.
		GameObject fish = Obj("FishManager", null, typeof(FishManager));
		// FishingPoints reads the current course from the GameManager singleton, so the persistent
		// GameManager must already be present.
		FishingPoints();
		Link(fish, "m_LureAction", summary);
		Link(fish, "m_CastPoint", GameObject.Find("CastPoint"));
		// InGameGUI must run before PreviewParts. PreviewParts finds InGameGUIManager and
		// CastingGUI by name and reads m_ActionButtonGUI, which InGameGUI sets.
		InGameGUI(gui, player, lure, lureModel, summary, boat);
		PreviewParts(boat);
		// BackKeyWindow is the last object added in this scene.
		BackKeyWindow();
	}

	/// The preview's parts: the boat it places, the fish point it shows (five schools, off until the preview
	/// starts, with their places around FishPosition), the controls it hides first and at the retrieve (it
	/// casts and presses the actions itself), and the common GUI it shows at the retrieve.
	static void PreviewParts(GameObject boat)
	{
		// The preview manager is the active root made earlier in Game.
		GameObject preview = GameObject.Find("PreviewGameManager");
		Link(preview, "m_Boat", boat);
		GameObject fishPoint = Off("FishPoint", preview);
		Link(preview, "m_FishPoint", fishPoint);
		// Five schools, FishSchool0 to FishSchool4, all under the switched-off fish point.
		SchoolController[] schools = Many<SchoolController>(fishPoint, "FishSchool", 5);
		Vector3[] places = new Vector3[schools.Length];
		for (int i = 0; i < schools.Length; i++)
		{
			Set(schools[i], "m_FishPrefab", FishTable());
			// Places step 2 in x and alternate between z 18 and 22: school 0 at (-4, -3, 18),
			// school 1 at (-2, -3, 22), school 4 at (4, -3, 18).
			places[i] = new Vector3(-4f + 2f * i, -3f, 18f + i % 2 * 4f);
		}
		Link(preview, "m_FishSchool", schools);
		Link(preview, "m_FishPos", places);
		GameObject gui = GameObject.Find("InGameGUIManager");
		// Four objects hidden at the start: the casting panel's GUI, the pause button, the virtual
		// pad and the common GUI.
		Link(preview, "m_HideObject_First", new[] { Get<Transform>(GameObject.Find("CastingGUI"), "GUI").gameObject, Get<Component>(gui, "m_PauseButton").gameObject,
			Get<Component>(gui, "mVirtualPad").gameObject, Get<Component>(gui, "m_CommonGUI").gameObject });
		// includeInactive is true because the action buttons sit under the retrieve panel's
		// switched-off GUI. Without it the list would be empty.
		Link(preview, "m_HideObject_Reading", Array.ConvertAll(Get<ActionButtonGUI>(preview, "m_ActionButtonGUI").GetComponentsInChildren<tk2dButton>(true), b => b.gameObject));
		Link(preview, "m_CommonGUI", Get<Component>(gui, "m_CommonGUI").gameObject);
	}

	/// The fishing screen: the panels InGameGUIManager switches (guiArray[0] opens first), each with its
	/// own GUI part closed, and the windows it opens.
	static void InGameGUI(GameObject cam, GameObject player, GameObject lure, GameObject lureModel, GameObject summary, GameObject boat)
	{
		// The manager hangs under the GUI camera, so its children share the camera's z plane.
		GameObject gui = Obj("InGameGUIManager", cam, typeof(InGameGUIManager));
		// The panel order fixes the array indexes used below: 0 boat move, 1 casting, 2 retrieve,
		// 3 fight, 4 landing, 5 result, 6 game menu, 7 fishing log.
		Type[] panels = { typeof(BoatMoveGUI), typeof(CastingGUI), typeof(RetrieveGUI), typeof(FightGUI), typeof(LandingGUI),
			typeof(ResultGUI), typeof(GameMenuGUI), typeof(FishingLogGUI) };
		GUIBase[] array = new GUIBase[panels.Length];
		for (int i = 0; i < panels.Length; i++)
		{
			GameObject panel = Obj(panels[i].Name, gui, panels[i]);
			// The cast requires every listed type to derive from GUIBase.
			array[i] = (GUIBase)panel.GetComponent(panels[i]);
			// Each panel stays active while its own GUI field becomes a switched-off child named
			// GUI.
			Hide(panel, "GUI");
		}
		// guiArray holds the panels in the order above.
		Set(gui.GetComponent<InGameGUIManager>(), "guiArray", array);
		Link(gui, "m_BoatMoveGUI", array[0]);
		Link(gui, "m_CastingGUI", array[1]);
		Link(gui, "m_FightGUI", array[3]);
		// The retrieve panel reaches the fight and casting panels, the lure and the cast point
		// directly.
		Link(array[2].gameObject, "m_FightGUI", array[3]);
		Link(array[2].gameObject, "m_CastingGUI", array[1]);
		Link(array[2].gameObject, "m_Lure", summary);
		Link(array[2].gameObject, "m_CastPoint", GameObject.Find("CastPoint"));
		// 投げるボタン (持っていないルアーでは押せない) と、リトリーブから投げ直しに戻るボタン
		Link(array[1].gameObject, "m_CastingButton", Button("CastingButton", Get<Transform>(array[1].gameObject, "GUI").gameObject, array[1].gameObject, "startCasting"));
		Link(array[2].gameObject, "mReturnCasting", Button("ReturnCastingButton", Get<Transform>(array[2].gameObject, "GUI").gameObject, array[2].gameObject, "TouchCastingCancel"));
		// ルアーのアクションのボタン (リトリーブの GUI の中): N 番目を押すと、装備のルアーの表の N 番目のアクションをする
		GameObject action = Obj("ActionButtonGUI", Get<Transform>(array[2].gameObject, "GUI").gameObject, typeof(ActionButtonGUI));
		// One button per ActionButtonGUI.LureButton value.
		int actions = Enum.GetValues(typeof(ActionButtonGUI.LureButton)).Length;
		GameObject[] actionButtons = new GameObject[actions];
		for (int i = 0; i < actions; i++)
		{
			// Names and messages count from one: button 0 is ActionButton1 sending
			// pressActionButton1. X runs -200, -100, 0 and so on at y -280.
			actionButtons[i] = Button("ActionButton" + (i + 1), action, action, "pressActionButton" + (i + 1));
			actionButtons[i].transform.localPosition = new Vector3(-200f + 100f * i, -280f, 0f);
		}
		Set(action.GetComponent<ActionButtonGUI>(), "m_ActionButton", actionButtons);
		// Lock sprites, level texts and level sprites come one per action button, all named with
		// the 0-based index.
		Set(action.GetComponent<ActionButtonGUI>(), "m_ActionButtonLock", Many<tk2dSprite>(action, "ActionButtonLock", actions));
		Set(action.GetComponent<ActionButtonGUI>(), "m_ActionLvText", Many<UnityEngine.UI.Text>(action, "ActionLvText", actions));
		Set(action.GetComponent<ActionButtonGUI>(), "m_ActionLureLv", Many<tk2dSprite>(action, "ActionLureLv", actions));
		Link(action, "m_LureAction", summary);
		Link(gui, "mActionButton", action);
		// The preview manager gets the same action holder, which PreviewParts reads.
		Link(GameObject.Find("PreviewGameManager"), "m_ActionButtonGUI", action);
		// アイテムの窓: キャストの GUI のアイテムボタンで開き (ボタンは隠れる)、閉じるボタンで閉じる。行 Item00.. に所持数、
		// 枠、効果中の時計と暗幕。行のボタン (効果中は隠れる) で持っているアイテムの使う窓を開き、使うと一つ減って効果が付く
		GameObject itemButton = Button("ItemButton", Get<Transform>(array[1].gameObject, "GUI").gameObject, array[1].gameObject, "ItemWindowOpen");
		Link(gui, "mCastingItemButton", itemButton);
		GameObject itemWindow = Off("ItemWindowGUI", gui, typeof(ItemWindowGUI));
		ItemWindowGUI items = itemWindow.GetComponent<ItemWindowGUI>();
		Link(array[1].gameObject, "m_ItemWindow", itemWindow);
		// The casting panel hides and the item window shows the same single item button.
		Set(array[1], "m_HideGUI", new[] { itemButton });
		Set(items, "m_CloseShowIcon", new[] { itemButton });
		// Two hide buttons, HideButton0 and HideButton1.
		Set(items, "m_HideButton", Many<Transform>(itemWindow, "HideButton", 2));
		Button("ItemCloseButton", itemWindow, itemWindow, "CloseItemWindow");
		// 動画でコインをもらうボタン: 確かめの窓を開く (InGameGUIManager.ShowCoinGetReward)
		Button("CoinRewardButton", itemWindow, gui, "ShowCoinGetReward");
		// The use window is a switched-off child of the item window, with its use and close
		// buttons.
		GameObject use = Off("UseItemWindowGUI", itemWindow, typeof(UseItemWindowGUI));
		Link(use, "m_UseButton", Button("m_UseButton", use, use, "PressUseItemButton"));
		Button("CloseButton", use, use, "CloseItemUseWindow");
		int kinds = Bass3Define.ItemKindMax;
		UnityEngine.UI.Text[] possession = new UnityEngine.UI.Text[kinds];
		GameObject[] frames = new GameObject[kinds], useButtons = new GameObject[kinds], backs = new GameObject[kinds], blacks = new GameObject[kinds];
		ItemWindowGUI.TextTimer[] timers = new ItemWindowGUI.TextTimer[kinds];
		// Each row ItemNN holds a frame, a use button sending PressedUseButton to itself with its
		// index, a Num text on that button, back and dark cover objects, and three timer texts.
		for (int i = 0; i < kinds; i++)
		{
			GameObject row = Obj("Item" + i.ToString("D2"), itemWindow);
			frames[i] = Obj("Frame", row, typeof(tk2dSprite), typeof(BoxCollider));
			useButtons[i] = Button("UseButton", row, null, "PressedUseButton");
			useButtons[i].GetComponent<tk2dButton>().targetObject = useButtons[i];
			Set(useButtons[i].AddComponent<ItemUseButtonIndex>(), "m_ItemIndex", i);
			Link(useButtons[i], "m_UseItemWindowGUI", use);
			possession[i] = Obj("Num", useButtons[i], typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
			backs[i] = Obj("Back", row);
			blacks[i] = Obj("TimeBlack", row);
			timers[i] = new ItemWindowGUI.TextTimer();
			Set(timers[i], "Hours", Obj("Hours", row, typeof(UnityEngine.UI.Text)));
			Set(timers[i], "Minutes", Obj("Minutes", row, typeof(UnityEngine.UI.Text)));
			Set(timers[i], "Other", Obj("Other", row, typeof(UnityEngine.UI.Text)));
		}
		// The per-row arrays are stored after the loop. Their index i matches row ItemNN and
		// ItemUseButtonIndex.
		Set(items, "m_PossessionNumText", possession);
		Set(items, "m_IconFrame", frames);
		Set(items, "m_ItemNum", useButtons);
		Set(items, "m_BackIcon", backs);
		Set(items, "m_TimeBlackItem", blacks);
		Set(items, "m_TextTimer", timers);
		// The player reaches the landing panel directly.
		Link(player, "m_LandingGUI", array[4]);
		Link(gui, "mBoat", boat);
		// CommonGUI is a child of the manager, and several windows below link to it.
		GameObject common = Obj("CommonGUI", gui, typeof(CommonGUI));
		Link(gui, "m_CommonGUI", common);
		// 釣り上げの「次へ」でリザルト (貯金箱と残り時間の数・一言アイコン)、そこから釣りに戻る (空振りの戻りと同じく
		// Player がキャストに戻して時計を動かす) か、終えてメニューへ。ポーズのボタンはゲームメニュー、その終了でリザルト
		Button("LandingNextButton", Get<Transform>(array[4].gameObject, "GUI").gameObject, gui, "ChangeResultGUI");
		GameObject result = Get<Transform>(array[5].gameObject, "GUI").gameObject;
		// Three counters (coins, minutes, seconds), each with four digit sprites and a
		// NumberCounter. Each goes into a result panel field named like the counter.
		foreach (string f in new[] { "CoinNumber", "minutesNumber", "seconsNumber" })
		{
			GameObject counter = Obj(f, result);
			// Many only creates Digit0 to Digit3 here. Its returned array is not kept.
			Many<tk2dSprite>(counter, "Digit", 4);
			Link(array[5].gameObject, f, counter.AddComponent<NumberCounter>());
		}
		Link(array[5].gameObject, "guidIcon", Obj("guidIcon", result, typeof(tk2dSprite)));
		// Three comment sprite names for the result's guide icon.
		Set(array[5], "guidIconName", new[] { "g_result_comment_00", "g_result_comment_01", "g_result_comment_02" });
		// The fishing button sends closeRectangle to the player, and the end button sends
		// NextScene to the result panel.
		Button("ResultFishingButton", result, player, "closeRectangle");
		Button("ResultEndButton", result, array[5].gameObject, "NextScene");
		// The game menu's end button also sends ChangeResultGUI, so ending from the menu reaches
		// the result screen.
		Button("GameMenuEndButton", Get<Transform>(array[6].gameObject, "GUI").gameObject, gui, "ChangeResultGUI");
		// ゲームメニューから釣りに戻る (ポーズのボタンはキャストの画面だけに出る: 投げると隠れ、キャストの画面に戻ると出る)
		Button("GameMenuBackButton", Get<Transform>(array[6].gameObject, "GUI").gameObject, gui, "ChangeCastingGUI");
		// One pause button is shared by six fields on four objects. Convert gives each field the
		// object or its component.
		GameObject pause = Button("PauseButton", gui, gui, "ChangeGameMenuGUI");
		Link(gui, "m_PauseButton", pause);
		Link(gui, "mPauseButton", pause);
		Link(gui, "mPouseButtonBoxCollider", pause);
		Link(common, "m_PauseButton", pause);
		Link(array[1].gameObject, "m_PauseButton", pause);
		Link(array[2].gameObject, "m_PauseButton", pause);
		GameObject message = Obj("MessageGUI", gui, typeof(MessageGUI));
		Link(gui, "m_MessageGUI", message);
		// ヒット・フックオフ・コンティニュー・ボスの表示: 絵がはねて出て消える
		foreach (string f in new[] { "m_FishOnMessage", "m_HookOffMessage", "m_ContinueMessage", "m_Boss" })
		{
			Link(message, f, Off(f, message, typeof(tk2dSprite), typeof(ScaleBouncingAnimation), typeof(SpriteAlphaBouncingAnimation)));
		}
		// はねて (二段のスケール) 終わると MessageGUI の end…Scale (ヒットはチュートリアルの endScaleAnimation)、消えて end…Message
		foreach (string[] m in new[] { new[] { "m_FishOnMessage", "", "endFishOnMessage" }, new[] { "m_Boss", "", "endFishOnMessage" },
			new[] { "m_HookOffMessage", "endHookOffMessageScale", "endHookOffMessage" }, new[] { "m_ContinueMessage", "endContinueMessageScale", "endContinueMessage" } })
		{
			GameObject shown = message.transform.Find(m[0]).gameObject;
			ScaleBouncingAnimation pop = shown.GetComponent<ScaleBouncingAnimation>();
			// Two scale steps: 1.3 then 1.0, 0.15 seconds each.
			Rows(pop, "targetStatus", 2, i => new object[] { "targetScale", Vector3.one * (1.3f - 0.3f * i), "moveTime", 0.15f });
			// An empty name sends endScaleAnimation to the GUI manager instead of MessageGUI. That
			// applies to the fish-on and boss messages.
			if (m[1] == "") OnEnd(pop, gui, "endScaleAnimation");
			else OnEnd(pop, message, m[1]);
			// Alpha fading starts one second in and ends in the given MessageGUI method.
			Set(shown.GetComponent<SpriteAlphaBouncingAnimation>(), "delayTime", 1f);
			OnEnd(shown.GetComponent<SpriteAlphaBouncingAnimation>(), message, m[2]);
		}
		GameObject equip = Obj("EquipWindow", gui, typeof(EquipWindow));
		// WindowButtons adds LureOpenButton, LureCloseButton and LureBackButton to the equip
		// window.
		WindowButtons(equip, "Lure");
		Link(gui, "m_LureEquipWindow", equip);
		Link(equip, "m_LureModel", lureModel);
		Link(equip, "m_LureAction", summary);
		Link(equip, "m_BassLure", lure);
		Link(equip, "mCommonGUI", common);
		// Hide makes five switched-off parts. The Get below reads m_ParentObject.
		Hide(equip, "m_ParentObject", "m_BuyEndWindow", "m_BuyActiveWindow", "m_BuyCoinshortWindow", "m_TouchCover");
		Prefix(Child<AutoTextSetter>(equip.GetComponent<EquipWindow>(), "m_LureName"), "common/lure_name_");
		// ルアーの並び (開くと本体 m_ParentObject に): アイコン Icon_<番号> とその枠・鍵・レベル。アイコンの枠 i が出すのは
		// EquipWindow の並びの番号 (0,1 → 0,1、2,3 → 4,5、4.. → 8..) のルアーで、枠は番号がルアーの数に収まるだけ。押すと選ぶ
		int lures = (int)BassLure.LureType.Num;
		GameObject lureParent = Get<Transform>(equip, "m_ParentObject").gameObject;
		GameObject lureEquip = Obj("LureEquip", lureParent);
		Link(equip, "m_LureEquip", lureEquip);
		GameObject lureCursor = Obj("SelectCursor", lureParent);
		Link(equip, "m_SelectCursor", lureCursor);
		// The slot-to-lure map skips two indexes after slot 1 and four after slot 3. Slots 0 and 1
		// give lures 0 and 1, slots 2 and 3 give 4 and 5, slot 4 gives 8.
		Func<int, int> slotLure = i => i >= 4 ? i + 4 : i >= 2 ? i + 2 : i;
		int slots = 0;
		while (slotLure(slots) < lures) slots++;
		LureIconSelect[] icons = new LureIconSelect[slots];
		for (int i = 0; i < slots; i++)
		{
			// Icons are named by lure index, so slot 2 is Icon_4. Each sends pushLureIcon to
			// itself, 40 apart in x.
			GameObject icon = Button("Icon_" + slotLure(i), lureEquip, null, "pushLureIcon");
			icon.GetComponent<tk2dButton>().targetObject = icon;
			icon.transform.localPosition = new Vector3(40f * i, 0f, 0f);
			icons[i] = icon.AddComponent<LureIconSelect>();
			Set(icons[i], "LureIndex", slotLure(i));
			Link(icon, "m_EquipWindow", equip);
			Link(icon, "m_LureEquip", lureEquip);
			Link(icon, "m_SelectCursor", lureCursor);
			// 当たりは切っておく: 窓がルアーを持っているアイコンだけ入れる (持っていないものは入れたまま = 押せない)
			icon.GetComponent<BoxCollider>().enabled = false;
		}
		// The same icon array fills both fields.
		Link(equip, "m_LureIconSelect", icons);
		Link(equip, "m_LureIcon", icons);
		foreach (string f in new[] { "m_LureLockIcon", "m_LureFrame", "m_LureLvText", "m_LureNumText" })
		{
			// Each field gets a holder object named after it with one child per lure, for example
			// m_LureLockIcon0.
			Link(equip, f, Many<Transform>(Obj(f, equip), f, lures));
		}
		foreach (string f in new[] { "m_HideEquipButtonPress", "m_HideButton", "m_ReturnButton" })
		{
			// Two children each for the hide, return and button-press parts.
			Link(equip, f, Many<Transform>(Obj(f, equip), f, 2));
		}
		// 魚を見つける範囲の箱 (キャストポイントのカメラが狙いの先に置く): 大きさはコースとルアーごとの表、辺は 12 本の線
		GameObject castPointCamera = GameObject.Find("CastPointCamera");
		GameObject rangeBox = Obj("FishRangeBox", castPointCamera, typeof(FishRangeBox));
		Link(castPointCamera, "m_FishRangeBox", rangeBox);
		// Twelve LineRenderer children, Line0 to Line11.
		Set(rangeBox.GetComponent<FishRangeBox>(), "mLinePoint", Many<LineRenderer>(rangeBox, "Line", 12));
		LureInfoTbl.BoxScale[] boxScales = new LureInfoTbl.BoxScale[(int)GameManager.CourseType.Num];
		// Array elements are written in place, so each course gets one size, (8, 3, 8).
		for (int c = 0; c < boxScales.Length; c++) boxScales[c].boxSize = new[] { new Vector3(8f, 3f, 8f) };
		// Every lure row receives the same boxScales array instance, since Convert passes values
		// of the field's type unchanged.
		Rows(Child<LureInfoTbl>(rangeBox.GetComponent<FishRangeBox>(), "m_LureInfoTbl"), "m_LureInfo", lures, i => new object[] { "BoxScaleSize", boxScales });
		// ロッドの装備窓: 開くと本体 (m_ParentObject) にロッドのアイコン Icon_<番号> (押すと TackleIconSelect)
		int rods = (int)TackleManager.TackleType.MaxID;
		// 装備のタックルの性能とリールのゲージ
		Obj("TackleManager", null, typeof(TackleManager));
		GameObject tackle = Obj("TackleEquipWindow", gui, typeof(TackleEquipWindow));
		WindowButtons(tackle, "Tackle");
		Link(tackle, "mCommonGUI", common);
		Link(tackle, "m_BoatGUI", array[0]);
		// m_TouchBackButton is already linked by WindowButtons, so Hide skips it and makes the
		// other five.
		Hide(tackle, "m_ParentObject", "m_BuyEndWindow", "m_BuyActiveWindow", "m_BuyCoinshortWindow", "m_TouchCover", "m_TouchBackButton");
		Prefix(Child<AutoTextSetter>(tackle.GetComponent<TackleEquipWindow>(), "m_TackleName"), "common/tackle_name_");
		Prefix(Child<AutoTextSetter>(tackle.GetComponent<TackleEquipWindow>(), "m_TackleDescription"), "common/tackle_description_");
		GameObject rodParent = Get<Transform>(tackle, "m_ParentObject").gameObject;
		GameObject rodEquip = Obj("TackleEquip", rodParent);
		GameObject cursor = Obj("SelectCursor", rodParent);
		Link(tackle, "m_TackleEquip", rodEquip);
		Link(tackle, "m_SelectCursor", cursor);
		tk2dSprite[] rodIcons = new tk2dSprite[rods];
		for (int i = 0; i < rods; i++)
		{
			// Each rod icon sends pushTackleIcon to itself, carries RodIndex i, and sits 40 apart
			// in x.
			GameObject icon = Obj("Icon_" + i, rodEquip, typeof(tk2dSprite), typeof(BoxCollider), typeof(TackleIconSelect), typeof(tk2dButton));
			icon.transform.localPosition = new Vector3(40f * i, 0f, 0f);
			icon.GetComponent<tk2dButton>().targetObject = icon;
			icon.GetComponent<tk2dButton>().messageName = "pushTackleIcon";
			Set(icon.GetComponent<TackleIconSelect>(), "RodIndex", i);
			Link(icon, "m_SelectCursor", cursor);
			Link(icon, "m_RodEquip", rodEquip);
			Link(icon, "m_TackleEquipWindow", tackle);
			rodIcons[i] = icon.GetComponent<tk2dSprite>();
		}
		Link(tackle, "m_TackleIcon", rodIcons);
		// Lock sprites and texts, one per rod, in holder objects under the rod parent.
		Link(tackle, "m_TackleLockIcon", Many<tk2dSprite>(Obj("TackleLockIcon", rodParent), "Lock", rods));
		Link(tackle, "m_TackleText", Many<UnityEngine.UI.Text>(Obj("TackleText", rodParent), "Text", rods));
		Link(tackle, "m_HideButton", Many<Transform>(Obj("HideButton", tackle), "HideButton", 2));
		// The virtual pad is linked to both the manager and CommonGUI.
		GameObject pad = Obj("VirtualPad", gui, typeof(VirtualPad));
		Link(gui, "mVirtualPad", pad);
		Link(common, "VirtualPad", pad);
		// ファイトの操作 (竿の左右・リール・当たり枠) はファイトの GUI の中
		GameObject fight = Get<Transform>(array[3].gameObject, "GUI").gameObject;
		GameObject hitBox = Obj("HitBoxCollision", fight, typeof(HitBoxCollision));
		GameObject rod = Obj("RodButtonGUI", fight, typeof(RodButtonGUI));
		foreach (string f in new[] { "m_RodLeftButton", "m_RodRightButton", "m_RodLeftUpButton", "m_RodRightUpButton" })
		{
			// The four slide buttons have PushSlideButton and a collider but no tk2dButton. The
			// left-down button gets a tk2dButton instead.
			Link(rod, f, Obj(f, rod, typeof(tk2dSprite), typeof(PushSlideButton), typeof(BoxCollider)));
		}
		Link(rod, "m_RodLeftDownButton", Obj("m_RodLeftDownButton", rod, typeof(tk2dSprite), typeof(tk2dButton), typeof(BoxCollider)));
		// Two reel buttons and two swipe displays.
		Link(rod, "m_ReelButton", Many<Transform>(rod, "ReelButton", 2));
		Link(rod, "m_SwipeDisplay", Many<FallAlphaBouncingAnimation>(rod, "SwipeDisplay", 2));
		GameObject reel = Obj("ReelRotation", fight, typeof(tk2dSprite), typeof(tk2dButton), typeof(BoxCollider), typeof(ReelRotation));
		// リールは右下 (押している間巻く)
		reel.transform.localPosition = new Vector3(330f, -200f, 0f);
		// A 160 by 160 touch area at (330, -200), in native pixels.
		reel.GetComponent<BoxCollider>().size = new Vector3(160f, 160f, 1f);
		// 押し続けると 0.5 秒ごとに巻く
		Set(reel.GetComponent<ReelRotation>(), "mIsTouchFlagTimeMax", 15f);
		Link(rod, "m_ReelRotation", reel);
		// ファイト枠: 四隅と、枠を指で動かすタッチフィルター (画面全体、ボタンの奥)
		GameObject fightFrame = Obj("HitBoxFrameGUI", fight, typeof(HitBoxFrameGUI));
		Set(fightFrame.GetComponent<HitBoxFrameGUI>(), "mFightFrame", Many<tk2dSprite>(fightFrame, "FightFrame", 4));
		GameObject filter = Button("FightTouchFilter", fight, fightFrame, "PushtTouchFilter");
		// At z 5 the filter is farther from the camera than the buttons at z 0, so buttons in
		// front get touches first.
		filter.transform.localPosition = new Vector3(0f, 0f, 5f);
		// Twice the native width by the native height, so screens wider than native still fall
		// inside.
		filter.GetComponent<BoxCollider>().size = new Vector3(Bass3Define.OriginalWidth * 2f, Bass3Define.OriginalHeight, 1f);
		Link(fightFrame, "m_TouchFilter", filter);
		Link(hitBox, "m_Frame", fightFrame);
		// The frame is shared by the hit box and the reel.
		Link(reel, "m_HitFrame", fightFrame);
		// リールのゲージ (ファイト枠に魚がいる間たまる)
		Obj("LockOnGauge", fight, typeof(LockOnGauge));
		Link(rod, "m_HitBoxCollision", hitBox);
		Link(reel, "m_HitBoxCollision", hitBox);
		// The underwater fight camera was created earlier in Game, so Find succeeds.
		Link(reel, "m_UnderWaterFightCamera", GameObject.Find("UnderwaterFightCamera"));
		// ダメージの数とアタックレベルの表示 (文字が薄れて消える)
		foreach (string f in new[] { "m_DamageText", "m_AttackLevelNum", "m_AttackLevelUI" })
		{
			Link(reel, f, Obj(f, reel, typeof(UnityEngine.UI.Text), typeof(SpriteAlphaBouncingAnimationUnityText)));
		}
		// FishManager was created in Game before InGameGUI was called.
		Link(GameObject.Find("FishManager"), "m_HitBoxCollision", hitBox);
		Link(gui, "mRodButton", rod);
		Link(player, "m_ReelRotation", reel);
		Link(reel, "mCommonGUI", common);
		// ミッション・VS で狙う魚の絵: 一種の時の大きな絵と、二種の時の二つ (押すと魚の説明)
		GameObject targetFish = Obj("TargetMissionGUI", gui, typeof(TargetMissionGUI));
		Link(targetFish, "m_FishIconOnes", Obj("m_FishIconOnes", targetFish, typeof(tk2dSprite), typeof(tk2dButton)));
		Set(targetFish.GetComponent<TargetMissionGUI>(), "m_FishIcon", new[] {
			Obj("FishIcon0", targetFish, typeof(tk2dSprite), typeof(tk2dButton)), Obj("FishIcon1", targetFish, typeof(tk2dSprite), typeof(tk2dButton)) });
		Link(gui, "m_TargetMissionGUI", targetFish);
		// ミッションの条件の表示: 数・重さ・大きさの枠は左右二つ、魚種釣りのアイコンは五つ
		GameObject solo = Obj("SoloMissionGUI", gui, typeof(SoloMissionGUI));
		// FishNumFrame is a non-public nested type, so it is reached by reflection and built
		// through NumFrame.
		Type frame = typeof(SoloMissionGUI).GetNestedType("FishNumFrame", BindingFlags.NonPublic);
		foreach (string f in new[] { "m_FishNumFrame", "mOverWeightParameter", "m_OverSizeParameter", "m_SizeTypeParameter" })
		{
			// The object array passes through Convert, which copies it into a FishNumFrame array.
			// Each field gets frames f0 and f1.
			Set(solo.GetComponent<SoloMissionGUI>(), f, new[] { NumFrame(frame, solo, f + "0"), NumFrame(frame, solo, f + "1") });
		}
		Set(solo.GetComponent<SoloMissionGUI>(), "m_BossParameter", NumFrame(frame, solo, "m_BossParameter"));
		// Five kind icons, FishKindIcon0 to FishKindIcon4, each with a fishIcon sprite.
		GameObject[] kindIcons = new GameObject[5];
		for (int i = 0; i < kindIcons.Length; i++)
		{
			kindIcons[i] = Obj("FishKindIcon" + i, solo);
			Obj("fishIcon", kindIcons[i], typeof(tk2dSprite));
		}
		Set(solo.GetComponent<SoloMissionGUI>(), "m_FishKindIconObject", kindIcons);
		Link(solo, "mTotalWeightFishKind", Obj("mTotalWeightFishKind", solo, typeof(UnityEngine.UI.Text), typeof(AutoTextSetter)));
		// ミッション・VS の順位パネル: プレイヤーと NPC の一人ずつ (数・重さ・長さ・順位、顔と服)
		MissionMoveGUI move = Obj("MissionMoveGUI", gui, typeof(MissionMoveGUI)).GetComponent<MissionMoveGUI>();
		// One panel for the player plus one per NPC.
		int rivals = Bass3Define.NpcMaxNum + 1;
		AutoScalePosition[] rankers = Many<AutoScalePosition>(move.gameObject, "MissionMove", rivals);
		foreach (AutoScalePosition panel in rankers)
		{
			GameObject canvas = Obj("Canvas", panel.gameObject);
			// Each panel's name text starts with prefix mission/npc_name_ and number 00.
			Prefix(Obj("missionRankerName", canvas, typeof(UnityEngine.UI.Text), typeof(AutoTextSetter)).GetComponent<AutoTextSetter>(), "mission/npc_name_");
			// The first entry of each group names the box, and the rest are text children inside
			// it: three in FishNum, two each in Weight and Length.
			foreach (string[] group in new[] { new[] { "FishNum", "missionRankerFish", "missionRankerFishX", "missionRankerFishNum" },
				new[] { "Weight", "missionRankerWeight", "missionRankerWeightUnit" }, new[] { "Length", "missionRankerLength", "missionRankerLengthUnit" } })
			{
				GameObject box = Obj(group[0], canvas);
				for (int i = 1; i < group.Length; i++) Obj(group[i], box, typeof(UnityEngine.UI.Text));
			}
		}
		Set(move, "m_MissionMove", rankers);
		foreach (string f in new[] { "m_MissionDisplayFishNum", "m_MissionDisplayWeight", "m_MissionDisplayLength", "m_MissionDisplayWeightUnit", "m_MissionDisplayLengthUnit" })
		{
			// Five text arrays and three sprite arrays, one item per rival.
			Set(move, f, Many<UnityEngine.UI.Text>(move.gameObject, f, rivals));
		}
		foreach (string f in new[] { "m_MissionDisplayRank", "mFaceTexture", "mClothesTexture" })
		{
			Set(move, f, Many<tk2dSprite>(move.gameObject, f, rivals));
		}
		// Empty arrays, so the panel has nothing extra to hide.
		Set(move, "m_HideTexture", new MeshRenderer[0]);
		Set(move, "m_HideText", new UnityEngine.UI.Text[0]);
		// TargetInfo's two windows and filter start hidden.
		Hide(Obj("TargetInfo", gui, typeof(TargetInfo)), "m_TargetInfoWindow_Solo", "m_TargetInfoWindow_Multi", "m_Filter");
		Obj("SonarManager", gui, typeof(SonarManager));
		Obj("WideSonarManager", gui, typeof(WideSonarManager));
		// タイムアップ: 文字が出て消えると (EndAnime) ミッションの成否の GUI を出す
		GameObject timeUp = Off("mTimeUpAlphaAnime", gui, typeof(TimeUpAlphaAnime));
		GameObject timeUpText = Obj("TimeUpText", timeUp, typeof(tk2dSprite), typeof(SpriteAlphaBouncingAnimation));
		Set(timeUpText.GetComponent<SpriteAlphaBouncingAnimation>(), "targetObject", timeUp);
		Set(timeUpText.GetComponent<SpriteAlphaBouncingAnimation>(), "methodName", "EndAnime");
		Link(timeUp, "m_TimeUpAlphaAnim", timeUpText);
		Link(gui, "mTimeUpAlphaAnime", timeUp);
		// ミッション・VS のクリア: 星の数を決めて残し、釣果の記録 (閉じたログ) へ進む
		GameObject fishLog = Off("FishLogGUI", gui, typeof(FishLogGUI));
		GameObject battleLog = Off("BattleMissionLogGUI", gui, typeof(BattleMissionLogGUI));
		foreach (string f in new[] { "m_MissionClearGUI", "m_VsClearGUI" })
		{
			// The mission and VS clear screens share one setup.
			GameObject clear = Off(f, gui, typeof(MissionClearAnime));
			MissionClearAnime anime = clear.GetComponent<MissionClearAnime>();
			// Three star transforms, three share stars and three fast-clear bonus transforms.
			Set(anime, "mMissionStar", Many<Transform>(clear, "Star", 3));
			Set(anime, "mShareMissionClearStar", Many<tk2dSprite>(clear, "ShareStar", 3));
			Set(anime, "mFastClearBonus", Many<Transform>(clear, "FastClearBonus", 3));
			Link(clear, "mMissionClear", Obj("mMissionClear", clear, typeof(tk2dSprite), typeof(ScaleBouncingAnimation), typeof(SpriteAlphaBouncingAnimation)));
			Link(clear, "filter", Obj("filter", clear, typeof(MeshRenderer)));
			Link(clear, "m_FishLogGUI", fishLog);
			Link(clear, "m_BattleMissionLogGUI", battleLog);
			Link(clear, "m_LandingGUI", GameObject.Find("LandingGUI"));
			Link(gui, f, clear);
			// 「クリア」がはねて出て (ScaleAnimeEnd)、星が一つずつ回り (StarRotationChange0N、次の回転で StarRotationEnd0N)、OK のボタン
			ScaleBouncingAnimation pop = clear.transform.Find("mMissionClear").GetComponent<ScaleBouncingAnimation>();
			// One step to scale 1 in 0.3 seconds, ending with ScaleAnimeEnd on the clear screen.
			Rows(pop, "targetStatus", 1, i => new object[] { "targetScale", Vector3.one, "moveTime", 0.3f });
			OnEnd(pop, clear, "ScaleAnimeEnd");
			// Last alpha is 1, so the clear text stays visible after fading in.
			Set(pop.GetComponent<SpriteAlphaBouncingAnimation>(), "lastAlpha", 1f);
			for (int i = 0; i < 3; i++)
			{
				// Star i comes from Many above. Its spin turns 450 degrees about y in 0.25 seconds
				// and then sends StarRotationChange00, 01 or 02.
				RotationBouncingAnimation spin = clear.transform.Find("Star" + i).gameObject.AddComponent<RotationBouncingAnimation>();
				spin.gameObject.AddComponent<tk2dSprite>();
				Set(spin, "rotationVector", new Vector3(0f, 450f, 0f));
				Set(spin, "rotationTime", 0.25f);
				OnEnd(spin, clear, "StarRotationChange0" + i);
			}
			// The OK button sends TouchOkButton to the clear screen.
			Link(clear, "mOkButton", Button("mOkButton", clear, clear, "TouchOkButton"));
		}
		// ミッション・VS の失敗: 「失敗」が落ちて (StartRotation)、回って (EndRotation)、少し待つと釣果の記録 (VS は結果の記録)
		foreach (string f in new[] { "m_MissionFailedGUI", "m_VsFailedGUI" })
		{
			// The mission and VS failed screens also share one setup.
			GameObject failed = Off(f, gui, typeof(MissionFailedGUIMove));
			GameObject failedText = Obj("FailedText", failed, typeof(tk2dSprite), typeof(AutoScalePosition), typeof(FallBouncingAnimation), typeof(RotationBouncingAnimation));
			FallBouncingAnimation fall = failedText.GetComponent<FallBouncingAnimation>();
			// The text falls to the origin in 0.3 seconds, then StartRotation. It spins 360
			// degrees about z in 0.25 seconds, then EndRotation.
			Set(fall, "targetPositions", new[] { Vector2.zero });
			Set(fall, "moveTimes", new[] { 0.3f });
			OnEnd(fall, failed, "StartRotation");
			RotationBouncingAnimation spin = failedText.GetComponent<RotationBouncingAnimation>();
			Set(spin, "rotationVector", new Vector3(0f, 0f, 360f));
			Set(spin, "rotationTime", 0.25f);
			OnEnd(spin, failed, "EndRotation");
			Link(failed, "mFallBouncingAnimeStart", fall);
			Link(failed, "mAutoScalePosStart", failedText);
			Link(failed, "mFallBouncingAnimeRotation", spin);
			Link(failed, "filter", Obj("filter", failed, typeof(MeshRenderer)));
			// One second of wait before the log opens.
			Set(failed.GetComponent<MissionFailedGUIMove>(), "mInScreenWaitTime", 1f);
			Link(failed, "m_FishLogGUI", fishLog);
			Link(failed, "m_BattleMissionLogGUI", battleLog);
			Link(gui, f, failed);
		}
		// VS の結果の記録: 自分と相手の三行 (枠、名前、顔と服、条件ごとの数値と単位、自分の印)、OK でメニューへ
		BattleMissionLogGUI battleRows = battleLog.GetComponent<BattleMissionLogGUI>();
		GameObject[] rankRows = new GameObject[3];
		// Three rank rows, Rank0 to Rank2, each with a sprite. Both frame fields share the array.
		for (int i = 0; i < rankRows.Length; i++) rankRows[i] = Obj("Rank" + i, battleLog, typeof(tk2dSprite));
		Set(battleRows, "m_RankFrame", rankRows);
		Set(battleRows, "m_RankingFrame", rankRows);
		foreach (string f in new[] { "m_NameText", "m_Index0_TypeA", "m_Index0_TypeB", "m_Index0_TypeC", "m_UnitIndex0_TypeA",
			"m_UnitIndex0_TypeB", "m_UnitIndex0_TypeC", "m_Index1", "m_UnitIndex1" })
		{
			// Each field gets one text per row, named without "m_", for example NameText. Convert
			// turns the GameObject array into Text.
			Set(battleRows, f, Array.ConvertAll(rankRows, r => Obj(f.Substring(2), r, typeof(UnityEngine.UI.Text))));
		}
		// Face and clothes sprites and a plain Result object per row.
		Set(battleRows, "m_FaceTexture", Array.ConvertAll(rankRows, r => Obj("Face", r, typeof(tk2dSprite))));
		Set(battleRows, "m_ClothesTexture", Array.ConvertAll(rankRows, r => Obj("Clothes", r, typeof(tk2dSprite))));
		Set(battleRows, "m_Result", Array.ConvertAll(rankRows, r => Obj("Result", r)));
		Set(battleRows, "mShareMissionClearStar", Many<tk2dSprite>(battleLog, "ShareStar", 3));
		// OK sends LoadMainMenu to the battle log.
		Link(battleLog, "m_OkButton", Button("BattleLogOkButton", battleLog, battleLog, "LoadMainMenu"));
		// フリーフィッシングの時間切れ: 「釣り終了」が出て消えると (EndAnime 二度) 釣果の記録、その OK でメニューへ
		GameObject fishingEnd = Off("mFishingEndGUI", gui, typeof(FishingEndGUI));
		GameObject fishingEndText = Obj("FishingEndText", fishingEnd, typeof(tk2dSprite), typeof(SpriteAlphaBouncingAnimation));
		// Last alpha is 1 here too, and EndAnime goes to the fishing-end object.
		Set(fishingEndText.GetComponent<SpriteAlphaBouncingAnimation>(), "lastAlpha", 1f);
		Set(fishingEndText.GetComponent<SpriteAlphaBouncingAnimation>(), "targetObject", fishingEnd);
		Set(fishingEndText.GetComponent<SpriteAlphaBouncingAnimation>(), "methodName", "EndAnime");
		Link(fishingEnd, "m_FishingEndAlphaAnim", fishingEndText);
		Link(fishingEnd, "m_FishLogGUI", fishLog);
		Link(gui, "mFishingEndGUI", fishingEnd);
		// The log's OK and quit buttons both send LoadMainMenu, while back sends CloseFishLog.
		Link(fishLog, "m_OkButton", Button("m_OkButton", fishLog, fishLog, "LoadMainMenu"));
		Link(fishLog, "m_QuitButton", Button("m_QuitButton", fishLog, fishLog, "LoadMainMenu"));
		Link(fishLog, "m_BackButton", Button("m_BackButton", fishLog, fishLog, "CloseFishLog"));
		// 釣果の記録からメニューへ戻る LogGUI (トーナメントは成績を送り、今の順位の窓を出して、その OK でメニューへ):
		// 確かめの窓とその文、押せなくする戻るボタン (記録の OK と終了)
		GameObject logGui = Obj("LogGUI", gui, typeof(LogGUI));
		Link(gui, "m_LogGUI", logGui);
		GameObject logDialog = Off("m_ConfirmationDialog", logGui);
		Link(logGui, "m_ConfirmationDialog", logDialog);
		Link(logGui, "m_ConfirmationDialogText", Obj("Text", logDialog, typeof(tk2dTextMesh), typeof(AutoTextSetter)));
		// Both colliders come from the buttons just made, which Button always gives a BoxCollider.
		Link(logGui, "m_QuitBoxCollider", new[] { Get<BoxCollider>(fishLog, "m_OkButton"), Get<BoxCollider>(fishLog, "m_QuitButton") });
		GameObject nowRank = Obj("TournamentEndNowRankGUI", logGui, typeof(TournamentEndNowRankGUI));
		Link(logGui, "m_TournamentEndNowRankGUI", nowRank);
		Hide(nowRank, "mFilter", "mParent");
		// The rank window's OK is in its hidden body and sends ReturnMenu.
		Link(nowRank, "m_OKButton", Button("m_OKButton", Get<Transform>(nowRank, "mParent").gameObject, nowRank, "ReturnMenu"));
		// ミッションと VS の開始ポップアップ (同じ VSStartGUI、文言はモードで変わる): 出ると時計を止め、既定の状態の
		// クリップのイベントで文字と飾りを出し、閉じて (開始のフィルターも) 時計を戻す
		GameObject startFilter = Off("m_MissionStartFilter", gui);
		Link(gui, "m_MissionStartFilter", startFilter);
		// Mission and VS starts share one VSStartGUI setup.
		foreach (string start in new[] { "m_MissionStartGUI", "m_VSStartGUI" })
		{
			GameObject vsStart = Off(start, gui, typeof(Animator), typeof(VSStartGUI));
			Link(gui, start, vsStart);
			Link(vsStart, "m_MissionFilter", startFilter);
			foreach (string f in new[] { "m_MissionStartAlphaBouncing", "m_MissionStartAlphaBouncing2" })
			{
				// Each alpha field gets a one-element array.
				Set(vsStart.GetComponent<VSStartGUI>(), f, new[] { Obj(f + "0", vsStart, typeof(tk2dSprite), typeof(SpriteAlphaBouncingAnimation)) });
			}
			Link(vsStart, "m_MissionStartAlphaBouncingText", Obj("StartText", vsStart, typeof(UnityEngine.UI.Text), typeof(SpriteAlphaBouncingAnimationUnityText)));
			Link(vsStart, "m_DescriptionText", Obj("Description", vsStart, typeof(UnityEngine.UI.Text), typeof(AutoTextSetter)));
			Link(vsStart, "m_LastEffect", Off("LastEffect", vsStart));
			// The clip lasts 3.5 seconds. Two events fire at 0.3, one at 3 and one at 3.5.
			AnimationClip popup = new AnimationClip { name = "VSStart", length = 3.5f };
			popup.events = new[] { Event(0.3f, "MissionStartScaleBouncingComp"), Event(0.3f, "MissionStartScaleBouncingComp2"),
				Event(3f, "AlphaBouncingComp"), Event(3.5f, "LastAlphaBouncingComp") };
			// The controller's default state is the clip, named by the clip's own name.
			vsStart.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { popup }, defaultState = popup.name };
		}
		// Fields already linked above (the start windows, filter, time up, fishing end, log, clear
		// and failed screens) are skipped. The rest get switched-off children, which the tutorial
		// and reward code below reads, so this Hide must come first.
		Hide(gui, "m_MissionStartGUI", "m_VSStartGUI", "m_MissionStartFilter", "mTextUpWindow", "mTextUnderWindow",
			"mTouchFilter", "m_RodEvaluation", "m_ReelButtonEmission", "mItemEffectEnd", "mSkipConfirmationGUI", "m_TutorialGUI",
			"mAutoMoveTestCube", "mHookOffReward", "mCoinRewardConfirmationGUI", "mExtendTimeConfirmationGUI", "filter", "mTimeUpAlphaAnime",
			"mFishingEndGUI", "m_LogGUI", "mComboUI", "mBackRectangle", "m_RewardCoinWindow", "m_OverSizedLineBreakGUI", "m_VsClearGUI",
			"m_MissionClearGUI", "m_VsFailedGUI", "m_MissionFailedGUI");
		// チュートリアル: タップで説明を進める幕、スキップのボタンと確かめの窓 (はい・いいえ)、船が止まると出るフィッシングボタン
		// (キャスティングの画面へ)、投げるボタン、アクションの一つ目 (巻く)、ファイトのリール (リールボタン)、釣り上げの「次へ」 (説明の間は隠す)
		tk2dButton touchFilter = Get<Transform>(gui, "mTouchFilter").gameObject.AddComponent<tk2dButton>();
		touchFilter.gameObject.AddComponent<BoxCollider>();
		touchFilter.targetObject = gui;
		touchFilter.messageName = "TouchFilter";
		// The skip button starts switched off. Its yes and no buttons sit in the confirmation
		// window.
		GameObject skip = Button("SkipButton", gui, gui, "SkipTutorial");
		skip.SetActive(false);
		Link(gui, "mSkipButton", skip);
		GameObject skipConfirmation = Get<Transform>(gui, "mSkipConfirmationGUI").gameObject;
		Button("SkipYesButton", skipConfirmation, gui, "TouchYesButton");
		Button("SkipNoButton", skipConfirmation, gui, "TouchNoButton");
		// The fishing button sends castingCoroutine to the manager and starts switched off.
		GameObject fishingButton = Button("FishingButton", gui, gui, "castingCoroutine");
		fishingButton.AddComponent<AutoScaleSpriteXY>();
		fishingButton.SetActive(false);
		Link(gui, "mFishingButton", fishingButton);
		Link(gui, "mCastingButton", Get<BoxCollider>(array[1].gameObject, "m_CastingButton"));
		// The tutorial's twitch button is action button 0, and its reel button is the fight reel.
		Link(gui, "mTwitchButton", actionButtons[0]);
		actionButtons[0].AddComponent<AutoScaleSpriteXY>();
		Link(array[1].gameObject, "m_TutorialGUI", Get<Transform>(gui, "m_TutorialGUI").gameObject);
		Link(gui, "mReelButton", reel);
		reel.AddComponent<AutoScaleSpriteXY>();
		// Find works because the landing next button was created under that GUI earlier.
		Link(gui, "mNextButton", Get<Transform>(array[4].gameObject, "GUI").Find("LandingNextButton").gameObject);
		// タイムアップの延長 (動画の報酬): 見る・見ないのボタン (閉じておく)、確かめる窓のはい・いいえ、暗くする幕。
		// 見終わると「再出発」の文字がはねて (ReStartScaleBouncingStart)、薄れて消えると (ReStartAlphaBouncingEnd) 時計が戻る
		Set(gui.GetComponent<InGameGUIManager>(), "mRewardIsReadyFlag", true);
		// Look and not-look buttons start switched off. The yes and no buttons sit in the extend
		// window.
		GameObject look = Button("TimeUpLookButton", gui, gui, "LookTimeUpMovie");
		GameObject notLook = Button("NotTimeUpLookButton", gui, gui, "NotLookTimeUpMovie");
		Link(gui, "mTimeUpLookButton", look);
		Link(gui, "mNotTimeUpLookButton", notLook);
		look.SetActive(false);
		notLook.SetActive(false);
		GameObject extend = Get<Transform>(gui, "mExtendTimeConfirmationGUI").gameObject;
		Button("ExtendTimeYesButton", extend, gui, "DecideLookTimeUpMovie");
		Button("ExtendTimeNoButton", extend, gui, "DecideNotLookTimeUpMovie");
		// コインの動画の報酬を確かめる窓: はいで動画、見終わるとコインが入る (GetRewardCoin)
		GameObject coinReward = Get<Transform>(gui, "mCoinRewardConfirmationGUI").gameObject;
		// Yes and no for the coin reward, both sending to the manager.
		Button("CoinRewardYesButton", coinReward, gui, "DecideShowCoinReward");
		Button("CoinRewardNoButton", coinReward, gui, "NotDecideShowCoinReward");
		// コインをもらった窓は自分の閉じるボタンで閉じる (CloseWindow)
		GameObject rewardCoin = Get<Transform>(gui, "m_RewardCoinWindow").gameObject;
		// CloseWindow is added to the hidden window, and its close button sends PushClose to it.
		rewardCoin.AddComponent<CloseWindow>();
		Button("RewardCoinCloseButton", rewardCoin, rewardCoin, "PushClose");
		// バレ・ラインブレイクのやり直し (動画の報酬) の窓: 魚の名前・大きさ・大きさの絵、リワードかラインブレイクの文と飾り、
		// 見る (動画を見てファイトをやり直す)・見ない (逃がして投げ直しへ) のボタン
		GameObject hookOff = Get<Transform>(gui, "mHookOffReward").gameObject;
		// HookOffRewardGUI is added to the hidden child that Hide made.
		HookOffRewardGUI offer = hookOff.AddComponent<HookOffRewardGUI>();
		Set(offer, "m_RewardText", Obj("RewardText", hookOff, typeof(UnityEngine.UI.Text), typeof(AutoTextSetter)));
		// Two text directory strings, one per case.
		Set(offer, "m_RewardText_Directory", "common/hook_off_reward");
		Set(offer, "m_LineBreakText_Directory", "common/line_break_impossible");
		Set(offer, "m_RewardObject", new[] { Obj("RewardIcon", hookOff, typeof(tk2dSprite)) });
		Set(offer, "m_LineBreakObject", new[] { Obj("LineBreakIcon", hookOff, typeof(tk2dSprite)) });
		Link(gui, "mHookOffFishName", Obj("FishName", hookOff, typeof(UnityEngine.UI.Text), typeof(AutoTextSetter)));
		Link(gui, "mHookOffFishSize", Obj("FishSize", hookOff, typeof(UnityEngine.UI.Text)));
		Link(gui, "mHookOffFishSizeImage", Obj("FishSizeImage", hookOff, typeof(tk2dSprite)));
		Button("HookOffLookButton", hookOff, gui, "LookMovieReward");
		Button("NotHookOffLookButton", hookOff, gui, "NotLookMovieReward");
		// 逃げた魚を水中カメラが追う時間 (1 秒に 30): 半分で窓が出て、終わると止まる
		Set(GameObject.Find("UnderwaterFightCamera").GetComponent<UnderwaterFightCamera>(), "mMaxMoveTime", 60f);
		// 大きすぎてラインが切れた時の窓: 魚 (名前・大きさ・大きさの絵) と耐えられるタックル (階級・アイコン・名前)、閉じるボタン (投げ直しへ)
		GameObject overSized = Get<Transform>(gui, "m_OverSizedLineBreakGUI").gameObject;
		overSized.AddComponent<OverSizedLineBreakGUI>();
		// Three sprites and two texts, each named after its field.
		foreach (string f in new[] { "m_TackleCategory", "m_TackleIcon", "m_FishSizeCategory" }) Link(overSized, f, Obj(f, overSized, typeof(tk2dSprite)));
		foreach (string f in new[] { "m_TackleText", "m_FishNameText" }) Link(overSized, f, Obj(f, overSized, typeof(UnityEngine.UI.Text), typeof(AutoTextSetter)));
		Link(overSized, "m_FishSizeText", Obj("m_FishSizeText", overSized, typeof(UnityEngine.UI.Text)));
		// タックルの名前は耐えられるタックルの一つ前の番号で読む (00 がアマチュア)
		Prefix(Get<AutoTextSetter>(overSized, "m_TackleText"), "common/oversize_tackle_");
		// The close button sends NotLookMovieReward to the manager, like the not-look button.
		Button("OverSizedCloseButton", overSized, gui, "NotLookMovieReward");
		// Hide made the filter child, and it gets a MeshRenderer here.
		Get<Transform>(gui, "filter").gameObject.AddComponent<MeshRenderer>();
		GameObject restart = Off("ReStartText", gui, typeof(tk2dSprite), typeof(ScaleBouncingAnimation), typeof(SpriteAlphaBouncingAnimation), typeof(Animator));
		// One step to scale 1 in 0.3 seconds, then ReStartScaleBouncingStart on the manager.
		Rows(restart.GetComponent<ScaleBouncingAnimation>(), "targetStatus", 1, i => new object[] { "targetScale", Vector3.one, "moveTime", 0.3f });
		Set(restart.GetComponent<ScaleBouncingAnimation>(), "targetObject", gui);
		Set(restart.GetComponent<ScaleBouncingAnimation>(), "methodName", "ReStartScaleBouncingStart");
		Set(restart.GetComponent<SpriteAlphaBouncingAnimation>(), "targetObject", gui);
		Set(restart.GetComponent<SpriteAlphaBouncingAnimation>(), "methodName", "ReStartAlphaBouncingEnd");
		// A 0.1-second clip that calls StartAnimationDeray at time 0.
		AnimationClip bounce = new AnimationClip { name = "ReStart", length = 0.1f, events = new[] { Event(0f, "StartAnimationDeray") } };
		restart.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { bounce }, defaultState = bounce.name };
		// A one-element array holding the restart text.
		Set(gui.GetComponent<InGameGUIManager>(), "m_ReStartAlphaBouncing", new[] { restart });
		Link(gui, "mFightGUI", array[3]);
		// The tension gauge is a switched-off Slider.
		Link(gui, "m_TensionGauge", Off("m_TensionGauge", gui, typeof(UnityEngine.UI.Slider)));
		// レベルアップの表示 (釣り上げで経験値が溜まると出る)
		GameObject levelUp = Off("LevelUpGUI", gui, typeof(LevelUpGUI));
		foreach (string f in new[] { "m_LevelUpText", "m_RankUPText" })
		{
			Link(levelUp, f, Obj(f, levelUp, typeof(UnityEngine.UI.Text), typeof(AutoTextSetter)));
		}
		// The rank-up text gets the prefix common/rank_up_text_ with number 00.
		Prefix(Get<AutoTextSetter>(levelUp, "m_RankUPText"), "common/rank_up_text_");
		Link(gui, "mReelRotation", reel);
		// The restart limit is 3.
		Set(gui.GetComponent<InGameGUIManager>(), "mReStartFightMaxNum", 3);
	}

	/// <summary>
	/// Demo builds no player stage. Its boats come from its own loop.
	/// </summary>
	static void Demo()
	{
		// Common first, then StageParent and NPC tables.
		Common();
		Obj("StageParent", null, typeof(StageParent));
		NpcTables(Obj("NPCInfoTblManager", null, typeof(NPCInfoTblManager)).GetComponent<NPCInfoTblManager>());
		GameObject demo = Obj("DemoManager", null, typeof(DemoManager));
		// アニメーションの最後のイベント (callDemoEnd) でゲームへ進む
		GameObject anime = Obj("DemoAnime", demo, typeof(Animator), typeof(AnimationKeyFrameDemo));
		Link(demo, "m_DemoAnime", anime);
		// NPC の数ごとの演出 (5 秒)、最後のキーフレームが callDemoEnd
		RuntimeAnimatorController clips = new RuntimeAnimatorController();
		clips.animationClips = new AnimationClip[3];
		for (int i = 0; i < clips.animationClips.Length; i++)
		{
			clips.animationClips[i] = new AnimationClip { name = "Demo_NpcNum_0" + i, length = 5f };
			clips.animationClips[i].events = new[] { new AnimationEvent { time = 5f, functionName = "callDemoEnd" } };
		}
		anime.GetComponent<Animator>().runtimeAnimatorController = clips;
		// The parent holds both scripts and links to itself.
		GameObject parent = Obj("DemoAnimeParent", anime, typeof(DemoAnimeParent), typeof(DemoAnimeParentTbl));
		Link(demo, "m_DemoAnimeParent", parent);
		Link(parent, "m_ParentInfoTable", parent);
		// コースごと、NPC の数ごとの船団の置き場所
		Rows(parent.GetComponent<DemoAnimeParentTbl>(), "m_DemoAnimeParentInfo", (int)GameManager.CourseType.Num, i => new object[] {
			"m_ParentData", new[] { Place(0f, 0f), Place(-5f, 0f), Place(-10f, 0f) } });
		// One boat for the player plus one per NPC.
		DemoPlayer[] players = new DemoPlayer[Bass3Define.NpcMaxNum + 1];
		for (int i = 0; i < players.Length; i++)
		{
			GameObject boat = Obj("DemoBoat" + i, parent, typeof(MeshRenderer));
			// Boats are spaced 6 apart in x.
			boat.transform.localPosition = new Vector3(6f * i, 0f, 0f);
			GameObject body = Obj("Body", boat, typeof(Animator));
			Obj("orj_ctr:bass3_pl_body00", body, typeof(SkinnedMeshRenderer));
			// Each DemoPlayer holds its own dress and face tables and links to itself.
			GameObject dp = Obj("DemoPlayer", boat, typeof(DemoPlayer), typeof(DressInfoTbl), typeof(NPCFaceModelTbl));
			Link(dp, "m_Body", body);
			Link(dp, "m_PlayerBodyTrans", body);
			Link(dp, "m_DressInfoTbl", dp);
			Link(dp, "m_NPCFaceModelTbl", dp);
			DressTable(dp.GetComponent<DressInfoTbl>());
			// Twenty face rows, each using NpcFaceModel.
			Rows(dp.GetComponent<NPCFaceModelTbl>(), "m_FaceModelTbl", 20, n => new object[] { "faceUseModel", NpcFaceModel });
			players[i] = dp.GetComponent<DemoPlayer>();
		}
		// The players array goes to DemoAnimeParent.
		Set(parent.GetComponent<DemoAnimeParent>(), "m_DemoPlayer", players);
		BackKeyWindow();
	}

	/// <summary>
	/// Builds one ParentData with only its position set.
	/// </summary>
	static DemoAnimeParentTbl.ParentData Place(float x, float z)
	{
		DemoAnimeParentTbl.ParentData p = new DemoAnimeParentTbl.ParentData();
		p.ParentPosition = new Vector3(x, 0f, z);
		return p;
	}

	// ---------------------------------------------------------------- parts several scenes share

	/// The menus' 3D view: the camera that turns with a drag, and the aquarium it looks at.
	static void MenuStage()
	{
		// The menu camera carries four components and a touch filter root.
		GameObject cam = Obj("MenuCamera", null, typeof(Camera), typeof(MenuCamera), typeof(BaseCameraEffect), typeof(ShockWaveController));
		// The touch filter is a root button with a collider but no target.
		Link(cam, "m_TouchFilter", Obj("TouchFilter", null, typeof(tk2dButton), typeof(BoxCollider)));
		Set(cam.GetComponent<MenuCamera>(), "m_AttackWaitTime", 10f);
		Set(cam.GetComponent<MenuCamera>(), "m_SaveSwipeCount", 5);
		Set(cam.GetComponent<MenuCamera>(), "m_RestrictionAngle", 30f);
		// The aquarium is scaled 20 by 6 by 20 and centred at z 15.
		GameObject tank = Obj("Aquarium", null, typeof(MeshCollider), typeof(AquariumFishGenerator));
		tank.transform.localScale = new Vector3(20f, 6f, 20f);
		tank.transform.position = new Vector3(0f, 0f, 15f);
		GameObject forbidden = Obj("ForbiddenEntry", tank, typeof(MeshCollider));
		// A local scale of 0.3 by 1 by 0.3 under a 20 by 6 by 20 parent gives 6 by 6 by 6.
		forbidden.transform.localScale = new Vector3(0.3f, 1f, 0.3f);
		GameObject points = Obj("FishCreatePos", tank, typeof(FishCreatePosManager));
		for (int i = 0; i < 10; i++)
		{
			// Ten points, 36 degrees apart, on a circle of local radius 0.35 (7 in world x and z).
			float a = i * Mathf.PI * 0.2f;
			Obj("Pos" + i, points).transform.localPosition = new Vector3(Mathf.Cos(a) * 0.35f, 0f, Mathf.Sin(a) * 0.35f);
		}
		AquariumFishGenerator aquarium = tank.GetComponent<AquariumFishGenerator>();
		FishPrefabTable fish = FishTable();
		int kinds = 0;
		// Bit i is set when prefab i exists. A table of A, null, B gives mask 5. C# masks shift
		// counts to five bits, so index 32 would set bit 0 again.
		for (int i = 0; i < fish.FishPrefab.Length; i++) kinds |= fish.FishPrefab[i] != null ? 1 << i : 0;
		// 水槽にはモデルのある魚だけを泳がせる
		Set(aquarium, "m_TargetFishTypeMask", kinds);
		Set(aquarium, "m_FishPrefab", fish);
		Link(tank, "m_ForbiddenEntry", forbidden);
		Link(tank, "m_FishCreatePosManager", points);
		Set(aquarium, "m_FishSummary", Obj("FishSummary", tank));
		// 自分の水槽の枠: 魚の数とコースの名前、初めての時の説明 (閉じるボタン)、ふつうの水槽に戻すボタン
		// 枠は 2D の GUI の手前 (メニューのボタンより先にタッチを受ける)
		GameObject frame = Off("m_MyWaterTankGUI", null, typeof(MyFishTankframeGUI));
		// At z -1 the frame sits nearer the camera than the GUI at z 0.
		frame.transform.position = new Vector3(0f, 0f, -1f);
		Link(tank, "m_MyWaterTankGUI", frame);
		// The about panel is hidden, and its close button sends CloseAbout.
		Hide(frame, "m_AboutAquarium");
		Prefix(Child<AutoTextSetter>(frame.GetComponent<MyFishTankframeGUI>(), "m_CourseText"), "common/course_name_");
		Button("CloseButton", Get<Transform>(frame, "m_AboutAquarium").gameObject, frame, "CloseAbout");
		Button("WaterTankButton", frame, tank, "PushChange");
		// Fish count is 0 when the mask is empty, otherwise 4.
		Set(aquarium, "m_FishNum", kinds == 0 ? 0 : 4);
		Set(cam.GetComponent<MenuCamera>(), "m_AquariumFishGenerator", aquarium);
	}

	/// The player's boat and body, as the shop dresses them (PlayerManager plays the motions).
	static GameObject PlayerStage()
	{
		// PlayerManager is a root named exactly "PlayerManager". FirstStart and Game find it by
		// that name.
		GameObject pm = Obj("PlayerManager", null, typeof(PlayerManager));
		// The boat and BoatManager are roots, with BoatManager linked to the boat.
		GameObject boat = Obj("Boat", null, typeof(Boat), typeof(MeshRenderer));
		Link(Obj("BoatManager", null, typeof(BoatManager)), "m_Boat", boat);
		// The body is a child of the boat, with an Animator and a mesh child.
		GameObject body = Obj("PlayerBody", boat, typeof(Animator));
		Obj("orj_ctr:bass3_pl_body00", body, typeof(SkinnedMeshRenderer));
		Link(pm, "m_Boat", boat);
		Link(pm, "m_PlayerBodyTrans", body);
		// Set converts the body object to its Animator for this field.
		Link(pm, "m_BodyAnimator", body);
		// The dress table is a child that Child makes if needed. DressTable fills it.
		DressTable(Child<DressInfoTbl>(pm.GetComponent<PlayerManager>(), "m_DressInfoTbl"));
		return boat;
	}

	/// The back key's window (Android), with its windows closed.
	static void BackKeyWindow()
	{
		// The back-key window holds four hidden parts.
		GameObject back = Obj("BackKeyWindowGUI", null, typeof(BackKeyWindowGUI));
		Hide(back, "mFilter", "mGUI", "mGameNowGUI", "mQuitWindowGUI");
	}

	// ---------------------------------------------------------------- inspector data

	const int BoatNum = 6;
	/// <summary>
	/// The head model name is shared by all dress rows.
	/// </summary>
	const string FaceModel = "bass3_pl_face00";
	const string NpcFaceModel = "bass3_man_face";

	/// Sound entries by name: the clip is Resources Sound/<name>; "+" marks a one-shot (the rest loop).
	static SoundManager.SetAudioClipInfo[] Sounds(params string[] names)
	{
		// Entries come in name order. "+seButton" gives name seButton with isLoop false, while
		// "bgmMenu" loops.
		SoundManager.SetAudioClipInfo[] infos = new SoundManager.SetAudioClipInfo[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			string name = names[i].TrimStart('+');
			infos[i] = new SoundManager.SetAudioClipInfo { name = name, resourceName = name, isLoop = !names[i].StartsWith("+") };
		}
		return infos;
	}

	/// The fish models by FishManager.FishType (the prefab Resources Fish/FishPrefabTable lists them).
	static FishPrefabTable FishTable()
	{
		// Loads the prefab and returns its FishPrefabTable.
		return Resources.Load<GameObject>("Fish/FishPrefabTable").GetComponent<FishPrefabTable>();
	}

	/// The fishing spots of the course being played: three spots, each with two target kinds and two
	/// others from the course's fish (MapInfo), and a school of each kind (FishSchool_<kind>) to spawn them.
	static void FishingPoints()
	{
		// Course comes from the persistent GameManager.
		GameManager.CourseType course = Singleton<GameManager>.Instance.getCourseType();
		MapExcelData map = Resources.Load<MapExcelData>("Data/MapInfo");
		// Math.Max clamps a negative course to 0.
		FishManager.FishType[] kinds = map.MapInfo[0].FreeMap[Math.Max((int)course, 0)].FishType;
		GameObject points = Obj("FishingPoints", null, typeof(StageFishGeneration));
		// 一つ目はボートから投げたルアーが落ちる辺り (既定のキャスト 15m の先)
		Vector3[] places = { new Vector3(0f, -3f, 17f), new Vector3(18f, -4f, 32f), new Vector3(-18f, -3f, 38f) };
		for (int s = 0; s < places.Length; s++)
		{
			GameObject spot = Obj("FishingPoint" + s, points);
			spot.transform.localPosition = places[s];
			// Four kinds per spot, taken modulo the kind count. With four kinds, spot 1 targets 2
			// and 3, with others 0 and 1.
			FishManager.FishType[] target = { kinds[(2 * s) % kinds.Length], kinds[(2 * s + 1) % kinds.Length] };
			FishManager.FishType[] other = { kinds[(2 * s + 2) % kinds.Length], kinds[(2 * s + 3) % kinds.Length] };
			foreach (FishManager.FishType kind in new[] { target[0], target[1], other[0], other[1] })
			{
				// Duplicate kinds get one school each, skipped by name.
				if (spot.transform.Find(Bass3Define.InitPosChildName + kind) != null) continue;
				SchoolController school = Obj(Bass3Define.InitPosChildName + kind, spot, typeof(SchoolController)).GetComponent<SchoolController>();
				Set(school, "m_FishPrefab", FishTable());
				school.m_AddFishType = new[] { kind };
			}
			// 魚を置く確率 (数・種類・大きさ: Monster, Big, Middle, Small)
			GenerationProbability gp = spot.AddComponent<GenerationProbability>();
			// Each probability list adds up to 100.
			gp.mSpotFishNumProbabilityShallow = new[] { 20, 40, 40 };
			gp.mSpotTargetFishKindNum = 2;
			gp.mSpotFishKindNumProbability = 30;
			gp.mSpotTargetFishKind = target;
			gp.mSpotTargetProbability = new[] { 60, 40 };
			gp.mSpotNonTargetFishNumProbabilityShallow = new[] { 50, 50 };
			gp.mSpotNonTargetFishNumProbability = new[] { 50, 50 };
			gp.mSpotNonTargetFishNumProbability2 = new[] { 70, 30 };
			gp.mSpotNonTargetFishKindNum = 2;
			gp.mSpotNonTargetFishKind = other;
			gp.mSpotNonTargetProbability = new[] { 50, 50 };
			gp.mArea = 6f;
			gp.mSpotFishSizeProbability = new[] { 5f, 15f, 40f, 40f };
			// チュートリアルでは必ず釣れる魚 (GiantTrevally、投げた先に寄せる) の釣り場
			gp.mTutorialForcedFish = Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial;
			// Tutorial spots get a GiantTrevally school when none exists.
			if (gp.mTutorialForcedFish && spot.transform.Find(Bass3Define.InitPosChildName + FishManager.FishType.GiantTrevally) == null)
			{
				SchoolController school = Obj(Bass3Define.InitPosChildName + FishManager.FishType.GiantTrevally, spot, typeof(SchoolController)).GetComponent<SchoolController>();
				Set(school, "m_FishPrefab", FishTable());
				school.m_AddFishType = new[] { FishManager.FishType.GiantTrevally };
			}
		}
	}

	/// A mission condition's number frame (SoloMissionGUI.FishNumFrame): the frame, the value so far and
	/// the value needed, the fish's picture and the frame's button.
	static object NumFrame(Type type, GameObject parent, string name)
	{
		// Builds a FishNumFrame through Activator. The frame's parts are set by name.
		object frame = Activator.CreateInstance(type);
		GameObject go = Obj(name, parent);
		Set(frame, "m_FishNumFrame", go);
		foreach (string f in new[] { "mFishNumNow", "mFishNumNecessary", "mFishParameterNow", "mFishParameterNecessary" })
		{
			Set(frame, f, Obj(f, go, typeof(UnityEngine.UI.Text)));
		}
		Set(frame, "mFishNumKindSprite", Obj("mFishNumKindSprite", go, typeof(tk2dSprite), typeof(tk2dButton)));
		Set(frame, "mFrameButton", Obj("mFrameButton", go, typeof(tk2dButton)));
		return frame;
	}

	/// Faces and clothes: one head model (Resources Face/<FaceModel>) with a texture for each face.
	static void DressTable(DressInfoTbl table)
	{
		// Row count is the larger of the face and clothes counts. Row 3 gives face03 and body03.
		Rows(table, "m_DressInfo", Math.Max(Bass3Define.FaceTypeNum, Bass3Define.ClothesTypeNum), i => new object[] {
			"faceUseModel", FaceModel, "faceTexturePath", "bass3_man_face" + i.ToString("D2"),
			"bodyTexturePath", "bass3_man_body" + i.ToString("D2") });
	}

	/// The rival anglers of each course: three per course, each with the fish they can catch.
	static void NpcTables(NPCInfoTblManager manager)
	{
		// Per course, three NPCs with two fish each.
		MapExcelData map = Resources.Load<MapExcelData>("Data/MapInfo");
		NPCInfoTbl[] tables = new NPCInfoTbl[(int)GameManager.CourseType.Num];
		for (int c = 0; c < tables.Length; c++)
		{
			// Rows runs the lambda at once, so `course` holds this course's index.
			int course = c;
			tables[c] = new NPCInfoTbl();
			Rows(tables[c], "m_NPCInfo", 3, i => {
				NPCInfoTbl.NpcFishInfo[] fish = new NPCInfoTbl.NpcFishInfo[2];
				for (int f = 0; f < fish.Length; f++)
				{
					FishManager.FishType[] kinds = map.MapInfo[0].FreeMap[course].FishType;
					// NPC i, fish f takes kind (i + f) modulo the kind count.
					fish[f].fishName = kinds[(i + f) % kinds.Length];
					fish[f].fishOnEstablishment = 50;
					fish[f].fishSizeEstablishment = new[] { 5, 15, 40, 40 };
				}
				// Course 2, NPC 1 gives face 7 modulo FaceTypeNum.
				int face = (course * 3 + i) % Bass3Define.FaceTypeNum;
				return new object[] {
					"Name", "NPC" + (i + 1), "NpcNamePass", "mission/npc_name_" + i.ToString("D2"), "fishCatchEstablishment", 30,
					"moveEstablishment", 20, "retrieveSpeed", 1f, "fightSpeed", 1f, "faceUseModel", NpcFaceModel,
					"faceTexturePath", "bass3_man_face" + face.ToString("D2"), "bodyTexturePath", "bass3_man_body" + face.ToString("D2"),
					"fishInfo", fish, "npcFaceNumber", face, "npcClothesNumber", face, "npcBoatNumber", (i + 1) % BoatNum };
			});
		}
		// One table per course.
		Set(manager, "m_npcInfoTbl", tables);
	}

	/// Shop prices: boats, lure strengthening by level, faces and clothes (the first of each is free).
	static void ShopPrices(ShopInfoTbl table)
	{
		int lures = (int)BassLure.LureType.Num;
		ShopInfoTbl.ShopInfo shop = new ShopInfoTbl.ShopInfo();
		// Boats cost 0, 1000 and so on up to 5000.
		shop.boatPrice = Series(BoatNum, 0, 1000);
		// Scales run 0.5 to 1.0 across the six boats.
		shop.speedParamScale = Scales(BoatNum);
		shop.accelParamScale = Scales(BoatNum);
		shop.steeringParamScale = Scales(BoatNum);
		// Strengthening costs 100, 300, 500 and so on.
		shop.strengtheningLureCoin = Series(Bass3Define.LureLvMax, 100, 200);
		shop.strengtheningInfo = new ShopInfoTbl.LureStrengtheningInfo[lures];
		for (int i = 0; i < lures; i++)
		{
			// Appeal values are 10, 15, 20 and so on.
			shop.strengtheningInfo[i].appealPower = Series(Bass3Define.LureLvMax, 10, 5);
			shop.strengtheningInfo[i].appealRange = Series(Bass3Define.LureLvMax, 10, 5);
		}
		// Faces and clothes cost 0, 500, 1000 and so on.
		shop.facePrice = Series(Bass3Define.FaceTypeNum, 0, 500);
		shop.clothesPrice = Series(Bass3Define.ClothesTypeNum, 0, 500);
		Set(table, "m_ShopInfo", shop);
	}

	/// A face or clothes counter (ClothesPurchaseGUI, faces with m_IsFace): rows Face00../Clothes00.. with the
	/// price, the worn mark and the try-on, buy and use buttons (each holds its row's index), and the buy
	/// dialog's buy and cancel buttons and the bought window's close.
	static void DressCounter(GameObject counter, bool isFace, ShopInfoTbl info)
	{
		// Rows are named Face or Clothes, with fields m_FaceIndex or m_ClothesIndex.
		string kind = isFace ? "Face" : "Clothes";
		Set(counter.GetComponent<ClothesPurchaseGUI>(), "m_IsFace", isFace);
		GameObject content = Obj("Content", counter);
		Link(counter, "m_Content", content);
		Link(counter, "m_ShopInfoTbl", info);
		Hide(counter, "m_PurchaseDialog", "m_PurchaseEndDialog");
		// Row count is FaceTypeNum or ClothesTypeNum.
		for (int i = 0; i < (isFace ? Bass3Define.FaceTypeNum : Bass3Define.ClothesTypeNum); i++)
		{
			GameObject row = Obj(kind + i.ToString("D2"), content);
			Obj("Price", row, typeof(tk2dTextMesh));
			Obj("Equip", row);
			foreach (string b in new[] { "TryonButton", "PurchaseButton", "UseButton" })
			{
				// Each row's three buttons send PressedTryonButton, PressedPurchaseButton or
				// PressedUseButton to themselves.
				GameObject button = Button(b, row, null, "Pressed" + b);
				button.GetComponent<tk2dButton>().targetObject = button;
				// The index component depends on the kind, and its field is named by kind.
				Set(button.AddComponent(isFace ? typeof(FacePurchaseButtonIndex) : typeof(ClothesPurchaseButtonIndex)), "m_" + kind + "Index", i);
				Link(button, "m_" + kind + "PurchaseGUI", counter);
			}
		}
		// The dialog was made by Hide earlier in DressCounter. Its buy and cancel buttons target
		// the counter.
		GameObject dialog = Get<Transform>(counter, "m_PurchaseDialog").gameObject;
		Button("BuyButton", dialog, counter, "PressPurchaseButton");
		Button("CancelButton", dialog, counter, "ClosePurchaseDialog");
		Button("CloseButton", Get<Transform>(counter, "m_PurchaseEndDialog").gameObject, counter, "ClosePurchaseEndDialog");
	}

	/// One tournament NPC's catches: a fish every few minutes, growing a little each time.
	static TournamentNpcDataTbl.TournamentNpcFishData[] NpcCatches(int seed)
	{
		// ReplayDataNum slots (UpdateNPCEventData reads them all); from the sixth on, empty (weight -1)
		TournamentNpcDataTbl.TournamentNpcFishData[] rows = new TournamentNpcDataTbl.TournamentNpcFishData[Bass3Define.ReplayDataNum];
		// Rows from index 5 on get weight -1. The array needs at least five rows, or the next loop
		// throws.
		for (int i = 5; i < rows.Length; i++) rows[i].playDataWeight = -1;
		for (int i = 0; i < 5; i++)
		{
			// Seed 5 gives row 0 time 10, weight 1050, length 35, and row 4 time 58, weight 2250,
			// length 51.
			rows[i].playDataTime = 10 + i * 12 + seed % 5;
			rows[i].playDataWeight = 800 + 300 * i + 50 * (seed % 7);
			rows[i].playDataLength = 30 + 4 * i + seed % 6;
			rows[i].weightRange = 100;
			rows[i].lengthRange = 2;
		}
		return rows;
	}

	/// n blank pictures, Resources <path>0, <path>1.. (the art is a placeholder).
	static Texture[] Pictures(string path, int n)
	{
		// Loads path0 to path(n-1). A missing texture leaves null.
		Texture[] a = new Texture[n];
		for (int i = 0; i < n; i++) a[i] = Resources.Load<Texture>(path + i);
		return a;
	}

	/// <summary>
	/// Gives first plus step times i.
	/// </summary>
	static int[] Series(int n, int first, int step)
	{
		int[] a = new int[n];
		for (int i = 0; i < n; i++) a[i] = first + step * i;
		return a;
	}

	/// <summary>
	/// Runs from 0.5 to 1.0. Math.Max keeps n = 1 at 0.5 without dividing by zero.
	/// </summary>
	static float[] Scales(int n)
	{
		float[] a = new float[n];
		for (int i = 0; i < n; i++) a[i] = 0.5f + 0.5f * i / Math.Max(n - 1, 1);
		return a;
	}

	// ---------------------------------------------------------------- the builder's tools

	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	/// A new object under parent (a root when null) with these components.
	static GameObject Obj(string name, GameObject parent, params Type[] types)
	{
		// Creates the object under parent, or as a root when parent is null, and adds each
		// component in order.
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	/// A 2D toolkit button under parent that sends message to target when tapped.
	static GameObject Button(string name, GameObject parent, GameObject target, string message)
	{
		// A new object with a sprite, collider and button.
		GameObject go = Obj(name, parent, typeof(tk2dSprite), typeof(BoxCollider), typeof(tk2dButton));
		go.GetComponent<tk2dButton>().targetObject = target;
		go.GetComponent<tk2dButton>().messageName = message;
		return go;
	}

	/// An inspector field left empty (None): the scene loader fills only null fields, so it gets an
	/// object already destroyed, which the game's checks see as null.
	static GameObject None()
	{
		// The destroyed object reads as null yet is an object, so the loader leaves it.
		GameObject go = new GameObject("None");
		UnityEngine.Object.DestroyImmediate(go);
		return go;
	}

	/// An equipment window's buttons (EquipWindow, TackleEquipWindow): the open button, and the back button
	/// shown while it is open, toggle it; the open button's fall ends the show (OnEndShowAnimation), the close
	/// button's the hide (OnEndHideAnimation).
	static void WindowButtons(GameObject window, string prefix)
	{
		// Open and back buttons send startButtonAnimation to the window.
		GameObject open = Button(prefix + "OpenButton", window, window, "startButtonAnimation");
		// The close object is plain, not a button.
		GameObject close = Obj(prefix + "CloseButton", window);
		Link(window, "m_OpenButton", open);
		Link(window, "m_CloseButton", close);
		GameObject back = Button(prefix + "BackButton", window, window, "startButtonAnimation");
		// The back button starts switched off.
		back.SetActive(false);
		Link(window, "m_TouchBackButton", back);
		foreach (GameObject b in new[] { open, close })
		{
			b.AddComponent<AutoScalePosition>();
			// Each fall moves to the origin in 0.3 seconds.
			FallBouncingAnimation fall = b.AddComponent<FallBouncingAnimation>();
			Set(fall, "targetPositions", new[] { Vector2.zero });
			Set(fall, "moveTimes", new[] { 0.3f });
			OnEnd(fall, window, b == open ? "OnEndShowAnimation" : "OnEndHideAnimation");
		}
	}

	/// The game's own tween animation (ScaleBouncingAnimation and the like) sends method to target when it ends.
	static void OnEnd(Component animation, GameObject target, string method)
	{
		// Sets the animation's target and method.
		Set(animation, "targetObject", target);
		Set(animation, "methodName", method);
	}

	/// A key frame of a clip that calls method on the animated object at time.
	static AnimationEvent Event(float time, string method)
	{
		// Builds an AnimationEvent.
		return new AnimationEvent { time = time, functionName = method };
	}

	/// The same, switched off: a window that its screen opens later.
	static GameObject Off(string name, GameObject parent, params Type[] types)
	{
		// Obj, then switched off.
		GameObject go = Obj(name, parent, types);
		go.SetActive(false);
		return go;
	}

	/// n children named name0.. with a T each (Transform: plain objects), for an array field.
	static T[] Many<T>(GameObject parent, string name, int n) where T : Component
	{
		// Children are named name0 and up.
		T[] items = new T[n];
		for (int i = 0; i < n; i++)
		{
			GameObject go = Obj(name + i, parent);
			// Takes the existing T or adds one. A Transform comes back as the child's own.
			items[i] = go.GetComponent<T>() ?? go.AddComponent<T>();
		}
		return items;
	}

	/// The component of the owner's field, made now as a child named after the field when still empty.
	static T Child<T>(Component owner, string field) where T : Component
	{
		// Returns the existing value if set.
		T value = Get<T>(owner.gameObject, field);
		if (value != null) return value;
		// Makes a child named after the field and sets it.
		value = Obj(field, owner.gameObject, typeof(T)).GetComponent<T>();
		Set(owner, field, value);
		return value;
	}

	/// Sets the field of the first component on go that has it.
	static void Link(GameObject go, string field, object value)
	{
		// The first component having the field gets the value.
		Set(Owner(go, field), field, value);
	}

	/// Makes each named field of go's scripts a switched-off child (with the field's component type).
	static void Hide(GameObject go, params string[] fields)
	{
		// Skips fields that already hold a live object.
		foreach (string field in fields)
		{
			Component owner = Owner(go, field);
			FieldInfo f = Field(owner.GetType(), field);
			// Destroyed objects count as empty, so None values are replaced here.
			if (f.GetValue(owner) as UnityEngine.Object != null) continue;
			// The child gets the field's component type when the field is a component type.
			GameObject child = typeof(Component).IsAssignableFrom(f.FieldType) ? Off(field, go, f.FieldType) : Off(field, go);
			Set(owner, field, child);
		}
	}

	/// The value of a field of go's scripts, as T (a GameObject field gives its T component).
	static T Get<T>(GameObject go, string field) where T : Component
	{
		// The first component with the field.
		Component owner = Owner(go, field);
		object value = Field(owner.GetType(), field).GetValue(owner);
		// A GameObject gives its T component.
		if (value is GameObject) return ((GameObject)value).GetComponent<T>();
		// Anything else goes through as T, null otherwise.
		return value as T;
	}

	/// A text loader's file prefix (LoadText adds the number) as the inspector holds it, showing number 00 until the code picks one.
	static void Prefix(AutoTextSetter text, string prefix)
	{
		// File name prefix and number 0.
		Set(text, "m_TextFileName", prefix);
		Set(text, "m_TextNum", 0);
	}

	/// Fills the table's array field with n rows; values(i) gives each row's fields as name, value pairs.
	static void Rows(object table, string field, int n, Func<int, object[]> values)
	{
		// Field of the table's type.
		FieldInfo f = Field(table.GetType(), field);
		// Element type of the array.
		Type row = f.FieldType.GetElementType();
		// An array of n elements.
		Array rows = Array.CreateInstance(row, n);
		for (int i = 0; i < n; i++)
		{
			// Value types are created directly. Reference types may have a non-public constructor.
			object r = row.IsValueType ? Activator.CreateInstance(row) : Activator.CreateInstance(row, true);
			// Null values give no pairs.
			object[] pairs = values == null ? new object[0] : values(i);
			// Pairs are read two at a time. A trailing odd name is ignored.
			for (int p = 0; p + 1 < pairs.Length; p += 2) Set(r, (string)pairs[p], pairs[p + 1]);
			// A boxed struct is copied in after all its fields are set.
			rows.SetValue(r, i);
		}
		// The array goes into the field.
		f.SetValue(table, rows);
	}

	/// Sets a field by name (private ones too, in base classes too), converting as the inspector would:
	/// an object for its component of the field's type (added when missing), a component for its object, a
	/// list for an array, a number for an enum.
	static void Set(object target, string field, object value)
	{
		// Looks up the field in the type or its bases.
		FieldInfo f = Field(target.GetType(), field);
		// Converts, then sets.
		f.SetValue(target, Convert(value, f.FieldType));
	}

	static object Convert(object value, Type type)
	{
		// Null or an instance of the type passes unchanged.
		if (value == null || type.IsInstanceOfType(value)) return value;
		// A list becomes an array, each element converted.
		if (type.IsArray && value is IList)
		{
			IList list = (IList)value;
			Array a = Array.CreateInstance(type.GetElementType(), list.Count);
			for (int i = 0; i < list.Count; i++) a.SetValue(Convert(list[i], type.GetElementType()), i);
			return a;
		}
		// A component gives its object.
		if (value is Component && type == typeof(GameObject)) return ((Component)value).gameObject;
		if ((value is GameObject || value is Component) && typeof(Component).IsAssignableFrom(type))
		{
			GameObject go = value as GameObject ?? ((Component)value).gameObject;
			// Takes the component or adds it.
			return go.GetComponent(type) ?? go.AddComponent(type);
		}
		// A number becomes an enum.
		if (type.IsEnum) return Enum.ToObject(type, value);
		// Other values go through ChangeType.
		return System.Convert.ChangeType(value, type);
	}

	static Component Owner(GameObject go, string field)
	{
		// Checks components in order.
		foreach (Component c in go.GetComponents<Component>())
		{
			// Transform is skipped.
			if (!(c is Transform) && Field(c.GetType(), field, false) != null) return c;
		}
		// Throws when no script has the field.
		throw new ArgumentException("SceneList: no script on " + go.name + " has the field " + field);
	}

	static FieldInfo Field(Type type, string field, bool required = true)
	{
		// Walks the base types, since DeclaredOnly misses base privates.
		for (Type t = type; t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, Fields);
			if (f != null) return f;
		}
		// Throws only when the field is required.
		if (required) throw new ArgumentException("SceneList: " + type.Name + " has no field " + field);
		return null;
	}
}
