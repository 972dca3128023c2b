/*
 * Each fact starts from a reset engine loop with no save file, no local server store file and the
 * host's scene list registered. The first fact drives a Commands host directly and inspects
 * GameManager and the active scene. The second sends the same kind of command lines through
 * Console.In into Program.Main. It then reads back what the program wrote to the save file.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start: Title boots through the host's scene list, and the title's tap takes a returning player to the main menu.
public class BootTests
{
	/// <summary>
	/// xUnit builds a new instance for each fact, so this setup runs before every test. File.Delete
	/// does nothing when the file is absent.
	/// </summary>
	public BootTests()
	{
		EngineLoop.Reset();
		File.Delete(SaveData.FilePath);
		File.Delete(Path.Combine(Application.persistentDataPath, "ncmb_local_store.json"));
		SceneList.Register();
	}

	[Fact]
	public void TitleBootsAndItsTapTakesAReturningPlayerToTheMainMenu()
	{
		SceneManager.Load("Title");
		Commands host = new Commands(TextWriter.Null);
		host.Execute("wait 1");
		Assert.Equal("Title", Commands.Get("GameManager", "GameStatus"));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "savedata.json")));

		// チュートリアルを終えたプレイヤーのセーブ (終わりに InGameGUIManager が立てる)、メニューのコースは去年の大晦日に変わった
		Singleton<GameManager>.Instance.PlayerData.FirstStart = true;
		// A date in the previous year is earlier than any date the test can run on.
		Singleton<GameManager>.Instance.PlayerData.UpdateDayTime = new DateTime(DateTime.Now.Year - 1, 12, 31);
		host.Execute("tap StartButton");
		host.Execute("wait 5");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Equal("MainMenu", Commands.Get("GameManager", "GameStatus"));
		Assert.Equal(Commands.Get("GameManager", "PlayerData.Name"), Commands.Get("MainMenuGUI", "mPlayerName.text"));
		// 日が変わっているので次のコースへ (月の日付だけを比べると、31 日より後の日は無い)
		Assert.Equal(1, Singleton<GameManager>.Instance.PlayerData.CourseNum);
		// The move to the main menu stamps today's date.
		Assert.Equal(DateTime.Now.Date, Singleton<GameManager>.Instance.PlayerData.UpdateDayTime.Date);
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void ItemBoughtInTheShopIsInTheSaveAfterTheEndOfInput()
	{
		// 起動から、ショップでアイテム 5 を買ったところで入力が尽きる: 終わりに保存される (OnApplicationPause(true))
		Console.SetIn(new StringReader("wait 1\nsend GameManager LoadNextScene MainMenu\nwait 3\nsend MainMenuGUI moveShopScene\nwait 3\n"
			+ "tap Item05/PurchaseButton\ntap m_PurchaseButton\n"));
		// Program.Main reads the lines set on Console.In above and stops when they run out.
		Program.Main(new string[0]);
		SaveData saved = new SaveData();
		saved.Load();
		Assert.Equal(1, saved.playerData.getItemPossessionNum(5));
		// A starting balance of 3000 less item 5's price of 500 leaves the 2500 checked here.
		Assert.Equal(2500, saved.playerData.Money);
		Assert.Empty(EngineLoop.Exceptions);
	}
}
