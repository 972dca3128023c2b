/*
 * Checks the shipped data tables by loading each asset through Resources.Load on every access, at
 * the same paths the game uses, so every test reads the file as it ships. The nested classes group
 * the facts. Probability checks the chances and weights a table gives for a value. Lookup checks
 * row layouts, banded corrections and clamped lookups. MissingRow checks what a value outside
 * every band, or a type with no row, gives back. The expected numbers are the contents of the data
 * files, so a changed table changes what these tests must expect.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the data tables carry, on the shipped data files, loaded through Resources.Load as the
/// game loads them.
/// </summary>
public class DataTableTests
{
	/// <summary>
	/// Loaded with an as cast: an asset at that path of another type gives null, and the test then
	/// fails with a NullReferenceException at first use rather than at the load.
	/// </summary>
	static FishExcelData FishInfo { get { return Resources.Load("Data/FishInfo") as FishExcelData; } }
	/// <summary>
	/// The tests index the lists of this asset by a fish type's integer value, or by 0 for the
	/// first fish type.
	/// </summary>
	static FishGenerationExcelData Generation { get { return Resources.Load<FishGenerationExcelData>("Data/FishGenerationInfo"); } }
	static MapExcelData MapInfo { get { return Resources.Load("Data/MapInfo") as MapExcelData; } }

	/// <summary>Picks by probability: the chance a table gives for a value.</summary>
	public class Probability
	{
		[Fact]
		public void TimePatternGivesTheBandThatHasStarted()
		{
			// Each fish type has its own hour pattern of bands. The values here are 40 from hour
			// 0, 90 at hour 6, 85 at hour 18, and 50 for the last band, which hour 99 still lands
			// in.
			TimeGenerationList pattern = Generation.TimeGenerationList[(int)FishManager.FishType.GiantTrevally];
			Assert.Equal(40, pattern.GetTimeProbability(0));
			Assert.Equal(90, pattern.GetTimeProbability(6));
			Assert.Equal(85, pattern.GetTimeProbability(18));
			// The preview's end hour 99 keeps the last band.
			Assert.Equal(50, pattern.GetTimeProbability(99));
		}

		[Fact]
		public void ConditionRateScalesTheSpawnWeightByWeatherAndHour()
		{
			// GetStageGenerationRate takes a base weight, an hour and a weather; a base of 0 stays
			// 0 whatever factors apply, as the second check shows.
			FishConditionGenerationRate rate = Generation.FishConditionGenerationRate[(int)FishManager.FishType.GiantTrevally];
			// 40 x rain 0.9 x morning 1.2 = 43.2, rounded.
			Assert.Equal(43, rate.GetStageGenerationRate(40, 6, GameManager.Weather.Rainy));
			Assert.Equal(0, rate.GetStageGenerationRate(0, 6, GameManager.Weather.Sunny));
		}

		[Fact]
		public void NoticeChanceIsTheFishBandTimesTheSizeCorrection()
		{
			FishExcelData fish = FishInfo;
			// Middle size with a small lure at reach 1 gives the fish type's own value, 60, which
			// the Monster checks below scale by 0.3 and 1.2. The third argument to Assert.Equal is
			// the number of decimal places compared.
			Assert.Equal(60f, fish.GetFishNoticeProbability(1f, SchoolChild.SizeType.Middle, FishManager.FishType.GiantTrevally, LureAction.LureShapeStatus.Small), 3);
			// Monster-size fish notice a small lure at 0.3 of the rate, and a big lure at 1.2.
			Assert.Equal(18f, fish.GetFishNoticeProbability(1f, SchoolChild.SizeType.Monster, FishManager.FishType.GiantTrevally, LureAction.LureShapeStatus.Small), 3);
			Assert.Equal(72f, fish.GetFishNoticeProbability(1f, SchoolChild.SizeType.Monster, FishManager.FishType.GiantTrevally, LureAction.LureShapeStatus.Big), 3);
		}

		[Fact]
		public void OverAppealChanceRisesWithWeight()
		{
			FishExcelData fish = FishInfo;
			// Weights 3, 30 and 80 fall in three rising bands of the over-appeal table, giving 10,
			// 30 and 50.
			Assert.Equal(10f, fish.GetOverAppealProbability(3f), 3);
			Assert.Equal(30f, fish.GetOverAppealProbability(30f), 3);
			Assert.Equal(50f, fish.GetOverAppealProbability(80f), 3);
		}
	}

	/// <summary>Lookups by id or by range.</summary>
	public class Lookup
	{
		[Fact]
		public void FishRowsFollowTheFishTypesWithSizeBandsFromMonsterDown()
		{
			// There is one row per fish type, in enum order, so a fish type's integer value
			// indexes its row.
			FishExcelData.BassFish[] rows = FishInfo.BassFishData;
			Assert.Equal((int)FishManager.FishType.Num, rows.Length);
			Assert.Equal("GiantTrevally", rows[(int)FishManager.FishType.GiantTrevally].name);
			foreach (FishExcelData.BassFish row in rows)
			{
				// Every row has SizeNum size entries.
				Assert.Equal(SchoolChild.SizeNum, row.SizeRange.Length);
				for (int i = 1; i < row.SizeRange.Length; i++)
				{
					// Total strictly falls from index 0 on; the row name is the failure message,
					// so a broken table names its fish.
					Assert.True(row.SizeRange[i - 1].Total > row.SizeRange[i].Total, row.name);
				}
			}
		}

		[Fact]
		public void FightCorrectionsComeFromTheBandOfTheValue()
		{
			FishExcelData fish = FishInfo;
			// The weight bands give a sub-line factor that drops as the weight rises: 1.0 at 3,
			// 0.8 at 10, 0.4 at 300.
			Assert.Equal(1.0f, fish.GetFishWeightSubLineCorrection(3f), 3);
			Assert.Equal(0.8f, fish.GetFishWeightSubLineCorrection(10f), 3);
			Assert.Equal(0.4f, fish.GetFishWeightSubLineCorrection(300f), 3);
			// Full life reels slowest; under 0.4 of life reels at full speed.
			Assert.Equal(0.6f, fish.GetFishLifeSubLineCorrection(100f, 100f), 3);
			Assert.Equal(1.0f, fish.GetFishLifeSubLineCorrection(10f, 100f), 3);
			// A gauge of 0.35 is the fourth of ten steps.
			Assert.Equal(0.8f, fish.GetPlayerAttackGaugeCorrection(0.35f), 3);
			Assert.Equal(1.5f, fish.GetPlayerAttackGaugeCorrection(1.0f), 3);
			// A Beginner on a Middle fish gets the neutral factor 1; 100 combos give a damage rate
			// of 0.3.
			Assert.Equal(1.0f, fish.GetPlayerRankSizeCorrection(SchoolChild.SizeType.Middle, GameManager.PlayerRankNum.Beginner), 3);
			Assert.Equal(0.3f, fish.GetComboDamageRate(100), 3);
			// The player's attack never drops as the level rises, also where the per-level increment changes.
			PlayerSettingParameter player = Resources.Load<PlayerSettingParameter>("Settings/PlayerSettingParameter");
			// Levels 1 to 50 are each compared with the level before, so level 0 is read too. The
			// message gives both values for the first level that drops.
			for (int lv = 1; lv <= 50; lv++) Assert.True(player.GetAttackParameter(lv) >= player.GetAttackParameter(lv - 1), "Lv " + lv + ": " + player.GetAttackParameter(lv) + " < " + player.GetAttackParameter(lv - 1));
		}

		[Fact]
		public void BaitWindingGivesCountAndSizesByBaitSize()
		{
			SchoolChild.SizeType max, min;
			// The return value is how many fish a Big bait makes for a GiantTrevally; the out
			// parameters give the largest and smallest size, here 4 fish from Monster down to
			// Middle.
			Assert.Equal(4, FishInfo.GetMaxMinCreateSizeAndCount(FishManager.FishType.GiantTrevally, BaitWindingAreaGenerate.CreateSize.Big, out max, out min));
			Assert.Equal(SchoolChild.SizeType.Monster, max);
			Assert.Equal(SchoolChild.SizeType.Middle, min);
		}

		[Fact]
		public void EveryCourseHasEightFishMissionsAndAReleaseLevel()
		{
			MapExcelData map = MapInfo;
			// The per-course tables follow CourseType order and are read from the first entry of
			// each top-level array.
			int courses = (int)GameManager.CourseType.Num;
			Assert.Equal(courses, map.MapInfo[0].FreeMap.Length);
			Assert.Equal(courses, map.MapInfo[0].MissionMap.Length);
			for (int c = 0; c < courses; c++)
			{
				BaseMapData.FreeMapData free = map.MapInfo[0].FreeMap[c];
				Assert.Equal(8, free.FishType.Length);
				// In the data, FishNum equals the length of the FishType list.
				Assert.Equal(free.FishType.Length, free.FishNum);
				// Thrown bait draws from the same fish list as the course.
				Assert.Equal(free.FishType.Length, Generation.BaitWindingFishCreateParame.CoursehCreateParame[c].FishCreateParameter.Length);
				MapExcelData.CourseMissionInfo missions = map.MissionInfo[0].MissionInfoTbl[c];
				for (int n = 0; n < missions.MissionInfo.Length; n++)
				{
					// getFishInfo(n) must give the entry whose missionNumber is n, so the solo
					// table runs in mission-number order with no gaps.
					Assert.Equal(n, missions.getFishInfo(n).missionNumber);
					Assert.Equal(GameManager.MissionType.Solo_Mission, missions.getFishInfo(n).missionType);
				}
				foreach (MissionInfoTbl.MissionInfo vs in map.VSInfo[0].MissionInfoTbl[c].MissionInfo)
				{
					Assert.Equal(GameManager.MissionType.VS_Mission, vs.missionType);
					// Every VS mission lists at least one NPC.
					Assert.NotEmpty(vs.npcDataNum);
				}
			}
			// The first course opens at level 1.
			Assert.Equal(1, map.MapInfo[0].MissionMap[(int)GameManager.CourseType.HR_00].ReleaseLv);
			// VS points need a row for the lowest player level.
			Assert.True(map.CommonMapStatus[0].Level <= 1);
		}

		[Fact]
		public void LureLevelsRaiseAppealAndHookAndEveryButtonActionHasAnAppeal()
		{
			LureExcelData lure = Resources.Load<LureExcelData>("Data/LureInfo");
			// There is one appeal entry per lure type, in LureType order.
			Assert.Equal((int)BassLure.LureType.Num, lure.pLureAppealPoint.Length);
			// A Pencil at power level 2 gives a factor of 1.2, and at hook level 9 gives 100.
			Assert.Equal(1.2f, lure.GetPowerLevel((int)BassLure.LureType.Pencil, 2), 3);
			Assert.Equal(100, lure.GetHookLevel((int)BassLure.LureType.Pencil, 9));
			foreach (LureAppealPoint appeal in lure.pLureAppealPoint)
			{
				// None, and every action a lure's table lists, must give an appeal status.
				Assert.NotNull(appeal.GetAppealStatusByAction(BassLure.ActionType.None));
				foreach (LureActionTypeInfo info in appeal.LureActionTypeInfo)
				{
					Assert.NotNull(appeal.GetAppealStatusByAction(info.ActionType));
				}
			}
		}

		[Fact]
		public void NpcLookupClampsToTheTable()
		{
			NPCInfoTbl npcs = (Resources.Load("Data/NPCInfo") as BaseNPCExcelData).NpcInfoTable;
			// Indexes past either end clamp: 99 gives the last row and -1 the first, compared by
			// Name.
			int last = npcs.getFishInfo().Length - 1;
			Assert.Equal(npcs.getFishInfo(last).Name, npcs.getFishInfo(99).Name);
			Assert.Equal(npcs.getFishInfo(0).Name, npcs.getFishInfo(-1).Name);
		}
	}

	/// <summary>What a missing row or an uncovered value gives.</summary>
	public class MissingRow
	{
		[Fact]
		public void AnHourBeforeTheFirstBandGivesNoFish()
		{
			// Hour -1 comes before every band of the first fish type's pattern and gives 0.
			Assert.Equal(0, Generation.TimeGenerationList[0].GetTimeProbability(-1));
		}

		[Fact]
		public void AWeatherWithNoRateLeavesTheWeight()
		{
			// Weather.Random has no rate, so the base weight 40 comes back unchanged at hour 12.
			Assert.Equal(40, Generation.FishConditionGenerationRate[0].GetStageGenerationRate(40, 12, GameManager.Weather.Random));
		}

		[Fact]
		public void NoticeOutOfReachIsZeroAndAnUnknownFishIsNeverNoticed()
		{
			FishExcelData fish = FishInfo;
			// A reach of 1000 is past the table and gives 0; FishType.Any has no row and gives 0.
			Assert.Equal(0f, fish.GetFishNoticeProbability(1000f, SchoolChild.SizeType.Middle, FishManager.FishType.GiantTrevally, LureAction.LureShapeStatus.Small));
			Assert.Equal(0f, fish.GetFishNoticeProbability(1f, SchoolChild.SizeType.Middle, FishManager.FishType.Any, LureAction.LureShapeStatus.Small));
		}

		[Fact]
		public void AWeightInNoBandHasNoOverAppealAndNoCorrection()
		{
			FishExcelData fish = FishInfo;
			// Band edges are open, so a weight of exactly 0 is in no band.
			Assert.Equal(0f, fish.GetOverAppealProbability(0f));
			// Outside every band the sub-line correction is the neutral 1. SizeType.None also
			// gives a rank correction of 1, and a negative combo count gives a rate of 0.
			Assert.Equal(1f, fish.GetFishWeightSubLineCorrection(0f));
			Assert.Equal(1f, fish.GetPlayerRankSizeCorrection(SchoolChild.SizeType.None, GameManager.PlayerRankNum.Beginner));
			Assert.Equal(0f, fish.GetComboDamageRate(-1));
		}

		[Fact]
		public void AFishWithNoBaitRowMakesNothing()
		{
			SchoolChild.SizeType max, min;
			// With no bait row for Any the count is 0, yet both out parameters still get a value,
			// Small.
			Assert.Equal(0, FishInfo.GetMaxMinCreateSizeAndCount(FishManager.FishType.Any, BaitWindingAreaGenerate.CreateSize.Small, out max, out min));
			Assert.Equal(SchoolChild.SizeType.Small, max);
			Assert.Equal(SchoolChild.SizeType.Small, min);
		}
	}
}
