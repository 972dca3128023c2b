/*
 * Checks that SaveData comes back unchanged after a write and a fresh read, and that Load falls
 * back to new-player values when the file is gone or unreadable. A module initializer first points
 * GAME_DATA_DIR at a new temp folder, and SaveData.FilePath lies inside it. The tests fill a
 * SaveData with non-default values and call Save. They may then delete or damage the file before
 * calling Load and comparing fields. PlayerWithProgress builds the starting point for the two
 * fallback tests, and AssertNewPlayer holds the expected defaults.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// Save data goes to Application.persistentDataPath, which the engine stand-in reads once from
// GAME_DATA_DIR. Before any test runs, the whole test run is pointed at a fresh temp folder, so no
// test reads or overwrites a real player's save.
internal static class TestDataFolder
{
	/// <summary>
	/// Runs once when the test assembly loads, ahead of any test code. The "N" Guid format gives 32
	/// hex digits, so each run gets a separate folder.
	/// </summary>
	[ModuleInitializer]
	internal static void UseFreshFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
	}
}

// The save file as GameManager uses it: Save() writes the whole save, Load() reads it back, and a
// missing or damaged file starts a new player.
public class SaveDataTests
{
	[Fact]
	public void SavedProgressComesBackOnLoad()
	{
		// Sets non-default values in the player, fish, mission, VS, tournament, event, course
		// release, system and m_NiftyCloud parts, so a part dropped by Save or Load shows up as a
		// failed assert below.
		SaveData save = new SaveData();
		save.playerData.Name = "Angler";
		save.playerData.LV = 7;
		save.playerData.EXP = 890;
		save.playerData.Money = 12345;
		save.playerData.PlayerRank = GameManager.PlayerRankNum.Amateur;
		save.playerData.BuyUpgrade = true;
		save.playerData.addLureOwned(2, 5);
		save.playerData.addLureLv(2);
		save.playerData.addItemPossessionNum(1, 4);
		save.playerData.setBoatPurchased(BoatManager.BoatType.Boat02);
		save.playerData.setEquipBoat(BoatManager.BoatType.Boat02);
		save.playerData.setTacklePurchased(TackleManager.TackleType.Tackle03);
		save.playerData.FishSizeRankingList[0].Fish = FishManager.FishType.Barracuda;
		save.playerData.FishSizeRankingList[0].FishLength = 80.5f;
		save.fishData.setMaxWeight(3, 12.5f);
		save.missionData.setStarNum(GameManager.CourseType.HR_01, 2, 3);
		save.vsData.setStarNum(GameManager.CourseType.HR_02, 0, 1);
		save.tournamentData.addTrophyNum(GameManager.TrophyType.Gold, 4);
		save.eventData.setEventIndexData(3, 2000000000123.0d);
		save.courseRelease.AddCourseReleaseFlag(GameManager.CourseType.HR_05);
		save.systemData.BGMVolume = 35;
		save.systemData.IsVibration = false;
		save.systemData.IsInjustice = true;
		save.m_NiftyCloud.ProfileId = "profile01";
		save.Save();

		// A second instance, so the values can only come from the file and not from the object
		// that wrote it.
		SaveData loaded = new SaveData();
		loaded.Load();

		Assert.Equal("Angler", loaded.playerData.Name);
		Assert.Equal(7, loaded.playerData.LV);
		Assert.Equal(890, loaded.playerData.EXP);
		Assert.Equal(12345, loaded.playerData.Money);
		Assert.Equal(GameManager.PlayerRankNum.Amateur, loaded.playerData.PlayerRank);
		Assert.True(loaded.playerData.BuyUpgrade);
		Assert.Equal(5, loaded.playerData.getLureOwned(2));
		Assert.Equal(2, loaded.playerData.getLureLv(2));
		Assert.Equal(4, loaded.playerData.getItemPossessionNum(1));
		Assert.True(loaded.playerData.getBoatPurchased(BoatManager.BoatType.Boat02));
		Assert.Equal(BoatManager.BoatType.Boat02, loaded.playerData.getEquipBoat());
		Assert.True(loaded.playerData.getTacklePurchased(TackleManager.TackleType.Tackle03));
		Assert.Equal(FishManager.FishType.Barracuda, loaded.playerData.FishSizeRankingList[0].Fish);
		Assert.Equal(80.5f, loaded.playerData.FishSizeRankingList[0].FishLength);
		// One ranking entry was filled above, so the count is expected to be 1.
		Assert.Equal(1, loaded.playerData.GetFishNum());
		Assert.Equal(12.5f, loaded.fishData.getMaxWeight(3));
		Assert.Equal(3, loaded.missionData.getStarNum(GameManager.CourseType.HR_01, 2));
		Assert.Equal(1, loaded.missionData.getMissionClearNum());
		Assert.Equal(1, loaded.vsData.getStarNum(GameManager.CourseType.HR_02, 0));
		Assert.Equal(1, loaded.tournamentData.getGoldTrophyNum(4));
		// 2000000000123 is beyond the int range, so this checks that the event value keeps its
		// full double value through the file.
		Assert.Equal(2000000000123.0d, loaded.eventData.getEventIndexData(3));
		Assert.True(loaded.courseRelease.CourseReleaseFlag[(int)GameManager.CourseType.HR_05]);
		Assert.Equal(35, loaded.systemData.BGMVolume);
		Assert.False(loaded.systemData.IsVibration);
		Assert.True(loaded.systemData.IsInjustice);
		Assert.Equal("profile01", loaded.m_NiftyCloud.ProfileId);
	}

	[Fact]
	public void MissingSaveFileStartsANewPlayer()
	{
		// Starts from progress rather than a blank object, so a Load that left memory untouched
		// would fail AssertNewPlayer.
		SaveData save = PlayerWithProgress();
		save.Save();
		save.DeleteData();
		Assert.False(File.Exists(SaveData.FilePath));

		// Load runs on the same instance that holds progress, so it must replace those values, not
		// merge with them.
		save.Load();

		AssertNewPlayer(save);
	}

	[Fact]
	public void DamagedSaveFileStartsANewPlayer()
	{
		SaveData save = PlayerWithProgress();
		save.Save();
		string good = File.ReadAllText(SaveData.FilePath);

		// Cut off half way, not JSON at all, and a part missing.
		foreach (string damaged in new[] { good.Substring(0, good.Length / 2), "not a save", "{\"playerData\": null}" })
		{
			File.WriteAllText(SaveData.FilePath, damaged);
			// A fresh object with progress for each case, so a reset done by one case cannot hide
			// a failure in the next.
			SaveData loaded = PlayerWithProgress();
			loaded.Load();
			AssertNewPlayer(loaded);
		}
	}

	/// <summary>
	/// Each value differs from what AssertNewPlayer expects: Angler against Player, level 20
	/// against 1, BGM volume 10 against 80, two mission stars against none, and a set profile id
	/// against null.
	/// </summary>
	private static SaveData PlayerWithProgress()
	{
		SaveData save = new SaveData();
		save.playerData.Name = "Angler";
		save.playerData.LV = 20;
		save.playerData.Money = 50000;
		save.missionData.setStarNum(GameManager.CourseType.HR_03, 1, 2);
		save.systemData.BGMVolume = 10;
		save.m_NiftyCloud.ProfileId = "profile01";
		return save;
	}

	// A new player: level 1, starting coins, default name and settings, no records, no server ids,
	// and the starting lures from the lure settings.
	private static void AssertNewPlayer(SaveData save)
	{
		Assert.Equal("Player", save.playerData.Name);
		Assert.Equal(1, save.playerData.LV);
		Assert.Equal(0, save.playerData.EXP);
		Assert.Equal((int)Bass3Define.FastStartCoin, save.playerData.Money);
		Assert.Equal(GameManager.PlayerRankNum.Beginner, save.playerData.PlayerRank);
		Assert.False(save.playerData.BuyUpgrade);
		Assert.Equal(0, save.playerData.GetFishNum());
		Assert.Equal(0, save.missionData.getSumStarNum());
		Assert.Equal(80, save.systemData.BGMVolume);
		Assert.Equal(80, save.systemData.SEVolume);
		Assert.True(save.systemData.IsVibration);
		Assert.False(save.systemData.IsInjustice);
		Assert.Null(save.m_NiftyCloud.ProfileId);
		Assert.True(save.courseRelease.CourseReleaseFlag[0]);
		Assert.True(save.playerData.getBoatPurchased(BoatManager.BoatType.Boat00));

		// Expected starting lures come from the DefineTable singleton's lure settings, so the
		// check follows the table. A lure with GetInitLureSet true starts at level 1 with
		// Common_DefaultNum owned, and any other lure at level 0 with none.
		LureSettingParameter lure = Singleton<DefineTable>.Instance.LureParame;
		for (int i = 0; i < (int)BassLure.LureType.Num; i++)
		{
			bool given = lure.GetInitLureSet(i);
			Assert.Equal(given ? 1 : 0, save.playerData.getLureLv(i));
			Assert.Equal(given ? lure.Common_DefaultNum : 0, save.playerData.getLureOwned(i));
		}
	}
}
