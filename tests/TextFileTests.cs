/*
 * Builds the list of text resource names the screens are expected to load, using the MapInfo and
 * PlayerInfo data, the lure settings, and enum and Bass3Define counts. It then loads each name
 * under Text/jp and Text/en. Metric variants are kept in a second list and loaded only under
 * Text/en. Every miss is collected before a single Assert.Empty, so one run reports all absent
 * files.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The text files the screens build from the data tables' rows (each course's missions and VS with their
/// NPCs, weather and lure limit; fish, lures, items, tackles, ranks, boats, courses, events, tournaments)
/// ship under Resources/Text in both languages, and the English metric variant (Bass3Define.ChangeText)
/// for each mission with a weight or length goal.
/// </summary>
public class TextFileTests
{
	[Fact]
	public void EveryNameBuiltFromTheTablesHasItsFileInBothLanguages()
	{
		List<string> names = new List<string>();
		List<string> metric = new List<string>();
		MapExcelData map = Resources.Load<MapExcelData>("Data/MapInfo");
		foreach (string mode in new[] { "_mission_", "_vs_" })
		{
			// Only the first entry of VSInfo or MissionInfo is read, and the array index c becomes
			// the course number in the file name.
			MapExcelData.CourseMissionInfo[] courses = (mode == "_vs_" ? map.VSInfo : map.MissionInfo)[0].MissionInfoTbl;
			for (int c = 0; c < courses.Length; c++)
			{
				for (int i = 0; i < courses[c].MissionInfo.Length; i++)
				{
					MissionInfoTbl.MissionInfo m = courses[c].MissionInfo[i];
					// Uses two-digit indices: course 1, mission 3 in mission mode gives
					// mission/hr01_mission_03.
					string name = "mission/hr" + c.ToString("D2") + mode + i.ToString("D2");
					names.Add(name);
					// A mission gets a metric file only when at least one of its three goals is
					// nonzero.
					if (m.necessaryFishWeight != 0 || m.fishGrossWeight != 0 || m.necessaryFishLength != 0) metric.Add(name + Bass3Define.ChangeText);
					names.Add("mission/weather_" + ((int)m.weather).ToString("D2"));
					names.Add("mission/lure_limit_" + ((int)m.lureTypeRestriction).ToString("D2"));
					// Weather, lure-limit and NPC names repeat across missions, and duplicates are
					// simply loaded again.
					foreach (GameManager.NPCInformation npc in m.npcDataNum) names.Add("mission/npc_name_" + npc.npcActorNum.ToString("D2"));
				}
			}
		}
		// 大きいルアーの説明はコースごと (EquipWindow.ChangeText)
		LureSettingParameter lure = Resources.Load<LureSettingParameter>("Settings/LureSettingParameter");
		for (int i = 0; i < (int)BassLure.LureType.Num; i++)
		{
			names.Add("common/lure_name_" + i.ToString("D2"));
			names.Add("common/beit_description_" + i.ToString("D2"));
			// The shape check sits in the loop condition, so a lure that is not Big adds no
			// per-course names, and a Big one adds CourseType.Num of them.
			for (int c = 0; c < (int)GameManager.CourseType.Num && lure.GetLureShapeStatus((BassLure.LureType)i) == LureAction.LureShapeStatus.Big; c++)
			{
				names.Add("common/beit_description_" + i.ToString("D2") + "_hr" + c.ToString("D2"));
			}
		}
		for (int i = 0; i < (int)FishManager.FishType.Num; i++) names.Add("common/fish_name_" + i.ToString("D2"));
		for (int i = 0; i < (int)ItemManager.ItemName.Num; i++)
		{
			names.Add("common/item_name_" + i.ToString("D2"));
			names.Add("common/item_description_" + i.ToString("D2"));
		}
		// タックル・コースの名前と説明、ランクアップは、host の場面が読み手に与える頭に番号を付けて読む
		PlayerInfoData player = Resources.Load<PlayerInfoData>("Data/PlayerInfo");
		for (int i = 0; i < player.TackleStatus.Length; i++)
		{
			names.Add("common/tackle_name_" + i.ToString("D2"));
			names.Add("common/tackle_description_" + i.ToString("D2"));
			// 大きすぎてラインが切れた時は、耐えられるタックルの一つ前の番号 (00 が二本目)
			if (i > 0) names.Add("common/oversize_tackle_" + (i - 1).ToString("D2"));
		}
		for (int i = 0; i < player.PlayerRank.Length; i++)
		{
			names.Add("common/player_rank_" + i.ToString("D2"));
			// Rank-up texts are numbered from 00 and there is one fewer of them than ranks: three
			// ranks give player_rank_00 to 02 and rank_up_text_00 and 01.
			if (i > 0) names.Add("common/rank_up_text_" + (i - 1).ToString("D2"));
		}
		for (int c = 0; c < (int)GameManager.CourseType.Num; c++)
		{
			names.Add("common/course_name_" + c.ToString("D2"));
			names.Add("common/course_description_" + c.ToString("D2"));
		}
		// The bound is inclusive, so boats 0 through Boat05 are checked.
		for (int i = 0; i <= (int)BoatManager.BoatType.Boat05; i++) names.Add("shop/boat_name_" + i.ToString("D2"));
		for (int g = 0; g < Bass3Define.EventGroupMax; g++)
		{
			for (int i = 0; i < Bass3Define.EventGroupMaxNum[g]; i++) names.Add("event/event_description_" + g.ToString("D2") + "_" + i.ToString("D2"));
		}
		for (int t = 0; t < Bass3Define.TournamentNum; t++) names.Add("tournament/tournament_description_" + t.ToString("D2"));

		List<string> missing = new List<string>();
		foreach (string lang in new[] { "jp", "en" })
		{
			foreach (string name in names)
			{
				// Resources.Load returns null when no asset exists at the path.
				if (Resources.Load<TextAsset>("Text/" + lang + "/" + name) == null) missing.Add(lang + "/" + name);
			}
		}
		foreach (string name in metric)
		{
			if (Resources.Load<TextAsset>("Text/en/" + name) == null) missing.Add("en/" + name);
		}
		Assert.Empty(missing);
	}
}
