using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The menu jobs from the start (Title, then the main menu), through the host's scene list and commands
// as a player's taps: stage select and course release, the shop, options, and the profile's name edit.
// What the player gets is read back from the save file.
public class MenuJobTests
{
	readonly Commands mHost = new Commands(TextWriter.Null);

	public MenuJobTests()
	{
		EngineLoop.Reset();
		File.Delete(SaveData.FilePath);
		File.Delete(Path.Combine(Application.persistentDataPath, "ncmb_local_store.json"));
		SceneList.Register();
		SceneManager.Load("Title");
		Run("wait 1", "send GameManager LoadNextScene MainMenu", "wait 3");
	}

	void Run(params string[] lines)
	{
		foreach (string line in lines) mHost.Execute(line);
	}

	static SaveData Saved()
	{
		SaveData saved = new SaveData();
		saved.Load();
		return saved;
	}

	[Fact]
	public void StageSelectReleasesALockedCourseForCoinsAndOpensIt()
	{
		// 釣りへ → コースのプレビュー → 戻るとステージセレクトが開く (GameGUIManager.Start)
		Run("send GameGUIManager TouchFreeFishing", "wait 0.5", "send PreviewMenuManager Push_ThunderRake", "wait 2",
			"send GameManager LoadNextScene MainMenu", "wait 2");
		int errors = EngineLoop.Exceptions.Count;
		Assert.Equal("FreeFishing", Commands.Get("GameManager", "GameStatus"));
		Assert.NotNull(GameObject.Find("StageSelectGUI"));

		// レベル 3 のコースは Lv1 では閉じている: 押すと解放の窓、900 コインで開けて保存
		Run("tap StageIcon2/Lock");
		Assert.NotNull(GameObject.Find("CourseReleaseGUI"));
		Run("send CourseReleaseGUI PressReleaseButton", "send CourseReleaseGUI CloseReleaseEndGUI", "tap StageIcon2", "wait 0.2");
		Assert.Equal(2100, Saved().playerData.Money);
		Assert.True(Saved().courseRelease.CourseReleaseFlag[2]);
		Assert.Equal("HR_02", Commands.Get("GameManager", "mCourseType"));
		Assert.NotNull(GameObject.Find("ConditionSelectGUI"));
		Assert.Null(GameObject.Find("StageSelectGUI"));
		Assert.Equal(errors, EngineLoop.Exceptions.Count);
	}

	[Fact]
	public void ShopSellsABoatALureAndClothesForCoins()
	{
		Run("send MainMenuGUI moveShopScene", "wait 3");
		Assert.Equal("Shop", SceneManager.GetActiveScene().name);
		int lureOwned = Saved().playerData.getLureOwned(2);

		// ボート 1 (1000): 試乗して買う
		Run("send ShopGUIManager OpenShopCategory1", "send BoatPurchaseGUI PressedTestdriveButton 1",
			"send BoatPurchaseGUI PressedPurchaseButton 1", "send BoatPurchaseDialogGUI PressPurchaseButton");
		// ルアー 2 (500 で 5 個)
		Run("send ShopGUIManager OpenShopCategory2", "tap LureList2/StrengthButton", "send LureStrengtheningDialogGUI PressedLureStrengtheningButton");
		// 服 2 (1000): 試着して買う
		Run("send ShopGUIManager OpenShopCategory4", "tap Clothes02/TryonButton", "tap Clothes02/PurchaseButton",
			"send ClothesPurchaseGUI PressPurchaseButton", "wait 0.2");

		SaveData saved = Saved();
		Assert.Equal(500, saved.playerData.Money);
		Assert.True(saved.playerData.getBoatPurchased(BoatManager.BoatType.Boat01));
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
		Run("send MainMenuGUI openOptionGUI", "wait 0.2", "send SliderBGM set_value 0.25", "send SliderSE set_value 0.5",
			"tap VibrationOffButton", "wait 0.2");
		Assert.Equal("0.25", Commands.Get("SoundManager", "BGMVolume"));
		Assert.Equal("0.5", Commands.Get("SoundManager", "SEVolume"));
		// 言語ごとの表示: 日本語の端末では日本語の方だけ
		Assert.NotNull(GameObject.Find("Title_jp"));
		Assert.Null(GameObject.Find("Title_en"));

		Run("send OptionGUI closeOptionGUI", "wait 0.2");
		SaveData saved = Saved();
		Assert.Equal(25, saved.systemData.BGMVolume);
		Assert.Equal(50, saved.systemData.SEVolume);
		Assert.False(saved.systemData.IsVibration);
		Assert.Equal("MainMenu", Commands.Get("GameManager", "GameStatus"));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void ProfileNameEditSavesACleanNameAndRefusesABannedOne()
	{
		Run("send MainMenuGUI openProfileGUI", "wait 0.5", "send m_TextInput EndEdit Angler Joe");
		Assert.Equal("Angler Joe", Saved().playerData.Name);
		Run("send m_TextInput EndEdit ばかもの", "wait 0.2");
		Assert.Equal("Angler Joe", Saved().playerData.Name);
		Assert.Equal("Angler Joe", Commands.Get("ProfileGUI", "m_PlayerName.text"));
		Assert.Empty(EngineLoop.Exceptions);
	}
}
