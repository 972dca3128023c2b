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

public static class SceneList
{
	public static void Register()
	{
		SceneManager.Builders["Title"] = Title;
		SceneManager.Builders["MainMenu"] = MainMenu;
		// The stage select is the main menu's own screen: GameGUIManager opens it from GameStatus.
		SceneManager.Builders["StageSelect"] = MainMenu;
		SceneManager.Builders["Shop"] = Shop;
		SceneManager.Builders["Game"] = Game;
		SceneManager.Builders["Demo"] = Demo;
	}

	// ---------------------------------------------------------------- scenes

	/// Every scene: the debug and settings holders, the 2D GUI camera, and (started in this scene) the
	/// managers that the first scene leaves alive.
	static void Common()
	{
		Obj("DebugManager", null, typeof(DebugManager));
		Obj("DefineTable", null, typeof(DefineTable));
		GameObject cam = Obj("GUICamera", null, typeof(Camera), typeof(tk2dCamera));
		Set(cam.GetComponent<tk2dCamera>(), "nativeResolutionWidth", (int)Bass3Define.OriginalWidth);
		Set(cam.GetComponent<tk2dCamera>(), "nativeResolutionHeight", (int)Bass3Define.OriginalHeight);
		if (UnityEngine.Object.FindObjectOfType<GameManager>() == null) Managers();
	}

	/// The managers that keep themselves with DontDestroyOnLoad, each its own root, in Awake order:
	/// sound, fade and backend before GameManager, whose Awake uses them.
	static void Managers()
	{
		Obj("LanguageManager", null, typeof(LanguageManager));
		Set(Obj("SoundManager", null, typeof(SoundManager)).GetComponent<SoundManager>(), "infos", Sounds(
			"bgmMenu", "bgmFishing", "bgmUnder", "+jingFail", "+jingSucceed", "seBoatmove", "+seBoatstart", "+seButton",
			"+seCancel", "+seCasting", "+seDogwalk", "seElectricCurrent", "+seFishsplash", "+seHopping", "+seLure", "seReel"));
		GameObject fade = Obj("Fade", null, typeof(Fade));
		Link(fade, "filter", Off("Filter", fade, typeof(MeshRenderer)));
		Link(fade, "m_WhiteFilter", Off("WhiteFilter", fade, typeof(MeshRenderer)));
		Obj("EventManager", null, typeof(EventManager));
		GameObject ncmb = Obj("NCMBEventManager", null, typeof(NCMBEventManager));
		Link(ncmb, "connectingObj", Off("Connecting", ncmb, typeof(tk2dSprite)));
		Link(ncmb, "LoadObj", Off("Loading", ncmb, typeof(tk2dSprite)));
		Link(ncmb, "errorWindow", Off("NetworkErrorDialog", ncmb, typeof(NetworkErrorDialog)));
		Obj("NCMBReplayDataManager", null, typeof(NCMBReplayDataManager));
		Obj("AdmobRewardManager", null, typeof(AdmobRewardManager));
		GameManagerObject();
		Obj("AppInitFishPoint", null, typeof(AppInitFishPoint));
	}

	/// GameManager with the tables it holds in the inspector.
	static void GameManagerObject()
	{
		GameObject go = Obj("GameManager", null, typeof(GameManager));
		GameManager gm = go.GetComponent<GameManager>();
		int courses = (int)GameManager.CourseType.Num;
		// ミッション解放: 1 つ目は最初から、以後は前のミッションをクリアすると開く (VS は 6 行を読む)
		MissionInfoReleaseTbl[] release = Many<MissionInfoReleaseTbl>(go, "MissionInfoRelease", courses);
		foreach (MissionInfoReleaseTbl tbl in release)
		{
			Rows(tbl, "m_MissionInfo", Bass3Define.MissionMaxNum, i => new object[] {
				"missionType", i == 0 ? GameManager.MissionReleaseType.NoneRelease : GameManager.MissionReleaseType.CrearNumRelease,
				"MissionCrearNo", Math.Max(i - 1, 0), "CrearNum", i, "PointNo", i + 1 });
		}
		Set(gm, "m_MissionInfoRelease", release);
		Rows(Child<BoatInfoTbl>(gm, "m_BoatInfoTbl"), "m_BoatInfo", BoatNum, null);
		// トーナメント: 29 の時間帯 (朝から夕方) と 10 の大会 (二つのコースで、そのコースの魚を狙う)
		TournamentConditionInfoTbl condition = Obj("TournamentConditionInfo", go, typeof(TournamentConditionInfoTbl)).GetComponent<TournamentConditionInfoTbl>();
		Rows(condition, "m_TournamentConditionInfo", 29, i => new object[] {
			"startTimeHour", 6 + i % 6, "startTimeMinute", 0, "endTimeHour", 12 + i % 6, "endTimeMinute", 0 });
		Set(gm, "m_TournamentConditionInfo", new[] { condition });
		TournamentDataTbl data = Obj("TournamentData", go, typeof(TournamentDataTbl)).GetComponent<TournamentDataTbl>();
		MapExcelData map = Resources.Load<MapExcelData>("Data/MapInfo");
		Rows(data, "m_TournamentData", 10, i => new object[] {
			"course", (GameManager.CourseType)(i % 2), "condition", (GameManager.TournamentConditionType)(i % 3),
			"target", new[] { map.MapInfo[0].FreeMap[i % 2].FishType[i / 2 % 4] }, "lureCondition", GameManager.LureConditionType.ALL,
			"KeeperSize_cm", 30f });
		Set(gm, "m_TournamentDataTbl", new[] { data });
		TournamentNpcDataTbl[] npc = Many<TournamentNpcDataTbl>(go, "TournamentNpcData", 10);
		for (int t = 0; t < npc.Length; t++)
		{
			int table = t;
			Rows(npc[t], "m_TournamentNpcData", 10, i => new object[] {
				"mPlayerName", "NPC" + (table * 10 + i + 1), "mAvatarFace", i % Bass3Define.FaceTypeNum,
				"mAvatarBody", (i + table) % Bass3Define.ClothesTypeNum, "mAvatarBoat", i % BoatNum, "mPlayerLv", 1 + i * 5,
				"mTournamentNpcFishData", NpcCatches(table + i) });
		}
		Set(gm, "mTournamentNpcDataTbl", npc);
		// ルアーの潜行時間ごとのカメラ切り替え、ルアーごとの射程
		Rows(Child<LureDivingFlameTbl>(gm, "m_LureDivingFlame"), "m_LureFlameInfo", 2, i => new object[] {
			"Flame", 30f + 30f * i, "FlameMinParam", i == 0 ? -1f : 3f, "FlameMaxParam", i == 0 ? 3f : -1f });
		Rows(Child<LureDistanceRangeTbl>(gm, "mLureDistanceRangeTbl"), "m_LureActionInitTbl", (int)BassLure.LureType.Num, null);
		Child<CameraSettingParamTbl>(gm, "mCameraSettingParamTbl");
		Set(gm, "biteDownWaitMax", 2f);
		Set(gm, "levitationLength", 0.5f);
	}

	static void Title()
	{
		Common();
		GameObject title = Obj("TitleGameGUI", null, typeof(TitleGameGUI));
		Off("StartRestoreGUI", title, typeof(StartRestoreGUI));
		MenuStage();
		BackKeyWindow();
	}

	static void MainMenu()
	{
		Common();
		GameObject gui = Obj("GameGUIManager", null, typeof(GameGUIManager));
		// 開く画面はすべて隠しておく (GameGUIManager.Start が GameStatus から開く)
		GameObject main = Off("MainMenuGUI", gui, typeof(MainMenuGUI));
		GameObject option = Off("OptionGUI", gui, typeof(OptionGUI));
		GameObject profile = Off("ProfileGUI", gui, typeof(ProfileGUI));
		GameObject tournament = Off("TournamentGUI", gui, typeof(TournamentGUI));
		GameObject mission = Off("MissionGUI", gui, typeof(MissionGUI));
		GameObject vs = Off("MultiPlayGUI", gui, typeof(MultiPlayGUI));
		GameObject stageSelect = Off("StageSelectGUI", gui, typeof(StageSelectGUIManager), typeof(RotationGUI_Fly), typeof(StageSelctGUI));
		GameObject missionSelect = Off("MissionStageSelectGUI", gui, typeof(StageSelectGUIManager), typeof(RotationGUI_Fly));
		GameObject condition = Off("ConditionSelectGUI", gui);
		GameObject leaderBoard = Off("LeaderBoardIndexGUI", gui);
		GameObject missionRanking = Off("MissionRankingGUI", gui, typeof(MissionRankingGUI));
		GameObject lmb = Off("LMBMonsterRankingGUI", gui, typeof(LMBMonsterRankingGUI));
		GameObject smb = Off("SMBMonsterRankingGUI", gui, typeof(SMBMonsterRankingGUI));
		GameObject trophy = Off("TrophyRankingGUI", gui, typeof(TrophyRankingGUI));
		GameObject upgradeIcon = Obj("UpgradeIcon", main);
		Link(gui, "mMainMenuGUI", main);
		Link(gui, "mOptionGUI", option);
		Link(gui, "m_TournamentGUI", tournament);
		Link(gui, "m_MissionGUI", mission);
		Link(gui, "mMissionGUI", mission);
		Link(gui, "m_MultiPlayGUI", vs);
		Link(gui, "m_VSGUI", vs);
		Link(gui, "mStageSelectGUI", stageSelect);
		Link(gui, "m_MissionStageSelectGUI", missionSelect);
		Link(gui, "m_ConditionSelectGUI", condition);
		Link(gui, "m_LeaderBoardIndexGUI", leaderBoard);
		Link(gui, "m_MissionRankingGUI", missionRanking);
		Link(gui, "m_LMBMonsterRankingGUI", lmb);
		Link(gui, "m_SMBMonsterRankingGUI", smb);
		Link(gui, "m_TrophyRankingGUI", trophy);
		Hide(gui, "m_MatchPlayRankingGUI", "m_LeaderBoardBackRectangle", "m_ExpRankingGUI", "m_SelectFishKindGUI",
			"mTournamentPastIndexGUI", "m_PurchaseWarningGUI", "m_CoinShortageGUI", "mTournamentInformationWindowGUI",
			"m_EventBingoCardGUI", "m_EventInformationGUI", "mCoinPresentGUI", "mDataTakeoverBase", "mDataTakeoverSaveEnd",
			"mDirectionGUI", "m3DRotationGUI", "mReleaseMemorialGUI", "m_SettingGUI", "m_CoinBonusGUI",
			"m_Mission_PointReleaseGUI", "m_Freefishing_PointReleaseGUI", "m_StageRotationGUI");
		Set(Get<CoinBonusGUI>(gui, "m_CoinBonusGUI"), "m_CoinTable", new[] { 100, 200, 300, 500, 1000 });
		GameObject reward = Obj("RewardItemGUI", gui, typeof(RewardItemGUI));
		Link(gui, "m_RewardItemGUI", reward);
		Hide(reward, "m_RewardWindow", "m_DisplayWindow");
		// メインメニューと、そこから開く画面が同じものを指す
		Link(main, "m_OptionGUI", option);
		Link(main, "m_ProfileGUI", profile);
		Link(main, "m_TournamentGUI", tournament);
		Link(main, "mUpgradeIcon", upgradeIcon);
		Hide(main, "m_EventGUI", "m_ButtonFilter");
		Link(option, "m_MainMenuGUI", main);
		Hide(option, "m_SCTLGUI", "m_DataTakeoverGUI", "m_StartTutorialConfirmationGUI", "m_RestoreWindow");
		Link(profile, "m_MainMenuGUI", main);
		Link(profile, "m_MissionRankingGUI", missionRanking);
		Link(profile, "m_LMBMonsterRankingGUI", lmb);
		Link(profile, "m_SMBMonsterRankingGUI", smb);
		Link(profile, "m_TrophyRankingGUI", trophy);
		Link(mission, "m_MissionStageSelectGUI", missionSelect);
		Link(vs, "m_MissionStageSelectGUI", missionSelect);
		foreach (GameObject select in new[] { stageSelect, missionSelect })
		{
			Link(select, "m_MissionGUI", mission);
			Link(select, "m_MultiPlayGUI", vs);
			Link(select, "m_ConditionSelectGUI", condition);
			Set(select.GetComponent<StageSelectGUIManager>(), "m_StageThemaInfo", Many<StageThemaInfo>(select, "StageThemaInfo", 4));
		}
		GameObject upgrade = Obj("UpgradeGUI", null, typeof(UpgradeGUI));
		Link(upgrade, "mUpgradeIcon", upgradeIcon);
		Hide(upgrade, "mFilter", "mUpgrade", "mDoneWindow");
		Obj("StageParent", null, typeof(StageParent));
		// プレビュー: コースごとに九つの開始位置 (ボートは水面、岸から沖を向く)
		GameObject preview = Obj("PreviewMenuManager", gui, typeof(PreviewMenuManager), typeof(FreeFishingInitTransTbl));
		Link(preview, "m_FreeFishingTransInfoTbl", preview);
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
		MenuStage();
		BackKeyWindow();
	}

	static void Shop()
	{
		Common();
		GameObject shop = Obj("ShopGUIManager", null, typeof(ShopGUIManager));
		ShopInfoTbl info = Obj("ShopInfoTbl", shop, typeof(ShopInfoTbl)).GetComponent<ShopInfoTbl>();
		ShopPrices(info);
		GameObject boat = Off("BoatPurchaseGUI", shop, typeof(BoatPurchaseGUI));
		GameObject lure = Off("LureStrengtheningGUI", shop, typeof(LureStrengtheningGUI));
		Off("ClothesPurchaseGUI", shop, typeof(ClothesPurchaseGUI));
		GameObject boatDialog = Off("BoatPurchaseDialogGUI", shop, typeof(BoatPurchaseDialogGUI));
		GameObject lureDialog = Off("LureStrengtheningDialogGUI", shop, typeof(LureStrengtheningDialogGUI));
		Link(boat, "m_ShopInfoTbl", info);
		Link(boat, "m_PurchaseDialogGUI", boatDialog);
		Link(boatDialog, "m_ShopInfoTbl", info);
		Link(boatDialog, "m_BoatPurchaseGUI", boat);
		Link(lure, "m_ShopInfotbl", info);
		Link(lureDialog, "m_ShopInfoTbl", info);
		Hide(boat, "m_PurchaseEndDialogGUI");
		Hide(boatDialog, "m_PurchaseEndDialog", "m_CoinShortageGUI");
		Hide(lure, "m_LureStrengtheningEndDialogGUI");
		Hide(lureDialog, "m_LureStrengtheningEndDialogGUI", "m_CoinShortageGUI");
		Set(boat.GetComponent<BoatPurchaseGUI>(), "m_BoatPriceText", Many<UnityEngine.UI.Text>(boat, "BoatPrice", BoatNum));
		foreach (string f in new[] { "m_CoinIcon", "m_PlayerEquip", "m_EquipButton", "m_TestDriveButton", "m_PurchaseButton" })
		{
			Set(boat.GetComponent<BoatPurchaseGUI>(), f, Many<Transform>(boat, f, BoatNum));
		}
		foreach (string f in new[] { "m_PurchaseButtonRawImage", "m_TestDriveRawImage", "m_EquipRawImage", "m_PlayerEquipRawImage" })
		{
			Set(boat.GetComponent<BoatPurchaseGUI>(), f, Many<UnityEngine.UI.RawImage>(boat, f, BoatNum));
		}
		int lures = (int)BassLure.LureType.Num;
		Set(lure.GetComponent<LureStrengtheningGUI>(), "m_LureLevelText", Many<UnityEngine.UI.Text>(lure, "LureLevel", lures));
		Set(lure.GetComponent<LureStrengtheningGUI>(), "m_CoinNum", Many<UnityEngine.UI.Text>(lure, "CoinNum", lures));
		foreach (string f in new[] { "m_WhiteBack", "m_CoinIcon" })
		{
			Set(lure.GetComponent<LureStrengtheningGUI>(), f, Many<Transform>(lure, f, lures));
		}
		foreach (string f in new[] { "m_StrengthButton", "m_StrengthCompButton", "m_StrengthRawImage", "m_MaxStrengthRawImage" })
		{
			Set(lure.GetComponent<LureStrengtheningGUI>(), f, Many<UnityEngine.UI.RawImage>(lure, f, lures));
		}
		MenuStage();
		PlayerStage();
		BackKeyWindow();
	}

	static void Game()
	{
		Common();
		GameObject gui = GameObject.Find("GUICamera");
		Obj("StageFlow", null, typeof(StageFlow));
		Obj("StageParent", null, typeof(StageParent));
		Obj("MissionManager", null, typeof(MissionManager));
		Obj("ItemManager", null, typeof(ItemManager));
		Obj("EffectManager", null, typeof(EffectManager));
		Obj("LightningEffectManager", null, typeof(LightningEffectManager), typeof(LineRenderer));
		Obj("TouchManager", null, typeof(TouchManager));
		Obj("NPCManager", null, typeof(NPCManager));
		// NPC のボートが動く先: コースごとに 20 か所 (沖の円周上)
		GameObject npcMove = Obj("NPCMoveManager", null, typeof(NPCMoveManager));
		NPCMovePosTbl[] moves = Many<NPCMovePosTbl>(npcMove, "NPCMovePos", (int)GameManager.CourseType.Num);
		foreach (NPCMovePosTbl tbl in moves)
		{
			Rows(tbl, "m_NPCMovePos", 20, i => new object[] {
				"mPos", new Vector3(Mathf.Cos(i * 0.314f) * 60f, 0f, 40f + Mathf.Sin(i * 0.314f) * 30f), "mRotation", Vector3.zero });
		}
		Link(npcMove, "mNPCMovePosTbl", moves);
		NpcTables(Obj("NPCInfoTblManager", null, typeof(NPCInfoTblManager)).GetComponent<NPCInfoTblManager>());
		// プレビューの時だけ残る (ボートと魚の置き場所を名前で探す)
		Obj("PreviewGameManager", null, typeof(PreviewGameManager));
		Obj("BoatPosition", null);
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
				Obj("Block_" + "ABC"[layer] + i, under.gameObject).transform.localPosition = new Vector3((i % 3 - 1) * 1.5f, (i / 3 - 1) * 1f, 3f + 2f * layer);
			}
		}
		Link(cams, "m_LandingCamera", Obj("LandingCamera", cams, typeof(Camera), typeof(CameraBase)));
		Link(cams, "m_FishJumpCamera", Obj("FishJumpCamera", cams, typeof(Camera), typeof(CameraBase)));
		// ボートと釣り人、ルアー
		GameObject boat = PlayerStage();
		GameObject player = Obj("Player", boat, typeof(Player));
		GameObject body = Get<Transform>(GameObject.Find("PlayerManager"), "m_PlayerBodyTrans").gameObject;
		body.transform.SetParent(player.transform, false);
		Set(Obj("Model_Fly", player, typeof(PlayerModel)).GetComponent<PlayerModel>(), "m_RodType", LureInfo.RodType.Fly);
		Set(Obj("Model_Lure", player, typeof(PlayerModel)).GetComponent<PlayerModel>(), "m_RodType", LureInfo.RodType.Lure);
		Set(player.GetComponent<Player>(), "_FishingRod", new[] { Obj("Rod_Fly", player), Obj("Rod_Lure", player) });
		Link(player, "m_RodAnimator", Obj("RodAnimator", player, typeof(Animator)));
		Set(player.GetComponent<Player>(), "mGroundMask", (LayerMask)LayerMask.GetMask("Ground", "AquaticGround"));
		Link(player, "m_CastPoint", Obj("CastPoint", null, typeof(CastPoint), typeof(RayCast)));
		GameObject lure = Obj("Lure", player, typeof(BassLure));
		GameObject lureModel = Obj("LureModel", lure);
		GameObject waterMove = Obj("WaterMove", lure, typeof(Rigidbody), typeof(SphereCollider), typeof(LureWaterMove));
		GameObject ropeEnd = Obj("RopeEnd", lure, typeof(LureRopeEnd));
		Link(waterMove, "_RopeEnd", ropeEnd);
		Link(ropeEnd, "_WaterMove", waterMove);
		Link(lure, "_LureModel", lureModel);
		Link(lure, "_Line", Obj("Line", lure, typeof(Line), typeof(LineRenderer)));
		Link(lure, "_WaterMove", waterMove);
		Link(lure, "_PlayerModel", player.transform.Find("Model_Fly").gameObject);
		Link(player, "_LureModel", lureModel);
		Link(player, "m_Lure", lure);
		Link(cams.transform.Find("AnotherWindowCamera").gameObject, "m_Target", lure);
		GameObject summary = Obj("SummaryLure", null, typeof(LureAction));
		Link(GameObject.Find("PlayerManager"), "m_SummaryLure", summary);
		Hide(player, "mMissionFailed", "m_SizeIconAnimation");
		GameObject fish = Obj("FishManager", null, typeof(FishManager));
		FishingPoints();
		Link(fish, "m_LureAction", summary);
		Link(fish, "m_CastPoint", GameObject.Find("CastPoint"));
		InGameGUI(gui, player, lure, lureModel, summary, boat);
		BackKeyWindow();
	}

	/// The fishing screen: the panels InGameGUIManager switches (guiArray[0] opens first), each with its
	/// own GUI part closed, and the windows it opens.
	static void InGameGUI(GameObject cam, GameObject player, GameObject lure, GameObject lureModel, GameObject summary, GameObject boat)
	{
		GameObject gui = Obj("InGameGUIManager", cam, typeof(InGameGUIManager));
		Type[] panels = { typeof(BoatMoveGUI), typeof(CastingGUI), typeof(RetrieveGUI), typeof(FightGUI), typeof(LandingGUI),
			typeof(ResultGUI), typeof(GameMenuGUI), typeof(FishingLogGUI) };
		GUIBase[] array = new GUIBase[panels.Length];
		for (int i = 0; i < panels.Length; i++)
		{
			GameObject panel = Obj(panels[i].Name, gui, panels[i]);
			array[i] = (GUIBase)panel.GetComponent(panels[i]);
			Hide(panel, "GUI");
		}
		Set(gui.GetComponent<InGameGUIManager>(), "guiArray", array);
		Link(gui, "m_BoatMoveGUI", array[0]);
		Link(gui, "m_CastingGUI", array[1]);
		Link(gui, "m_FightGUI", array[3]);
		Link(array[2].gameObject, "m_FightGUI", array[3]);
		Link(array[2].gameObject, "m_CastingGUI", array[1]);
		Link(player, "m_LandingGUI", array[4]);
		Link(gui, "mBoat", boat);
		GameObject common = Obj("CommonGUI", gui, typeof(CommonGUI));
		Link(gui, "m_CommonGUI", common);
		Link(gui, "m_MessageGUI", Obj("MessageGUI", gui, typeof(MessageGUI)));
		GameObject equip = Obj("EquipWindow", gui, typeof(EquipWindow));
		Link(gui, "m_LureEquipWindow", equip);
		Link(equip, "m_LureModel", lureModel);
		Link(equip, "m_LureAction", summary);
		Link(equip, "m_BassLure", lure);
		Link(equip, "mCommonGUI", common);
		Hide(equip, "m_BuyEndWindow", "m_BuyActiveWindow", "m_BuyCoinshortWindow", "m_TouchCover");
		// ルアーの並び: アイコン Icon_<番号> とその枠・鍵・レベル
		int lures = (int)BassLure.LureType.Num;
		GameObject lureEquip = Obj("LureEquip", equip);
		Link(equip, "m_LureEquip", lureEquip);
		LureIconSelect[] icons = new LureIconSelect[lures];
		for (int i = 0; i < lures; i++)
		{
			GameObject icon = Obj("Icon_" + i, lureEquip, typeof(tk2dSprite), typeof(BoxCollider), typeof(LureIconSelect));
			icon.transform.localPosition = new Vector3(40f * i, 0f, 0f);
			icons[i] = icon.GetComponent<LureIconSelect>();
			Set(icons[i], "LureIndex", i);
			Link(icon, "m_EquipWindow", equip);
			Link(icon, "m_LureEquip", lureEquip);
		}
		Link(equip, "m_LureIconSelect", icons);
		Link(equip, "m_LureIcon", icons);
		foreach (string f in new[] { "m_LureLockIcon", "m_LureFrame", "m_LureLvText", "m_LureNumText" })
		{
			Link(equip, f, Many<Transform>(Obj(f, equip), f, lures));
		}
		foreach (string f in new[] { "m_HideEquipButtonPress", "m_HideButton", "m_ReturnButton" })
		{
			Link(equip, f, Many<Transform>(Obj(f, equip), f, 2));
		}
		GameObject pad = Obj("VirtualPad", gui, typeof(VirtualPad));
		Link(gui, "mVirtualPad", pad);
		Link(common, "VirtualPad", pad);
		// ファイトの操作 (竿の左右・リール・当たり枠) はファイトの GUI の中
		GameObject fight = Get<Transform>(array[3].gameObject, "GUI").gameObject;
		GameObject hitBox = Obj("HitBoxCollision", fight, typeof(HitBoxCollision));
		GameObject rod = Obj("RodButtonGUI", fight, typeof(RodButtonGUI));
		foreach (string f in new[] { "m_RodLeftButton", "m_RodRightButton", "m_RodLeftUpButton", "m_RodRightUpButton" })
		{
			Link(rod, f, Obj(f, rod, typeof(tk2dSprite), typeof(PushSlideButton), typeof(BoxCollider)));
		}
		Link(rod, "m_RodLeftDownButton", Obj("m_RodLeftDownButton", rod, typeof(tk2dSprite), typeof(tk2dButton), typeof(BoxCollider)));
		Link(rod, "m_ReelButton", Many<Transform>(rod, "ReelButton", 2));
		Link(rod, "m_SwipeDisplay", Many<FallAlphaBouncingAnimation>(rod, "SwipeDisplay", 2));
		GameObject reel = Obj("ReelRotation", fight, typeof(tk2dSprite), typeof(tk2dButton), typeof(ReelRotation));
		Link(rod, "m_ReelRotation", reel);
		Link(rod, "m_HitBoxCollision", hitBox);
		Link(reel, "m_HitBoxCollision", hitBox);
		Link(GameObject.Find("FishManager"), "m_HitBoxCollision", hitBox);
		Link(gui, "mRodButton", rod);
		Link(player, "m_ReelRotation", reel);
		Link(reel, "mCommonGUI", common);
		Obj("SoloMissionGUI", gui, typeof(SoloMissionGUI));
		Obj("MissionMoveGUI", gui, typeof(MissionMoveGUI));
		Hide(Obj("TargetInfo", gui, typeof(TargetInfo)), "m_TargetInfoWindow_Solo", "m_TargetInfoWindow_Multi", "m_Filter");
		Obj("SonarManager", gui, typeof(SonarManager));
		Obj("WideSonarManager", gui, typeof(WideSonarManager));
		Hide(gui, "m_MissionStartGUI", "m_VSStartGUI", "m_MissionStartFilter", "mTextUpWindow", "mTextUnderWindow",
			"mTouchFilter", "m_RodEvaluation", "m_ReelButtonEmission", "mItemEffectEnd", "mSkipConfirmationGUI", "m_TutorialGUI",
			"mAutoMoveTestCube", "mHookOffReward", "mCoinRewardConfirmationGUI", "mExtendTimeConfirmationGUI", "filter", "mTimeUpAlphaAnime",
			"mFishingEndGUI", "m_LogGUI", "mComboUI", "mBackRectangle", "m_RewardCoinWindow", "m_OverSizedLineBreakGUI", "m_VsClearGUI",
			"m_MissionClearGUI", "m_VsFailedGUI", "m_MissionFailedGUI");
		Link(gui, "mFightGUI", array[3]);
		Link(gui, "mReelRotation", reel);
		Set(gui.GetComponent<InGameGUIManager>(), "mReStartFightMaxNum", 3);
	}

	static void Demo()
	{
		Common();
		Obj("StageParent", null, typeof(StageParent));
		NpcTables(Obj("NPCInfoTblManager", null, typeof(NPCInfoTblManager)).GetComponent<NPCInfoTblManager>());
		GameObject demo = Obj("DemoManager", null, typeof(DemoManager));
		// アニメーションの最後のイベント (callDemoEnd) でゲームへ進む
		GameObject anime = Obj("DemoAnime", demo, typeof(Animator), typeof(AnimationKeyFrameDemo));
		Link(demo, "m_DemoAnime", anime);
		GameObject parent = Obj("DemoAnimeParent", anime, typeof(DemoAnimeParent), typeof(DemoAnimeParentTbl));
		Link(demo, "m_DemoAnimeParent", parent);
		Link(parent, "m_ParentInfoTable", parent);
		// コースごと、NPC の数ごとの船団の置き場所
		Rows(parent.GetComponent<DemoAnimeParentTbl>(), "m_DemoAnimeParentInfo", (int)GameManager.CourseType.Num, i => new object[] {
			"m_ParentData", new[] { Place(0f, 0f), Place(-5f, 0f), Place(-10f, 0f) } });
		DemoPlayer[] players = new DemoPlayer[Bass3Define.NpcMaxNum + 1];
		for (int i = 0; i < players.Length; i++)
		{
			GameObject boat = Obj("DemoBoat" + i, parent, typeof(MeshRenderer));
			boat.transform.localPosition = new Vector3(6f * i, 0f, 0f);
			GameObject body = Obj("Body", boat, typeof(Animator));
			Obj("orj_ctr:bass3_pl_body00", body, typeof(SkinnedMeshRenderer));
			GameObject dp = Obj("DemoPlayer", boat, typeof(DemoPlayer), typeof(DressInfoTbl), typeof(NPCFaceModelTbl));
			Link(dp, "m_Body", body);
			Link(dp, "m_PlayerBodyTrans", body);
			Link(dp, "m_DressInfoTbl", dp);
			Link(dp, "m_NPCFaceModelTbl", dp);
			DressTable(dp.GetComponent<DressInfoTbl>());
			Rows(dp.GetComponent<NPCFaceModelTbl>(), "m_FaceModelTbl", 20, n => new object[] { "faceUseModel", NpcFaceModel });
			players[i] = dp.GetComponent<DemoPlayer>();
		}
		Set(parent.GetComponent<DemoAnimeParent>(), "m_DemoPlayer", players);
		BackKeyWindow();
	}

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
		GameObject cam = Obj("MenuCamera", null, typeof(Camera), typeof(MenuCamera), typeof(BaseCameraEffect), typeof(ShockWaveController));
		Link(cam, "m_TouchFilter", Obj("TouchFilter", null, typeof(tk2dButton)));
		Set(cam.GetComponent<MenuCamera>(), "m_AttackWaitTime", 10f);
		Set(cam.GetComponent<MenuCamera>(), "m_SaveSwipeCount", 5);
		Set(cam.GetComponent<MenuCamera>(), "m_RestrictionAngle", 30f);
		GameObject tank = Obj("Aquarium", null, typeof(MeshCollider), typeof(AquariumFishGenerator));
		tank.transform.localScale = new Vector3(20f, 6f, 20f);
		tank.transform.position = new Vector3(0f, 0f, 15f);
		GameObject forbidden = Obj("ForbiddenEntry", tank, typeof(MeshCollider));
		forbidden.transform.localScale = new Vector3(0.3f, 1f, 0.3f);
		GameObject points = Obj("FishCreatePos", tank, typeof(FishCreatePosManager));
		for (int i = 0; i < 10; i++)
		{
			float a = i * Mathf.PI * 0.2f;
			Obj("Pos" + i, points).transform.localPosition = new Vector3(Mathf.Cos(a) * 0.35f, 0f, Mathf.Sin(a) * 0.35f);
		}
		AquariumFishGenerator aquarium = tank.GetComponent<AquariumFishGenerator>();
		FishPrefabTable fish = FishTable();
		int kinds = 0;
		for (int i = 0; i < fish.FishPrefab.Length; i++) kinds |= fish.FishPrefab[i] != null ? 1 << i : 0;
		// 水槽にはモデルのある魚だけを泳がせる
		Set(aquarium, "m_TargetFishTypeMask", kinds);
		Set(aquarium, "m_FishPrefab", fish);
		Link(tank, "m_ForbiddenEntry", forbidden);
		Link(tank, "m_FishCreatePosManager", points);
		Set(aquarium, "m_FishSummary", Obj("FishSummary", tank));
		Hide(tank, "m_MyWaterTankGUI");
		Set(aquarium, "m_FishNum", kinds == 0 ? 0 : 4);
		Set(cam.GetComponent<MenuCamera>(), "m_AquariumFishGenerator", aquarium);
	}

	/// The player's boat and body, as the shop dresses them (PlayerManager plays the motions).
	static GameObject PlayerStage()
	{
		GameObject pm = Obj("PlayerManager", null, typeof(PlayerManager));
		GameObject boat = Obj("Boat", null, typeof(Boat), typeof(MeshRenderer));
		Link(Obj("BoatManager", null, typeof(BoatManager)), "m_Boat", boat);
		GameObject body = Obj("PlayerBody", boat, typeof(Animator));
		Obj("orj_ctr:bass3_pl_body00", body, typeof(SkinnedMeshRenderer));
		Link(pm, "m_Boat", boat);
		Link(pm, "m_PlayerBodyTrans", body);
		Link(pm, "m_BodyAnimator", body);
		DressTable(Child<DressInfoTbl>(pm.GetComponent<PlayerManager>(), "m_DressInfoTbl"));
		return boat;
	}

	/// The back key's window (Android), with its windows closed.
	static void BackKeyWindow()
	{
		GameObject back = Obj("BackKeyWindowGUI", null, typeof(BackKeyWindowGUI));
		Hide(back, "mFilter", "mGUI", "mGameNowGUI", "mQuitWindowGUI");
	}

	// ---------------------------------------------------------------- inspector data

	const int BoatNum = 6;
	const string FaceModel = "bass3_pl_face00";
	const string NpcFaceModel = "bass3_man_face";

	/// Sound entries by name: the clip is Resources Sound/<name>; "+" marks a one-shot (the rest loop).
	static SoundManager.SetAudioClipInfo[] Sounds(params string[] names)
	{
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
		return Resources.Load<GameObject>("Fish/FishPrefabTable").GetComponent<FishPrefabTable>();
	}

	/// The fishing spots of the course being played: three spots, each with two target kinds and two
	/// others from the course's fish (MapInfo), and a school of each kind (FishSchool_<kind>) to spawn them.
	static void FishingPoints()
	{
		GameManager.CourseType course = Singleton<GameManager>.Instance.getCourseType();
		MapExcelData map = Resources.Load<MapExcelData>("Data/MapInfo");
		FishManager.FishType[] kinds = map.MapInfo[0].FreeMap[Math.Max((int)course, 0)].FishType;
		GameObject points = Obj("FishingPoints", null, typeof(StageFishGeneration));
		Vector3[] places = { new Vector3(0f, -3f, 25f), new Vector3(18f, -4f, 32f), new Vector3(-18f, -3f, 38f) };
		for (int s = 0; s < places.Length; s++)
		{
			GameObject spot = Obj("FishingPoint" + s, points);
			spot.transform.localPosition = places[s];
			FishManager.FishType[] target = { kinds[(2 * s) % kinds.Length], kinds[(2 * s + 1) % kinds.Length] };
			FishManager.FishType[] other = { kinds[(2 * s + 2) % kinds.Length], kinds[(2 * s + 3) % kinds.Length] };
			foreach (FishManager.FishType kind in new[] { target[0], target[1], other[0], other[1] })
			{
				if (spot.transform.Find(Bass3Define.InitPosChildName + kind) != null) continue;
				SchoolController school = Obj(Bass3Define.InitPosChildName + kind, spot, typeof(SchoolController)).GetComponent<SchoolController>();
				Set(school, "m_FishPrefab", FishTable());
				school.m_AddFishType = new[] { kind };
			}
			// 魚を置く確率 (数・種類・大きさ: Monster, Big, Middle, Small)
			GenerationProbability gp = spot.AddComponent<GenerationProbability>();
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
		}
	}

	/// Faces and clothes: one head model (Resources Face/<FaceModel>) with a texture for each face.
	static void DressTable(DressInfoTbl table)
	{
		Rows(table, "m_DressInfo", Math.Max(Bass3Define.FaceTypeNum, Bass3Define.ClothesTypeNum), i => new object[] {
			"faceUseModel", FaceModel, "faceTexturePath", "bass3_man_face" + i.ToString("D2"),
			"bodyTexturePath", "bass3_man_body" + i.ToString("D2") });
	}

	/// The rival anglers of each course: three per course, each with the fish they can catch.
	static void NpcTables(NPCInfoTblManager manager)
	{
		MapExcelData map = Resources.Load<MapExcelData>("Data/MapInfo");
		NPCInfoTbl[] tables = new NPCInfoTbl[(int)GameManager.CourseType.Num];
		for (int c = 0; c < tables.Length; c++)
		{
			int course = c;
			tables[c] = new NPCInfoTbl();
			Rows(tables[c], "m_NPCInfo", 3, i => {
				NPCInfoTbl.NpcFishInfo[] fish = new NPCInfoTbl.NpcFishInfo[2];
				for (int f = 0; f < fish.Length; f++)
				{
					FishManager.FishType[] kinds = map.MapInfo[0].FreeMap[course].FishType;
					fish[f].fishName = kinds[(i + f) % kinds.Length];
					fish[f].fishOnEstablishment = 50;
					fish[f].fishSizeEstablishment = new[] { 5, 15, 40, 40 };
				}
				int face = (course * 3 + i) % Bass3Define.FaceTypeNum;
				return new object[] {
					"Name", "NPC" + (i + 1), "NpcNamePass", "mission/npc_name_" + i.ToString("D2"), "fishCatchEstablishment", 30,
					"moveEstablishment", 20, "retrieveSpeed", 1f, "fightSpeed", 1f, "faceUseModel", NpcFaceModel,
					"faceTexturePath", "bass3_man_face" + face.ToString("D2"), "bodyTexturePath", "bass3_man_body" + face.ToString("D2"),
					"fishInfo", fish, "npcFaceNumber", face, "npcClothesNumber", face, "npcBoatNumber", (i + 1) % BoatNum };
			});
		}
		Set(manager, "m_npcInfoTbl", tables);
	}

	/// Shop prices: boats, lure strengthening by level, faces and clothes (the first of each is free).
	static void ShopPrices(ShopInfoTbl table)
	{
		int lures = (int)BassLure.LureType.Num;
		ShopInfoTbl.ShopInfo shop = new ShopInfoTbl.ShopInfo();
		shop.boatPrice = Series(BoatNum, 0, 3000);
		shop.speedParamScale = Scales(BoatNum);
		shop.accelParamScale = Scales(BoatNum);
		shop.steeringParamScale = Scales(BoatNum);
		shop.strengtheningLureCoin = Series(Bass3Define.LureLvMax, 100, 200);
		shop.strengtheningInfo = new ShopInfoTbl.LureStrengtheningInfo[lures];
		for (int i = 0; i < lures; i++)
		{
			shop.strengtheningInfo[i].appealPower = Series(Bass3Define.LureLvMax, 10, 5);
			shop.strengtheningInfo[i].appealRange = Series(Bass3Define.LureLvMax, 10, 5);
		}
		shop.facePrice = Series(Bass3Define.FaceTypeNum, 0, 500);
		shop.clothesPrice = Series(Bass3Define.ClothesTypeNum, 0, 500);
		Set(table, "m_ShopInfo", shop);
	}

	/// One tournament NPC's catches: a fish every few minutes, growing a little each time.
	static TournamentNpcDataTbl.TournamentNpcFishData[] NpcCatches(int seed)
	{
		TournamentNpcDataTbl.TournamentNpcFishData[] rows = new TournamentNpcDataTbl.TournamentNpcFishData[5];
		for (int i = 0; i < rows.Length; i++)
		{
			rows[i].playDataTime = 10 + i * 12 + seed % 5;
			rows[i].playDataWeight = 800 + 300 * i + 50 * (seed % 7);
			rows[i].playDataLength = 30 + 4 * i + seed % 6;
			rows[i].weightRange = 100;
			rows[i].lengthRange = 2;
		}
		return rows;
	}

	static int[] Series(int n, int first, int step)
	{
		int[] a = new int[n];
		for (int i = 0; i < n; i++) a[i] = first + step * i;
		return a;
	}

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
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	/// The same, switched off: a window that its screen opens later.
	static GameObject Off(string name, GameObject parent, params Type[] types)
	{
		GameObject go = Obj(name, parent, types);
		go.SetActive(false);
		return go;
	}

	/// n children named name0.. with a T each (Transform: plain objects), for an array field.
	static T[] Many<T>(GameObject parent, string name, int n) where T : Component
	{
		T[] items = new T[n];
		for (int i = 0; i < n; i++)
		{
			GameObject go = Obj(name + i, parent);
			items[i] = go.GetComponent<T>() ?? go.AddComponent<T>();
		}
		return items;
	}

	/// The component of the owner's field, made now as a child named after the field when still empty.
	static T Child<T>(Component owner, string field) where T : Component
	{
		T value = Get<T>(owner.gameObject, field);
		if (value != null) return value;
		value = Obj(field, owner.gameObject, typeof(T)).GetComponent<T>();
		Set(owner, field, value);
		return value;
	}

	/// Sets the field of the first component on go that has it.
	static void Link(GameObject go, string field, object value)
	{
		Set(Owner(go, field), field, value);
	}

	/// Makes each named field of go's scripts a switched-off child (with the field's component type).
	static void Hide(GameObject go, params string[] fields)
	{
		foreach (string field in fields)
		{
			Component owner = Owner(go, field);
			FieldInfo f = Field(owner.GetType(), field);
			if (f.GetValue(owner) as UnityEngine.Object != null) continue;
			GameObject child = typeof(Component).IsAssignableFrom(f.FieldType) ? Off(field, go, f.FieldType) : Off(field, go);
			Set(owner, field, child);
		}
	}

	/// The value of a field of go's scripts, as T (a GameObject field gives its T component).
	static T Get<T>(GameObject go, string field) where T : Component
	{
		Component owner = Owner(go, field);
		object value = Field(owner.GetType(), field).GetValue(owner);
		if (value is GameObject) return ((GameObject)value).GetComponent<T>();
		return value as T;
	}

	/// Fills the table's array field with n rows; values(i) gives each row's fields as name, value pairs.
	static void Rows(object table, string field, int n, Func<int, object[]> values)
	{
		FieldInfo f = Field(table.GetType(), field);
		Type row = f.FieldType.GetElementType();
		Array rows = Array.CreateInstance(row, n);
		for (int i = 0; i < n; i++)
		{
			object r = row.IsValueType ? Activator.CreateInstance(row) : Activator.CreateInstance(row, true);
			object[] pairs = values == null ? new object[0] : values(i);
			for (int p = 0; p + 1 < pairs.Length; p += 2) Set(r, (string)pairs[p], pairs[p + 1]);
			rows.SetValue(r, i);
		}
		f.SetValue(table, rows);
	}

	/// Sets a field by name (private ones too, in base classes too), converting as the inspector would:
	/// an object for its component of the field's type (added when missing), a component for its object, a
	/// list for an array, a number for an enum.
	static void Set(object target, string field, object value)
	{
		FieldInfo f = Field(target.GetType(), field);
		f.SetValue(target, Convert(value, f.FieldType));
	}

	static object Convert(object value, Type type)
	{
		if (value == null || type.IsInstanceOfType(value)) return value;
		if (type.IsArray && value is IList)
		{
			IList list = (IList)value;
			Array a = Array.CreateInstance(type.GetElementType(), list.Count);
			for (int i = 0; i < list.Count; i++) a.SetValue(Convert(list[i], type.GetElementType()), i);
			return a;
		}
		if (value is Component && type == typeof(GameObject)) return ((Component)value).gameObject;
		if ((value is GameObject || value is Component) && typeof(Component).IsAssignableFrom(type))
		{
			GameObject go = value as GameObject ?? ((Component)value).gameObject;
			return go.GetComponent(type) ?? go.AddComponent(type);
		}
		if (type.IsEnum) return Enum.ToObject(type, value);
		return System.Convert.ChangeType(value, type);
	}

	static Component Owner(GameObject go, string field)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			if (!(c is Transform) && Field(c.GetType(), field, false) != null) return c;
		}
		throw new ArgumentException("SceneList: no script on " + go.name + " has the field " + field);
	}

	static FieldInfo Field(Type type, string field, bool required = true)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, Fields);
			if (f != null) return f;
		}
		if (required) throw new ArgumentException("SceneList: " + type.Name + " has no field " + field);
		return null;
	}
}
