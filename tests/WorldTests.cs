/*
 * Exercises the in-level world: the legacy camera and touch slider, AI trains, track colliders and
 * layer collisions, signals, fades and the destination flash, the Loading scene's animations, and
 * promotion icons on the complete screen. Legacy resets and loads the LegacyControls scene
 * directly. Other tests enter a level through Play.Level, which picks it on the map and waits
 * through Loading.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
	static void Legacy()
	{
		Play.Fresh();
		Host.Load("LegacyControls");
	}

	[Fact]
	public void LegacyCameraButtonCyclesViewsAndCamerasArePlaced()
	{
		Legacy();
		CamFollow follow = Play.One<CamFollow>();
		// At 3.9 the camera still sits at StartPos in view 0, with the pickup characters ahead. By
		// 4.1 it has switched to view 1, removed them, and enabled the buttons and the orbit
		// camera.
		Host.Run(3.9f);
		Assert.Equal(0, CamFollow.camview);
		Assert.True(GameObject.Find("PickupChars").transform.position.z > 5);
		Assert.Equal(GameObject.Find("StartPos").transform.position, follow.transform.position);
		Host.Run(0.2f);
		Assert.Equal(1, CamFollow.camview);
		Assert.Null(GameObject.Find("PickupChars"));
		Assert.True(follow.Buttons.activeSelf && follow.Camera1.GetComponent<MouseorbitImproved>().enabled);
		// Each tap at 1180, 600 advances the view. The second view aims at Body_Main02, the next
		// sits at Driverposition with DriverView on, and two further taps return to view 1.
		Play.Tap(1180, 600);
		Assert.Equal(2, CamFollow.camview);
		Host.Run(3);
		Assert.True(Vector3.Dot(follow.transform.forward, (GameObject.Find("Body_Main02").transform.position - follow.transform.position).normalized) > 0.999f);
		Play.Tap(1180, 600);
		Assert.Equal(GameObject.Find("Driverposition").transform.position, follow.transform.position);
		Assert.True(follow.DriverView.enabled);
		Play.Tap(1180, 600);
		Play.Tap(1180, 600);
		Assert.Equal(1, CamFollow.camview);
		// Setting camview to 6 directly moves the camera to CrashCamera on the next frame.
		CamFollow.camview = 6;
		Host.Frame();
		Assert.Equal(GameObject.Find("CrashCamera").transform.position, follow.transform.position);
		Assert.False(Play.Logged("Error"));
	}

	[Fact]
	public void LegacySliderSetsTheSpeedAndTheBrakePullsItDown()
	{
		Legacy();
		Host.Frame();
		// Finger 1 rests at 600, 400 while finger 2 drags from y 100. At y 300 the speed is 81,
		// and after y 700 with finger 1 lifted it is 100.
		Input.touches.Add(new Touch { fingerId = 1, position = new Vector2(600, 400) });
		Input.touches.Add(new Touch { fingerId = 2, position = new Vector2(100, 100) });
		Host.Frame();
		Input.touches[1] = new Touch { fingerId = 2, position = new Vector2(100, 300) };
		Host.Run(0.05f);
		Assert.Equal(81, vSliderRam.TrainSpeedValue);
		Input.touches[1] = new Touch { fingerId = 2, position = new Vector2(100, 700) };
		Host.Frame();
		Input.touches.RemoveAt(0);
		Host.Frame();
		Assert.Equal(100, vSliderRam.TrainSpeedValue);
		Input.touches.Clear();
		Host.Run(4);
		// Holding a press at 1100, 100 plays the brake clip, and after 2 the slider is braking
		// with speed below 10.
		Play.Tap(1100, 100, false);
		Assert.True(Play.Logged("PlayClipAtPoint: BRAKE"));
		Host.Run(2);
		Assert.True(vSliderRam.isBraking);
		Assert.True(vSliderRam.TrainSpeedValue < 10);
		Assert.False(Play.Logged("Error"));
	}

	[Fact]
	public void AiTrainsMoveWhileAllowedAndTrackAndStatusAreSet()
	{
		Play.Fresh();
		Play.Level(1);
		Transform ai = GameObject.Find("AiTrain").transform;
		float z = ai.position.z;
		// The AI train moves 10 along minus z in the first second, and after CanMoveAiTrain is set
		// to 1 it moves no further.
		Host.Run(1);
		Assert.Equal(z - 10, ai.position.z, 0);
		PlayerPrefs.SetInt("CanMoveAiTrain", 1);
		Host.Run(1);
		Assert.Equal(z - 10, ai.position.z, 0);
		Assert.Null(GameObject.Find("ParkedTrainBody"));
		Assert.True(Play.Find<MeshCollider>("OldTrackLeft").enabled);
		Assert.False(Play.Find<MeshCollider>("NewTrackLeft").enabled);
		Assert.True(Play.Find<Status>("AiTrainStatus").Active);
		Assert.NotEqual(Quaternion.identity, GameObject.Find("Windmill").transform.rotation);
		// Collisions between layers 0 and 8 are ignored, while layer 8 still collides with itself.
		Assert.Contains("0-8", Physics.ignoredLayerPairs);
		Assert.DoesNotContain("8-8", Physics.ignoredLayerPairs);
	}

	[Fact]
	public void SignalStopsWithRedAndClosedGateAndGoesWithGreenAndOpenGate()
	{
		Play.Fresh();
		Play.Level(1);
		Signal signal = Play.One<Signal>();
		Assert.False(signal.RedLight.activeSelf);
		// Stop lights red and enables the fine trigger, and within 5.1 the gate lowers to 0. Go
		// swaps the lights and raises the gate to 45 after 2.5 and 90 after 5.1, so it turns at
		// about 18 per second.
		signal.Stop();
		Assert.True(signal.RedLight.activeSelf && signal.FineTrigger.activeSelf && !signal.GreenLight.activeSelf);
		Host.Run(5.1f);
		Assert.Equal(0, signal.Gate.transform.eulerAngles.z, 1);
		signal.Go();
		Assert.True(signal.GreenLight.activeSelf && !signal.FineTrigger.activeSelf && !signal.RedLight.activeSelf);
		Host.Run(2.5f);
		Assert.Equal(45, signal.Gate.transform.eulerAngles.z, 0);
		Host.Run(2.6f);
		Assert.Equal(90, signal.Gate.transform.eulerAngles.z, 1);
	}

	[Fact]
	public void FadesAndTheDestinationFlash()
	{
		Play.Fresh(false);
		TrainController train = Play.Level(0);
		Image fader = SceneFader.instance.Fader;
		// The fader is near half alpha at 0.4 and clear by 0.9.
		Host.Run(0.4f);
		Assert.Equal(0.5f, fader.color.a, 1);
		Host.Run(0.5f);
		Assert.Equal(0, fader.color.a);
		Text reaching = Play.Find<Text>("ReachingText");
		Assert.Equal("即将到达目的地", reaching.text);
		Assert.Equal(0, reaching.color.a);
		Play.Door(train);
		Play.Door(train);
		Assert.True(Host.RunUntil(() => train.UIControlles.activeSelf, 3));
		train.AccelSlider.value = 1;
		// The reaching text flashes to full alpha by the time the engine is past z 100, then fades
		// back to 0 within 0.75.
		Assert.True(Host.RunUntil(() => reaching.color.a == 1, 10));
		Assert.True(TrainSelfControll.instance.engineRb.transform.position.z > 100);
		Host.Run(0.75f);
		Assert.Equal(0, reaching.color.a);
	}

	[Fact]
	public void LoadingTextSpinnerAndRotatingObjects()
	{
		Play.Fresh();
		Loading.LevelToGO = "Menu";
		Host.Load("Loading");
		TextMesh text = Play.Find<TextMesh>("LoadingText");
		Transform wheel = GameObject.Find("Wheel").transform, spinner = GameObject.Find("Spinner").transform;
		// After 1.55 the text reads Loading..., the wheel and spinner have turned, and the
		// background alpha lies between 0.2 and 0.4.
		Host.Run(1.55f);
		Assert.Equal("Loading...", text.text);
		Assert.NotEqual(Quaternion.identity, wheel.rotation);
		Assert.NotEqual(Quaternion.identity, spinner.rotation);
		Assert.InRange(Play.Find<SpriteRenderer>("Background").color.a, 0.2f, 0.4f);
	}

	[Fact]
	public void PromotionIconsAnimate()
	{
		Play.Fresh();
		Play.Level(1).LevelCompleted();
		// PromoFlip is mid-flip at 0.3. By 1.3 the arrow shows entry 1 of its sprite list, the
		// icon shows entry 2, and the spark has moved off the origin.
		Host.Run(0.3f);
		Assert.InRange(GameObject.Find("PromoFlip").transform.localScale.y, 0.3f, 0.7f);
		Host.Run(1);
		type1Script arrow = Play.One<type1Script>();
		Assert.Same(arrow.type1SpirteList[1], arrow.GetComponent<SpriteRenderer>().sprite);
		Assert.Same(Play.One<type4Script>().type4SpirteList[2], Play.Find<SpriteRenderer>("PromoIcon").sprite);
		Assert.NotEqual(Vector3.zero, Play.One<type3Script>().type3Spark1.transform.position);
	}
}
