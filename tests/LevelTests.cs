/*
 * Plays levels through the host's frame loop and checks the game's state after each step. Each
 * test starts with Play.Fresh, then acts much as a player would: it sets the accelerator slider,
 * presses the door button, taps and drags the mouse, presses Escape, and lets frames pass with
 * Host.Frame, Host.Run or Host.RunUntil. A load wakes the new scene's scripts, but their Start
 * waits for the next frame, so a test often steps one frame before reading a new scene. Assertions
 * read TrainController.instance and TrainSelfControll.instance, the shared instances that a reload
 * replaces.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	[Fact]
	public void LevelStartsWithObjectiveDataChosenTrainAndChineseTexts()
	{
		Play.Fresh();
		// SelTrain counts from 1: a stored 2 expects Trains[1] on the track and only that train
		// active.
		PlayerPrefs.SetInt("SelTrain", 2);
		TrainController train = Play.Level(1);
		Assert.Equal(1, train.CurLevel);
		Assert.Equal(240, train.TotalTime);
		Assert.Equal(2, train.TotalStations);
		Assert.Same(train.Trains[1], train.TrainOnTrack);
		Assert.Equal(new[] { false, true, false, false }, train.Trains.Select(t => t.activeSelf));
		Assert.Same(train.TrainOnTrack.GetComponent<TrainSelfControll>(), TrainSelfControll.instance);
		// TotalTime is in seconds: 240 shows as minutes and seconds, 4:00.
		Assert.Equal("4:00", train.TimerText.text);
		Assert.Equal("0", train.XPText.text);
		Assert.Equal("50", train.SpeedLimitText.text);
		Assert.Equal("点击这个图标打开门", train.DoorHelp1.GetComponentsInChildren<Text>(true)[0].text);
		Assert.Equal("停 站", Play.Find<TextMesh>("Sign").text);
		Assert.False(Play.Logged("Error"));
	}

	[Fact]
	public void TutorialIsPlayedThroughItsDoorAndAcceleratorHelpsToTheEnd()
	{
		Play.Fresh(false);
		Play.Map().GotoLevl(0);
		Host.Frame();
		Assert.Equal("注:本关为教程", Play.One<Loading>().infotext.text);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Level0", 10));
		// This frame runs Start for Level0's scripts, which the host calls only at the frame after
		// the load.
		Host.Frame();
		TrainController train = TrainController.instance;
		Assert.Equal(300, train.TotalTime);
		Assert.Equal(1, train.TotalStations);
		Assert.Same(train.Trains[0], train.TrainOnTrack);
		Assert.True(TrainSelfControll.instance.AccelHint.activeSelf);
		// RunUntil checks before each frame, so it returns at the first frame the door button
		// shows; the tutorial expects two door presses, each with its own help panel.
		Assert.True(Host.RunUntil(() => train.DoorButton.activeSelf, 10) && train.DoorHelp1.activeSelf);
		train.DoorButtonAction();
		Assert.True(Host.RunUntil(() => train.DoorButton.activeSelf, 10) && train.DoorHelp2.activeSelf);
		train.DoorButtonAction();
		Host.Run(2.1f);
		Assert.True(train.AccelHelp.activeSelf && train.UIControlles.activeSelf);
		Assert.Equal(0, train.StationsReached);
		train.AccelSlider.value = 1;
		Host.Frame();
		Assert.False(train.AccelHelp.activeSelf);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "LevelComplete", 30));
		Host.Frame();
		Assert.Equal(100, PlayerPrefs.GetInt("TotalMoney"));
		Assert.True(PlayerPrefs.HasKey("IsgameStarted"));
	}

	[Fact]
	public void DrivingPowersTheWheelsBrakesAndShowsTheSpeed()
	{
		Play.Fresh();
		TrainController train = Play.Boarded();
		Rigidbody wheel = train.TrainOnTrack.GetComponentsInChildren<MoveTrain>()[0].GetComponent<Rigidbody>();
		Assert.Equal(RigidbodyConstraints.None, wheel.constraints);
		train.AccelSlider.value = 1;
		// 0.05 s at the default 1/60 s step rounds to three frames, enough for the wheel's
		// TrainSpeed to reach 40.
		Host.Run(0.05f);
		Assert.Equal(40, wheel.GetComponent<MoveTrain>().TrainSpeed);
		Host.Run(3);
		Assert.True(TrainSelfControll.instance.CurSpeed > 78);
		// At 80 the speed readout turns red; after braking below 20 it is expected white again.
		Assert.Equal(Color.red, train.SpeedText.color);
		Assert.Equal("80", train.SpeedText.text);
		train.HaltBreak();
		Host.Run(2);
		Assert.Equal(0, train.AccelSlider.value);
		// HaltBreak is expected to zero the slider and to brake by raising the wheel body's drag
		// above 2.
		Assert.True(train.Breaking && wheel.drag > 2);
		Assert.True(TrainSelfControll.instance.CurSpeed < 20);
		Assert.Equal(Color.white, train.SpeedText.color);
	}

	[Fact]
	public void TrainStaysFrozenUntilTheFirstPushAndLaterTrainsHaveMorePower()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("SelTrain", 4);
		TrainController train = Play.Level(1);
		MoveTrain drive = train.TrainOnTrack.GetComponentsInChildren<MoveTrain>()[0];
		Assert.Equal(80, drive.power);
		// The torque leaves angularVelocity at zero only while rotation is frozen, since
		// AddRelativeTorque zeroes each frozen axis; one frame of full accelerator must clear the
		// constraints.
		drive.GetComponent<Rigidbody>().AddRelativeTorque(100, 0, 0);
		Assert.Equal(Vector3.zero, drive.GetComponent<Rigidbody>().angularVelocity);
		train.AccelSlider.value = 1;
		Host.Frame();
		Assert.Equal(RigidbodyConstraints.None, drive.GetComponent<Rigidbody>().constraints);
		Host.Run(5);
		// With SelTrain 4 the wheel's power is 80, and 5 s at full accelerator is expected to read
		// 89.
		Assert.Equal("89", train.SpeedText.text);
	}

	[Fact]
	public void XPNeverDropsBelowZeroAndCabControlsToggle()
	{
		Play.Fresh();
		TrainController train = Play.Level(1);
		train.updateXP(30);
		// XP is floored at zero: 30 then −50 gives 0, not −20.
		train.updateXP(-50);
		Assert.Equal(0, train.TotalXP);
		Assert.Equal("0", train.XPText.text);
		train.updateSpeedLimit(80);
		Assert.Equal("80", train.SpeedLimitText.text);
		train.LightOffOn();
		Assert.True(train.LightObj.activeSelf);
		train.LightOffOn();
		Assert.False(train.LightObj.activeSelf);
		train.turnLeft(true);
		Assert.True(train.LeftTurn && !train.RightTurn);
		train.resetTurns();
		Assert.False(train.LeftTurn || train.RightTurn);
		train.indicateTurn(false);
		Assert.True(train.TurnIndicators[1].activeSelf);
		// The right indicator, index 1 after indicateTurn(false), is expected off again within 4.1
		// s.
		Host.Run(4.1f);
		Assert.False(train.TurnIndicators[1].activeSelf);
		train.HornAction(true);
		Assert.True(train.soundingHorn);
		train.SignalHelp();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("提前停止信号!", train.SignalHelpr.GetComponentsInChildren<Text>(true)[0].text);
		train.PauseGame(false);
		train.LockCam();
		train.ShowBrakeHelp();
		Assert.False(train.BrakeHelp.activeSelf);
	}

	[Fact]
	public void CameraButtonCyclesTheViewsAndTheChosenCameraIsOn()
	{
		Play.Fresh();
		TrainController train = Play.Level(1);
		// The views cycle as a ring of four: from the level's start one press gives DriveView and
		// sprite 3, two more give sprite 0, the next EndCam with sprite 1.
		train.UpdateCamIndex();
		Assert.Equal(CamView.DriveView, train.CurCamView);
		Assert.Same(train.allCamSprites[3], train.CamBtn.sprite);
		Assert.Equal("DriveViewCamera", string.Join(",", train.TrainOnTrack.GetComponentsInChildren<SmoothMouseLook>().Select(c => c.name)));
		train.UpdateCamIndex();
		train.UpdateCamIndex();
		Assert.Same(train.allCamSprites[0], train.CamBtn.sprite);
		train.UpdateCamIndex();
		Assert.Equal(CamView.EndCam, train.CurCamView);
		Assert.Same(train.allCamSprites[1], train.CamBtn.sprite);
		train.LockCam();
		Assert.Equal(CamView.DriveView, train.CurCamView);
		Assert.False(train.CamButton.activeSelf);
		train.UnlockCam();
		Assert.True(train.CamButton.activeSelf);
		Time.timeScale = 0;
		train.UpdateCamIndex();
		Assert.Equal(CamView.DriveView, train.CurCamView);
	}

	[Fact]
	public void LookAroundStaysWithinItsLimitsAndResetsAndCamerasFollowTheEngine()
	{
		Play.Fresh();
		TrainController train = Play.Boarded();
		SmoothMouseLook look = train.TrainOnTrack.GetComponentsInChildren<SmoothMouseLook>()[0];
		Play.Tap(640, 400, false);
		Input.mousePosition = new Vector3(704, 400, 0);
		Host.Frame();
		// A 64-pixel drag is 0.05 of the 1280-pixel screen in TouchLook, and the look is expected
		// to turn 9 degrees for it.
		Assert.Equal(9, look.rotationX, 3);
		Input.mousePosition = new Vector3(704, 1200, 0);
		// A jump of 800 pixels is a full screen height in one frame; the pitch is expected to stop
		// at its 85-degree limit, which reads as a local x angle of 275.
		Host.Run(2);
		Assert.Equal(85, look.rotationY);
		Assert.Equal(360 - 85, look.transform.localRotation.eulerAngles.x, 0);
		Input.SetMouseButton(0, false);
		Host.Frame();
		Assert.Equal(0, look.rotationY);
		Assert.Equal(Quaternion.identity, look.transform.localRotation);
		train.AccelSlider.value = 0.5f;
		Host.Run(3);
		Transform engine = TrainSelfControll.instance.engineRb.transform, cam = GameObject.Find("LookAtCamera").transform;
		Assert.True(Vector3.Dot(cam.forward, (engine.position - cam.position).normalized) > 0.9999f);
		SpeedNeedle needle = Play.One<SpeedNeedle>();
		Assert.Equal(((int)TrainSelfControll.instance.CurSpeed).ToString(), needle.SpeedText.text);
		// The needle covers 270 degrees for 300 speed units, so at a speed of 100 it should read
		// 90.
		Assert.Equal(270 * TrainSelfControll.instance.CurSpeed / 300, needle.rotValue, 1);
	}

	[Fact]
	public void OpeningBoardsAtTheStartThenStationStopsAndTheLastCompletesTheLevel()
	{
		Play.Fresh();
		TrainController train = Play.Level(3);
		Assert.True(train.CManager.ActionCamera.activeSelf && train.CManager.ActionCamAnim[0].isPlaying);
		Assert.False(train.HUD.activeSelf || train.UIControlles.activeSelf);
		Play.Door(train);
		Play.Door(train);
		Host.Run(1.1f);
		Assert.True(train.UIControlles.activeSelf && !Play.Logged("还有更多的乘客在等待"));
		Assert.Equal(0, train.StationsReached);
		train.AccelSlider.value = 1;
		Assert.True(Host.RunUntil(() => train.StationsReached == 1, 30));
		Assert.True(train.inAction && train.Breaking && train.CManager.ActionCamera.activeSelf);
		Play.Door(train);
		// The door button's sprite follows the door: sprite 0 with Doors[0] hidden, sprite 1 with
		// it shown.
		Assert.Same(train.DoorSprites[0], train.DoorButton.GetComponent<Image>().sprite);
		Assert.False(TrainSelfControll.instance.Doors[0].activeSelf);
		Play.Door(train);
		Assert.Same(train.DoorSprites[1], train.DoorButton.GetComponent<Image>().sprite);
		Assert.True(TrainSelfControll.instance.Doors[0].activeSelf);
		Host.Run(1.1f);
		Assert.True(train.UIControlles.activeSelf && train.HUD.activeSelf && !train.CManager.ActionCamera.activeSelf);
		Assert.Equal("还有更多的乘客在等待", train.msgText.text);
		train.AccelSlider.value = 1;
		Assert.True(Host.RunUntil(() => train.StationsReached == 2, 30));
		Assert.Equal(Gamestate.LevelCompleted, train.State);
		Host.Frame();
		Assert.Equal(0, TrainSelfControll.instance.CurSpeed);
		// The LevelComplete load comes between 4.8 s and 5 s after completion; a load asked for in
		// a frame runs at that frame's end.
		Host.Run(4.8f);
		Assert.Equal("Level3", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("LevelComplete", Application.loadedLevelName);
		Assert.False(Play.Logged("Error"));
	}

	[Fact]
	public void DriverViewDrivesWithTheCabLever()
	{
		Play.Fresh();
		TrainController train = Play.Level(1);
		train.LockCam();
		Play.Door(train);
		Play.Door(train);
		Host.Run(1.1f);
		Assert.False(train.UIControlles.activeSelf);
		AccelLiver lever = train.TrainOnTrack.GetComponentsInChildren<AccelLiver>()[0];
		Assert.True(lever.enabled);
		Play.Tap(900, 200, false);
		Input.mousePosition = new Vector3(900, 350, 0);
		Host.Run(0.05f);
		// AccelLiver turns the 150-pixel upward drag over its 300-pixel DragHeight into 0.5 from
		// an accelerator of 0.
		Assert.Equal(0.5f, train.Accel, 2);
	}

	[Fact]
	public void PauseStopsTimeAndRestartsReloadTheLevel()
	{
		Play.Fresh();
		TrainController train = Play.Level(1);
		Input.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(train.PausePanel.activeSelf);
		Assert.Equal(Gamestate.Paused, train.State);
		string shown = train.TimerText.text;
		Host.Run(3);
		// While paused timeScale is 0, so deltaTime is 0 and the timer text is expected to stay
		// the same over these 3 s.
		Assert.Equal(shown, train.TimerText.text);
		// A key press lasts one frame, since the host clears keysDown at each frame's end; this
		// second Escape resumes.
		Input.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(train.PausePanel.activeSelf);
		Assert.False(float.IsNaN(Play.One<SpeedNeedle>().transform.localRotation.w));
		train.RestartLevel();
		// Called outside a frame, a load runs at once, so the new scene and a new TrainController
		// are there on return.
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.NotSame(train, TrainController.instance);
		TrainController.instance.Replay();
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("Level1", Loading.LevelToGO);
		Host.Run(3);
		TrainController.instance.Exit();
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void SavePointPutsAFreshTrainThereThatDrivesOn()
	{
		Play.Fresh();
		TrainController train = Play.Boarded();
		GameObject old = train.TrainOnTrack;
		train.AccelSlider.value = 1;
		Host.Run(2);
		train.StartFromSavePoint();
		Assert.False(old.activeSelf);
		Assert.NotSame(old, train.TrainOnTrack);
		// The fresh train is expected exactly at SavePoint, with both shared instances pointing at
		// it, and then to drive on to the first station.
		Assert.Equal(train.SavePoint.position, train.TrainOnTrack.transform.position);
		Assert.Same(train.TrainOnTrack.GetComponent<TrainSelfControll>(), TrainSelfControll.instance);
		Assert.Same(TrainSelfControll.instance, train.TrainOnTrack.GetComponentsInChildren<MoveTrain>()[0].Scont);
		Host.Run(2);
		Assert.False(train.CManager.ActionCamera.activeSelf);
		Assert.True(TrainSelfControll.instance.engineRb.transform.position.z > train.SavePoint.position.z + 5);
		Assert.True(Host.RunUntil(() => train.StationsReached == 1, 30));
	}
}
