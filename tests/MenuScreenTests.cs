using System.Collections.Generic;
using System.IO;
using System.Reflection;
using NCMB;
using UnityEngine;
using Xunit;

// Menu screens over the local backend store: ranking rows are the server's order, skip entries with no
// result, share a rank on a tie and stop at 20, and the own rank comes from the list when the player is
// in it, else from the sent values above the own; a tournament reward is given once for one entry; a bingo line counts as the bingo event's score.
public class MenuScreenTests
{
	const long SortNum = Bass3Define.MissionRankingSortNum;

	public MenuScreenTests()
	{
		EngineLoop.Reset();
		File.Delete(Path.Combine(Application.persistentDataPath, "ncmb_local_store.json"));
		// What every scene holds for the managers: the GUI camera and the debug settings.
		SceneLoader.BeginLoad();
		new GameObject("GUICamera", typeof(Camera));
		new GameObject("DebugManager").AddComponent<DebugManager>();
		SceneLoader.EndLoad();
	}

	// A screen as a loaded scene holds it: each empty field gets a child named after it.
	static T MakeScreen<T>() where T : Component
	{
		SceneLoader.BeginLoad();
		T screen = new GameObject(typeof(T).Name).AddComponent<T>();
		SceneLoader.EndLoad();
		return screen;
	}

	static string Text(Component screen, string path)
	{
		return screen.transform.Find(path).GetComponent<tk2dTextMesh>().text;
	}

	// Saves a record to the local store (it answers on the next frame) and gives back its id.
	static string Save(string className, params object[] fields)
	{
		NCMBObject obj = new NCMBObject(className);
		for (int i = 0; i < fields.Length; i += 2)
		{
			obj[(string)fields[i]] = fields[i + 1];
		}
		obj.SaveAsync();
		EngineLoop.Step();
		return obj.ObjectId;
	}

	// The player's own tournament record as the game sends it: the row, its id and the score kept in the save.
	static void SendOwn(int tournamentNum, long sort)
	{
		GameManager gm = Singleton<GameManager>.Instance;
		gm.NiftyCloudData.TournamentDataId[tournamentNum] = Save("TournamentData" + tournamentNum, "PlayerName", "Me", "sort", sort);
		gm.setTournamentRankingScoreIndex(tournamentNum, sort);
	}

	static void SetEventCourseDay(int day)
	{
		typeof(NCMBEventManager).GetField("eventCourseDay", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(Singleton<NCMBEventManager>.Instance, day);
	}

	[Fact]
	public void MissionRankingSharesTiesSkipsNoClearsAndStopsAtTwenty()
	{
		// 24 players by points: 2nd and 3rd tie, the 5th has no clear; the 4th is the player.
		string own = null;
		for (int i = 0; i < 24; i++)
		{
			long point = (i == 2) ? 99 : 100 - i;
			long clear = (i == 4) ? 0 : 5;
			string id = Save("ProfileData", "PlayerName", "P" + i, "MissionRankingData", point * SortNum + clear);
			if (i == 3)
			{
				own = id;
			}
		}
		Singleton<GameManager>.Instance.NiftyCloudData.ProfileId = own;

		MissionRankingGUI ranking = MakeScreen<MissionRankingGUI>();
		ranking.OpenMissionRanking(MissionRankingGUI.OpenType.PauseState);
		EngineLoop.Step();
		EngineLoop.Step();

		Transform content = ranking.transform.Find("m_ScrollViewContent");
		Assert.Equal(20, content.childCount);
		string[] ranks = { "1", "2", "2", "4", "5" };
		for (int row = 0; row < ranks.Length; row++)
		{
			Assert.Equal(ranks[row], Text(content, "MissionRankingLog" + row + "/Rank"));
		}
		Assert.Equal("P5", Text(content, "MissionRankingLog4/Name"));
		Assert.Equal("95", Text(content, "MissionRankingLog4/Value0"));
		Assert.Equal("20", Text(content, "MissionRankingLog19/Rank"));
		Assert.Equal("4", Text(ranking, "m_PlayerRank"));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void OwnRankOutsideTheListCountsTheSentValuesAboveTheOwn()
	{
		// ミッションも VS も 30 点・1 クリア (送る値は 点 × SortNum + クリア数): 上に二人、下に一人
		GameManager gm = Singleton<GameManager>.Instance;
		gm.SetMissionTotalPoint(30);
		gm.SetMissionTotalClear(1);
		gm.setVSStarNum(GameManager.CourseType.HR_00, 0, 3);
		foreach (long point in new long[] { 900, 800, 1 })
		{
			Save("ProfileData", "MissionRankingData", point * SortNum + 1, "VSRankingData", point * SortNum + 1);
		}
		Singleton<NCMBEventManager>.Instance.GetMissionClearOwnRank();
		EngineLoop.Step();
		Assert.Equal(3, gm.EventPlayerRank);
		Singleton<NCMBEventManager>.Instance.GetVSClearOwnRank();
		EngineLoop.Step();
		Assert.Equal(3, gm.EventPlayerRank);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void TournamentRankingShowsOnlyThisRoundsCatches()
	{
		// Day 8 plays tournament 1 of round 1; round 0 and empty NPC entries are not shown.
		SetEventCourseDay(8);
		long round = Bass3Define.FishNumIndexSort;
		Save("TournamentData1", "PlayerName", "Old", "sort", 9L * Bass3Define.FishNum);
		Save("TournamentData1", "PlayerName", "Npc", "NPCNum", 1, "sort", round);
		Save("TournamentData1", "PlayerName", "A", "ProfileId", "a", "sort", round + 7L * Bass3Define.FishNum + 250);
		Save("TournamentData1", "PlayerName", "B", "ProfileId", "b", "sort", round + 3L * Bass3Define.FishNum + 120);
		Save("TournamentData1", "PlayerName", "C", "ProfileId", "c", "sort", round + 3L * Bass3Define.FishNum + 120);
		SendOwn(1, round + 5L * Bass3Define.FishNum + 100);

		TournamentRankingFishNumGUI ranking = MakeScreen<TournamentRankingFishNumGUI>();
		GameObject back = new GameObject("TournamentGUI");
		ranking.OpenTournamentRanking(8, back);
		EngineLoop.Step();
		EngineLoop.Step();

		Transform content = ranking.transform.Find("m_ScrollViewContent");
		Assert.Equal(4, content.childCount);
		Assert.Equal("A", Text(content, "TournamentRankingFishNumLog0/Name"));
		Assert.Equal("7", Text(content, "TournamentRankingFishNumLog0/Value0"));
		Assert.Equal("3", Text(content, "TournamentRankingFishNumLog2/Rank"));
		Assert.Equal("3", Text(content, "TournamentRankingFishNumLog3/Rank"));
		// The player's 5 fish come after A only.
		Assert.Equal("2", Text(ranking, "m_PlayerRank"));
		Assert.Equal("5", Text(ranking, "m_PlayerFishNum"));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void TournamentRewardIsGivenOnceForOneEntry()
	{
		// Entered tournament 0 of round 1 (day 7) and placed 2nd: gold trophy and the 2nd-5th coins.
		SetEventCourseDay(8);
		GameManager gm = Singleton<GameManager>.Instance;
		long round = Bass3Define.FishNumIndexSort;
		Save("TournamentData0", "PlayerName", "Winner", "sort", round + 7L * Bass3Define.FishNum);
		Save("TournamentData0", "PlayerName", "Third", "sort", round + 3L * Bass3Define.FishNum);
		SendOwn(0, round + 5L * Bass3Define.FishNum);
		gm.PlayerData.setTournamentParticipationIndex(0, 1);
		gm.PlayerData.Money = 1000;
		int gold = Mathf.Max(0, gm.getGoldTrophyNum(0));

		TournamentInformationWindowGUI window = MakeScreen<TournamentInformationWindowGUI>();
		window.transform.Find("m_RewardWindowGUI/mFilter").gameObject.AddComponent<MeshRenderer>();
		window.OpenWindow();
		EngineLoop.Step();
		EngineLoop.Step();
		Assert.Equal(2, gm.TournamentPlayerRank);

		window.gameObject.SendMessage("ReceiveReward");
		Assert.Equal(1000 + Bass3Define.TournamentRewardCoin[1], gm.PlayerMoney);
		Assert.Equal(gold + 1, gm.getGoldTrophyNum(0));
		Assert.Equal(-1, gm.PlayerData.getTournamentParticipationIndex(0));

		// A second press, or opening the notice again, gives nothing more.
		window.gameObject.SendMessage("ReceiveReward");
		window.OpenWindow();
		EngineLoop.Step();
		window.gameObject.SendMessage("ReceiveReward");
		Assert.Equal(1000 + Bass3Define.TournamentRewardCoin[1], gm.PlayerMoney);
		Assert.Equal(gold + 1, gm.getGoldTrophyNum(0));
		EngineLoop.Run(1f);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void BingoCardHasNineKindsAndItsLinesAreTheEventScore()
	{
		// Day 161 holds the bingo event.
		SetEventCourseDay(161);
		GameManager gm = Singleton<GameManager>.Instance;
		Assert.Equal(GameManager.EventType.BingoSheet, gm.CurrentEvent);
		gm.EventDataReset();

		EventBingoCardGUI card = MakeScreen<EventBingoCardGUI>();
		card.CreateRandomBingoCard();
		HashSet<EventBingoCardGUI.BingoType> kinds = new HashSet<EventBingoCardGUI.BingoType>();
		for (int i = 0; i < Bass3Define.BingoMax; i++)
		{
			kinds.Add(gm.getBingoType(i));
			Assert.False(gm.getHoleBingo(i));
		}
		Assert.Equal(Bass3Define.BingoMax, kinds.Count);

		// The top row and one diagonal: two lines. An open cell alone is no line.
		foreach (int cell in new[] { 0, 1, 2, 4, 8, 3 })
		{
			gm.setHoleBingo(cell, true);
		}
		card.gameObject.SetActive(false);
		card.gameObject.SetActive(true);
		Assert.Equal("2", Text(card, "m_BingoNumText"));
		Assert.Equal(2, gm.getEventData00());
		Assert.True(gm.IsEventDataUpdate);
		Assert.Empty(EngineLoop.Exceptions);
	}
}
