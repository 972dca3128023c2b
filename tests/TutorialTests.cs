using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The tutorial game, started from the options as a player would, through the host's scenes and taps:
// each step to its end (the menu, with the first start saved), and its skip.
public class TutorialTests
{
	readonly Commands host = new Commands(TextWriter.Null);

	public TutorialTests()
	{
		EngineLoop.Reset();
		UnityEngine.Random.InitState(1);
		File.Delete(SaveData.FilePath);
		File.Delete(Path.Combine(Application.persistentDataPath, "ncmb_local_store.json"));
		SceneList.Register();
	}

	static string State
	{
		get { return Commands.Get("InGameGUIManager", "mTutorialMainState"); }
	}

	void StartTutorial()
	{
		SceneManager.Load("Title");
		host.Execute("wait 1");
		host.Execute("send GameManager LoadNextScene MainMenu");
		host.Execute("wait 5");
		host.Execute("send MainMenuGUI openOptionGUI");
		host.Execute("send OptionGUI StartTutorial");
		host.Execute("send OptionGUI TouchYesButton");
		host.Execute("wait 5");
		Assert.Equal("Tutorial", Commands.Get("GameManager", "GameStatus"));
	}

	/// A tap once the button shows (a player taps what is on the screen), then the frames the tutorial
	/// takes to show its next step.
	void Tap(string button, int times = 1)
	{
		for (int i = 0; i < times; i++)
		{
			for (int f = 0; f < 90 && !Shown(button); f++) EngineLoop.Step();
			host.Execute("tap " + button);
			host.Execute("wait 0.5");
		}
	}

	static bool Shown(string button)
	{
		GameObject go = GameObject.Find(button);
		return go != null && go.GetComponent<tk2dButton>() != null && go.GetComponent<tk2dButton>().Touchable;
	}

	/// Frames until the tutorial comes to the step (a minute at most).
	void Until(string state)
	{
		for (int i = 0; i < 120 && State != state; i++) host.Execute("wait 0.5");
		Assert.Equal(state, State);
	}

	void ToMenu()
	{
		host.Execute("wait 5");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.True(Singleton<GameManager>.Instance.PlayerData.FirstStart);
		Assert.Contains("\"FirstStart\": true", File.ReadAllText(SaveData.FilePath));
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void TutorialGoesThroughEachStepToItsEndAndTheMenu()
	{
		StartTutorial();
		// 説明を三つ進めると、ボートがパッドに動かされて道の点をたどり、止まるとフィッシングボタン
		Tap("mTouchFilter", 3);
		Until("TutorialTouchFishing");
		Vector3[] route = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().RoutePoint;
		Boat boat = Object.FindObjectOfType<Boat>();
		Assert.True(Vector3.Distance(boat.transform.position, route[route.Length - 1]) < 5f);
		host.Execute("wait 1");
		Tap("FishingButton");
		// 水中カメラ、ルアー、投げる先、投げるボタンの説明のあと投げる: 着水で次へ
		Tap("mTouchFilter", 4);
		Tap("CastingButton");
		Until("TutorialCastingEnd");
		Tap("mTouchFilter");
		// アクションのボタン (巻く) で巻き始め、説明を三つ、もう一度押して止めると魚が寄って食いつく
		Tap("ActionButton1");
		Tap("mTouchFilter", 3);
		Assert.Equal("TutorialLureActionStart2", State);
		Tap("ActionButton1");
		Until("TutorialFishOn");
		Assert.True(Singleton<FishManager>.Instance.IsFighting);
		// ファイト: リールを押し、パーフェクト・フック二つ・ロッドの説明、魚が跳ねると止めて説明
		Tap("mTouchFilter");
		Tap("ReelRotation");
		Tap("mTouchFilter", 4);
		Until("TutorialJanpPause");
		Tap("mTouchFilter");
		Until("TutorialFishingFree");
		Tap("mTouchFilter");
		// 釣り上げるまでリールを巻く: ランディングで説明、終わりの説明のタップでメニューへ
		for (int i = 0; i < 30 * 240 && Singleton<FishManager>.Instance.IsFighting; i++)
		{
			HitBoxCollision frame = Object.FindObjectOfType<HitBoxCollision>();
			if (frame && frame.isHitBox() && Singleton<TackleManager>.Instance.ElektelVolumeRate > 0.3f) host.Execute("tap ReelRotation");
			else EngineLoop.Step();
		}
		Until("TutorialLanding");
		Tap("mTouchFilter", 2);
		ToMenu();
	}

	[Fact]
	public void SkipConfirmedEndsTheTutorial()
	{
		StartTutorial();
		Tap("SkipButton");
		Tap("SkipNoButton");
		Assert.False(Singleton<InGameGUIManager>.Instance.gameObject.transform.Find("mSkipConfirmationGUI").gameObject.activeSelf);
		Tap("SkipButton");
		Tap("SkipYesButton");
		ToMenu();
	}
}
