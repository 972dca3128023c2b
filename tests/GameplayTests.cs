using UnityEngine;
using Xunit;

// The rules the fishing rests on: the stage clock running out (and a continue giving time back),
// the stage cameras switching so only the chosen one is on, the move pad's axes following a finger
// on it, and a swipe's direction (the fish's jump asks for one).
public class GameplayTests
{
	public GameplayTests()
	{
		EngineLoop.Reset();
		Input.Release(0);
		EngineLoop.Step();
	}

	// A free-fishing stage from 5:00 to 5:03: three game minutes, one per second of play.
	static StageFlow MakeFreeFishingStage()
	{
		new GameObject("GUICamera", typeof(Camera));
		GameManager gm = Singleton<GameManager>.Instance;
		gm.GameStatus = GameManager.GameStatusNum.FreeFishing;
		GameManager.FreeFishingInfo info = gm.GetFreeFishingInfo();
		info.startTimeHour = 5;
		info.startTimeMinute = 0;
		info.endTimeHour = 5;
		info.endTimeMinute = 3;
		gm.SetFreeFishingInfo(info);
		gm.IsTimeUpFlag = false;
		return new GameObject("StageFlow").AddComponent<StageFlow>();
	}

	[Fact]
	public void StageTimerRunsOutAtTheEndTimeAndAContinueGivesTimeBack()
	{
		StageFlow flow = MakeFreeFishingStage();

		EngineLoop.Run(2.5f);
		Assert.True(flow.IsTimeTimer);
		Assert.InRange(flow.getGameTime(), 2.4f, 2.6f);
		Assert.Equal(5, flow.AfterTime);
		Assert.False(Singleton<GameManager>.Instance.IsTimeUpFlag);

		// A stopped clock does not move.
		flow.IsTimeTimer = false;
		EngineLoop.Run(1f);
		Assert.InRange(flow.getGameTime(), 2.4f, 2.6f);
		flow.IsTimeTimer = true;

		EngineLoop.Run(1f);
		Assert.False(flow.IsTimeTimer);
		Assert.True(Singleton<GameManager>.Instance.IsTimeUpFlag);
		Assert.Equal(3f, flow.getGameTime());
		Assert.Equal(3f, flow.getTimesCountTimer());

		// Free fishing continues for another hour of game time once the continue is granted.
		flow.IsContinue = true;
		flow.IsTimeTimer = true;
		EngineLoop.Run(2f);
		Assert.True(flow.IsTimeTimer);
		Assert.InRange(flow.getGameTime(), 4.9f, 5.1f);
	}

	[Fact]
	public void ChangeCameraTurnsOnOnlyTheChosenCamera()
	{
		StageCameraManager manager = new GameObject("StageCameraManager").AddComponent<StageCameraManager>();
		PlayerCamera player = new GameObject("PlayerCamera").AddComponent<PlayerCamera>();
		FightCamera fight = new GameObject("FightCamera").AddComponent<FightCamera>();
		EngineLoop.Step();	// the cameras register themselves in Start

		manager.ChangeCamera(StageCameraManager.CameraType.FightCamera);
		Assert.Equal(StageCameraManager.CameraType.FightCamera, manager.getCameraType_Type());
		Assert.True(manager.IsCameraActive(StageCameraManager.CameraType.FightCamera));
		Assert.False(manager.IsCameraActive(StageCameraManager.CameraType.PlayerCamera));
		Assert.False(player.gameObject.activeSelf);
		Assert.Same(fight, manager.GetCameraBase(StageCameraManager.CameraType.FightCamera));
		Assert.False(manager.IsFullScreen);

		manager.ChangeCamera(StageCameraManager.CameraType.PlayerCamera);
		Assert.True(player.gameObject.activeSelf);
		Assert.False(fight.gameObject.activeSelf);
		Assert.Same(player, manager.GetCameraBase(StageCameraManager.CameraType.PlayerCamera));
		// Types with no camera of their own give no CameraBase.
		Assert.Null(manager.GetCameraBase(StageCameraManager.CameraType.BoatCamera));
	}

	// A pad in the middle of the screen (GUI origin), with its key, button and sprite as a scene holds them.
	static VirtualPad MakePad()
	{
		SceneLoader.BeginLoad();
		VirtualPad pad = new GameObject("VirtualPad").AddComponent<VirtualPad>();
		SceneLoader.EndLoad();
		return pad;
	}

	static Vector2 FromCentre(float x, float y)
	{
		return new Vector2(Screen.width * 0.5f + x, Screen.height * 0.5f + y);
	}

	[Fact]
	public void PadAxesFollowAFingerOnThePadAndReturnOnRelease()
	{
		VirtualPad pad = MakePad();

		// 40 px right of the centre is half of the 80 px reach.
		Input.SetTouch(FromCentre(40f, 0f));
		EngineLoop.Step();
		Assert.True(pad.isTouch());
		Assert.Equal(0.5f, pad.getAxisX(), 3);
		Assert.Equal(0f, pad.getAxisY(), 3);

		// Dragged far up, the key stops at the edge: full up.
		Input.SetTouch(FromCentre(0f, 300f));
		EngineLoop.Step();
		Assert.Equal(0f, pad.getAxisX(), 3);
		Assert.Equal(1f, pad.getAxisY(), 3);

		Input.Release();
		EngineLoop.Step();
		Assert.False(pad.isTouch());
		Assert.Equal(0f, pad.getAxisX());
		Assert.Equal(0f, pad.getAxisY());
	}

	[Fact]
	public void SwipeGivesItsDirectionAndTheSidewaysDrag()
	{
		TouchManager touch = new GameObject("TouchManager").AddComponent<TouchManager>();

		Input.SetTouch(FromCentre(0f, 0f));
		EngineLoop.Step();
		Assert.True(touch.IsPressed());
		Assert.Equal(0, touch.Direction());

		// A long drag up (the jump prompt's "up" is 8) with a little sideways movement.
		Input.SetTouch(FromCentre(10f, 100f));
		EngineLoop.Step();
		Assert.Equal(8, touch.Direction());
		Assert.Equal(10f, touch.CurrentDiffX, 3);

		Input.Release();
		EngineLoop.Step();
		EngineLoop.Step();
		Assert.False(touch.IsPressed());
		Assert.Equal(0, touch.Direction());
	}

	[Fact]
	public void FingerAwayFromThePadLeavesItAlone()
	{
		VirtualPad pad = MakePad();

		Input.SetTouch(FromCentre(400f, 0f));
		EngineLoop.Step();
		Assert.False(pad.isTouch());
		Assert.Equal(0f, pad.getAxisX());
		Input.Release();
		EngineLoop.Step();
	}
}
