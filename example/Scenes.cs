/*
 * Builds every scene of the game in code. Register gives Host one builder per scene name, and
 * Host.Load runs the builder when that scene loads. Each builder creates objects with Make and Add
 * and sets the scripts' fields directly, then lets Fill give any still-empty public engine-object
 * field a new child object. The level builders read their limits from shared per-level tables
 * indexed by level number minus one. RailContact, put on each train's engine, turns the average
 * spin of the wheels into the engine's forward velocity on every physics step.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The game's scenes built in code, with the objects and field values the editor would have saved in them.
public static class Scenes
{
	/// <summary>
	/// Level 1 allows 240 s and level 20 allows 810 s. Stops uses integer division, so levels 1–4
	/// have 2 stations, levels 5–8 have 3, and levels 17–20 have 6.
	/// </summary>
	public static int[] Times = Enumerable.Range(0, 20).Select(i => 240 + 30 * i).ToArray();
	public static int[] Stops = Enumerable.Range(0, 20).Select(i => 2 + i / 4).ToArray();
	/// <summary>
	/// The XP caps run from 300 to 870 and the money from 1000 to 4800, for levels 1 to 20.
	/// </summary>
	public static int[] MaxXP = Enumerable.Range(0, 20).Select(i => 300 + 30 * i).ToArray();
	public static int[] Money = Enumerable.Range(0, 20).Select(i => 1000 + 200 * i).ToArray();
	/// <summary>
	/// Station s sits at z = StationGap·(s+1), the save point at half a gap, and the approach
	/// trigger 40 before the last station.
	/// </summary>
	public const float StationGap = 150;

	public static void Register()
	{
		// Registration order is the order Host.Load uses for loadedLevel: LevelSelection 0,
		// Loading 1, Level0 to Level20 at 2 to 22, LevelComplete 23, LevelFail 24 and
		// LegacyControls 25.
		Host.Register("LevelSelection", LevelSelection);
		Host.Register("Loading", Loading);
		// The bound is inclusive, so there are 21 level scenes; Level0 gets a single station on
		// top of the 20 table levels.
		for (int i = 0; i <= 20; i++)
		{
			// A fresh local on each pass gives each builder its own number; capturing the shared
			// loop variable i would make every builder see 21.
			int level = i;
			Host.Register("Level" + level, () => Level(level));
		}
		Host.Register("LevelComplete", LevelComplete);
		Host.Register("LevelFail", LevelFail);
		Host.Register("LegacyControls", LegacyControls);
	}

	public static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent) g.transform.SetParent(parent, false);
		// Objects made inactive are not woken when their scene loads, so their scripts' Awake runs
		// only once they are activated.
		g.SetActive(active);
		return g;
	}

	public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text)
	{
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	// A help pop-up: an inactive panel with its text below it.
	static GameObject Help(string name, Transform parent)
	{
		GameObject g = Make(name, parent, false);
		Label("Text", g.transform, name);
		return g;
	}

	static Sprite[] Sprites(string name, int count)
	{
		// Each sprite is named with its index appended, e.g. Sprites("CamIcon", 5) gives CamIcon0
		// to CamIcon4.
		return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
	}

	// Unset public fields that hold an engine object get a fresh object below the script's, as a saved reference would.
	public static T Fill<T>(T script) where T : Component
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Fields that are already set are skipped, as are types outside GameObject's assembly
			// and arrays, which match neither branch below. Fill therefore belongs after the
			// explicit assignments; run first, it would only leave stray children behind. Each new
			// child is named after its field, so LevelButton.Lock becomes a child named "Lock".
			if (f.GetValue(script) != null || f.FieldType.Assembly != typeof(GameObject).Assembly) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(script, Make(f.Name, script.transform));
			else if (f.FieldType.IsSubclassOf(typeof(Component))) f.SetValue(script, Make(f.Name, script.transform).AddComponent(f.FieldType));
		}
		return script;
	}

	// What the menu scene keeps across scenes: music, the fader, the free gift's count-down, Play Games.
	static void Managers()
	{
		GameObject sound = Make("BGSoundManager");
		sound.AddComponent<AudioSource>().clip = new AudioClip { name = "MenuMusic" };
		sound.AddComponent<AudioSource>();
		BGSoundManager music = sound.AddComponent<BGSoundManager>();
		music.BGClip = new[] { "MenuMusic", "LevelMusic", "WinMusic", "FailMusic" }.Select(n => new AudioClip { name = n }).ToArray();
		music.SoundClips = new[] { "Horn", "Brake", "Door", "Click" }.Select(n => new AudioClip { name = n }).ToArray();
		Fill(Add<SceneFader>("SceneFader"));
		// Every load of the menu adds another count-down, but its Awake destroys it when an
		// earlier, kept one exists, so the running count survives.
		Add<FreeGiftCountDown>("FreeGiftCountDown");
		Add<GSConfig>("GSConfig");
		Add<AvgFps>("AvgFps");
	}

	public static void LevelSelection()
	{
		Managers();
		Camera cam = Add<Camera>("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(1.6f, 0, -10);
		GameObject levels = Make("Levels"), paths = Make("Paths");
		for (int i = 0; i < 20; i++)
		{
			LevelButton button = Add<LevelButton>("Level " + (i + 1), levels.transform);
			// Buttons sit 2.79 apart along x: level 1 at 1.6 and level 20 at 54.61.
			button.transform.position = new Vector3(1.6f + 2.79f * i, 0, 0);
			button.gameObject.AddComponent<Collider>().radius = 1;
			// LevelButton.Start later shows the first starsGot of these hidden stars.
			button.Stars = Enumerable.Range(0, 3).Select(s => Make("Star" + s, button.transform, false)).ToArray();
			Fill(button);
			GameObject path = Make("Path " + (i + 1), paths.transform);
			// Each path has three points at y −1, running from one gap left of its button to under
			// it. For Level 4 (i = 3) the x values are 7.18, 8.575 and 9.97; Level 1's path starts
			// at −1.19.
			for (int p = 0; p < 3; p++) Make("Point" + p, path.transform).transform.position = new Vector3(1.6f + 2.79f * (i - 1 + p * 0.5f), -1, 0);
		}
		// It is created inactive, so its Awake has not run at load; ShowObjective sets instance
		// itself.
		ObjectivePopUp objective = Add<ObjectivePopUp>("Objective", null, false);
		// The arrays are shared, not copied, unlike Money in LevelComplete.
		objective.TotalTime = Times;
		objective.TotalStops = Stops;
		Fill(objective);
		LevelSelection map = Make("LevelSelection").AddComponent<LevelSelection>();
		map.LevelContainer = levels;
		map.PathsContainer = paths;
		map.MyCam = cam.gameObject;
		map.Objective = objective.gameObject;
		map.FreeGift = Make("FreeGift", null, false);
		map.FreeGiftChild = Make("FreeGiftChild", map.FreeGift.transform);
		map.freeClaim = Make("freeClaim", map.FreeGift.transform);
		map.bounds = new[] { Make("LeftBound").transform, Make("RightBound").transform };
		Fill(map);
	}

	public static void Loading()
	{
		Loading loading = Fill(Add<Loading>("Loading"));
		loading.infoMsgs = new string[0];
		loadRotater spinner = Add<loadRotater>("Spinner");
		spinner.loadingTxt = Add<TextMesh>("LoadingText");
		spinner.bg = Add<SpriteRenderer>("Background").gameObject;
		Add<RotateUI>("Wheel").speed = 3;
	}

	// A level: the trains at their start platform on a straight track along +z, then a station to reach every StationGap metres.
	public static void Level(int level)
	{
		// Level 0 gets one station and the others get their Stops entry, e.g. level 1 has 2 and
		// level 20 has 6.
		int stations = level == 0 ? 1 : Stops[level - 1];
		GameObject canvas = Make("Canvas");
		GameObject manager = Make("GameManager");
		TrainController controller = manager.AddComponent<TrainController>();
		manager.AddComponent<Timer>();
		manager.AddComponent<TouchLook>();
		controller.UIControlles = Make("UIControlles", canvas.transform);
		controller.AccelSlider = Add<Slider>("AccelSlider", controller.UIControlles.transform);
		controller.HUD = Make("HUD", canvas.transform);
		controller.DoorButton = Add<Image>("DoorButton", canvas.transform, false).gameObject;
		controller.CamBtn = Add<Image>("CamButton", canvas.transform);
		// CamBtn and CamButton refer to the same button, once as an Image and once as a
		// GameObject.
		controller.CamButton = controller.CamBtn.gameObject;
		controller.allCamSprites = Sprites("CamIcon", 5);
		controller.DoorSprites = new[] { new Sprite { name = "DoorOpen" }, new Sprite { name = "DoorClose" } };
		controller.TurnIndicators = new[] { Make("LeftIndicator", canvas.transform, false), Make("RightIndicator", canvas.transform, false) };
		controller.PausePanel = Make("PausePanel", canvas.transform, false);
		controller.SavePannel = Make("SavePannel", canvas.transform, false);
		foreach (string help in new[] { "AccelHelp", "SwipeHelp", "BrakeHelp", "TurnHelp", "CameraHelp", "DoorHelp1", "DoorHelp2", "HornXP", "SignalHelpr" })
			typeof(TrainController).GetField(help).SetValue(controller, Help(help, canvas.transform));
		controller.SavePoint = Make("SavePoint").transform;
		// The save point is at z 75, halfway to the first station.
		controller.SavePoint.position = new Vector3(0, 0, StationGap / 2);
		controller.maxXP = MaxXP;
		Fill(controller);
		Make("Headlight").tag = "Light";
		// TrainSound has to share its object with the AudioSource, because StartMovingSound
		// fetches it with GetComponent.
		Add<AudioSource>("TrainSound").gameObject.AddComponent<TrainSound>();

		GameObject trains = Make("PlayerTrains");
		for (int i = 0; i < 4; i++) Train(i, trains.transform);
		for (int s = 0; s < stations; s++)
		{
			Collider spot = Add<Collider>("Station" + s);
			spot.isTrigger = true;
			spot.radius = 3;
			// With 2 stations they stand at z 150 and z 300.
			spot.transform.position = new Vector3(0, 0, StationGap * (s + 1));
			spot.gameObject.AddComponent<ParkingSpot>();
			Add<TextMesh>("Sign", spot.transform).text = "S T O P";
		}
		Collider near = Add<Collider>("ApproachingDestination");
		near.isTrigger = true;
		near.radius = 3;
		// The trigger sits 40 before the last station: at z 260 with 2 stations, and at 110 in
		// Level0.
		near.transform.position = new Vector3(0, 0, StationGap * stations - 40);
		near.gameObject.AddComponent<ApprochingDesti>().reaching = Label("ReachingText", canvas.transform, "You are Reaching the destination.");

		Add<Camera>("LookAtCamera").gameObject.AddComponent<LookAt>().transform.position = new Vector3(10, 5, 0);
		// Fill must create the Signal's Gate before the gate is turned 90° about z.
		Fill(Add<Signal>("Signal")).Gate.transform.eulerAngles = new Vector3(0, 0, 90);
		MoveAiTrain ai = Add<MoveAiTrain>("AiTrain");
		ai.transform.position = new Vector3(5, 0, 300);
		ai.MovingZMinus = true;
		ai.Speed = 10;
		Add<Status>("AiTrainStatus");
		Add<MoAiTrain2>("ParkedAiTrain").ThisTrainObj = Make("ParkedTrainBody");
		MakeTrackTrue track = Add<MakeTrackTrue>("TrackSwitch");
		track.OldTrackLeft = Add<MeshCollider>("OldTrackLeft").gameObject;
		track.NewTrackLeft = Add<MeshCollider>("NewTrackLeft").gameObject;
		Add<RotateAround>("Windmill").speed = 2;
	}

	// A player train: engine, wheels, doors, the five view cameras, the station shot and the cab's lever and needle.
	static void Train(int index, Transform parent)
	{
		GameObject train = Make("Train" + (index + 1), parent, false);
		TrainSelfControll self = train.AddComponent<TrainSelfControll>();
		CamManager cams = train.AddComponent<CamManager>();
		// Top speeds are 80, 83, 86 and 89 for Train1 to Train4.
		self.MaxSpeed = 80 + 3 * index;
		self.engineRb = Make("Engine", train.transform).AddComponent<Rigidbody>();
		// ParkingSpot reacts only to this exact name; renaming it means no station registers the
		// train.
		Add<Collider>("EngineCollider", self.engineRb.transform).radius = 2;
		// RailContact goes on the engine itself, so its GetComponent<Rigidbody> finds engineRb.
		RailContact rails = self.engineRb.gameObject.AddComponent<RailContact>();
		rails.Wheels = Enumerable.Range(0, 2).Select(w => Add<Rigidbody>("Wheel" + w, self.engineRb.transform)).ToArray();
		foreach (Rigidbody wheel in rails.Wheels)
		{
			MoveTrain drive = wheel.gameObject.AddComponent<MoveTrain>();
			drive.Scont = self;
			drive.CanDrive = true;
		}
		// An active door object means a shut door, since SetDoors activates the doors when
		// shutting, so both doors start closed.
		self.Doors = new[] { Make("DoorLeft", train.transform), Make("DoorRight", train.transform) };
		self.AccelHint = Make("AccelHint3D", train.transform, false);
		foreach (CamView view in Enum.GetValues(typeof(CamView)))
		{
			// There is one camera per CamView value, named e.g. DriveViewCamera. Only FreeOrbit
			// starts active until CamManager.SetCam picks the one matching CurCamView.
			SmoothMouseLook look = Add<Camera>(view + "Camera", train.transform, view == CamView.FreeOrbit).gameObject.AddComponent<SmoothMouseLook>();
			look.myView = view;
			look.AutoReset = true;
			look.sensitivity = 180;
		}
		// The action camera is active from the start, so CamManager.Start plays the opening shot
		// once the train wakes.
		cams.ActionCamera = Make("ActionCamera", train.transform);
		cams.ActionCamAnim = new[] { cams.ActionCamera.AddComponent<CameraPathAnimator>() };
		// The lever stays disabled until RepositionLiver sets it to the current accelerator value
		// and enables it.
		Add<AccelLiver>("AccelLiver", train.transform).enabled = false;
		SpeedNeedle needle = Add<SpeedNeedle>("SpeedNeedle", train.transform);
		needle.max = 270;
		needle.SpeedText = Add<TextMesh>("SpeedDial", train.transform);
	}

	static GameObject Buttons(int count, string[] names)
	{
		GameObject canvas = Make("Canvas");
		// count must not exceed names.Length.
		for (int i = 0; i < count; i++) Add<Button>(names[i], canvas.transform).gameObject.AddComponent<ButtonSound>();
		return canvas;
	}

	public static void LevelComplete()
	{
		GameObject canvas = Buttons(8, new[] { "Next", "Home", "Share", "UnlockTrains", "Rate", "Ad", "MoreGames", "FreeGiftButton" });
		LevelComplete complete = Add<LevelComplete>("LevelComplete");
		complete.Stars = Enumerable.Range(0, 3).Select(s => Make("Star" + s, canvas.transform, false)).ToArray();
		complete.AllButtons = canvas.GetComponentsInChildren<Button>().Select(b => b.gameObject).ToArray();
		// A copy, so changes made through LevelComplete leave Scenes.Money as it was.
		complete.Money = (int[])Money.Clone();
		complete.FreeGift = Make("FreeGift", canvas.transform, false);
		complete.RatePanel = Make("RatePanel", canvas.transform, false);
		Fill(complete);
		type1Script arrow = Add<SpriteRenderer>("PromoArrow").gameObject.AddComponent<type1Script>();
		arrow.type1SpirteList = Sprites("Arrow", 4);
		Fill(arrow);
		Add<type2script>("PromoFlip");
		Fill(Add<type3Script>("PromoSparks"));
		Add<SpriteRenderer>("PromoIcon").gameObject.AddComponent<type4Script>().type4SpirteList = Sprites("Icon", 5);
	}

	public static void LevelFail()
	{
		GameObject canvas = Buttons(4, new[] { "Retry", "Home", "UnlockLevels", "MoreGames" });
		Label("Title", canvas.transform, "Level Failed");
		LevelFail fail = Add<LevelFail>("LevelFail");
		// Both arrays follow the order of FailType's values: TimeOut, Crashed, WrongStation.
		fail.AllMsgs = new[] { "Time Up", "Crashed", "Wrong Station" };
		fail.msgs2 = new[] { "Reach the destination in time", "Drive carefully", "Reach the right destination" };
		fail.AllButtons = canvas.GetComponentsInChildren<Button>().Select(b => b.gameObject).ToArray();
		Fill(fail);
	}

	// The old on-screen controls: the camera button and views of CamFollow, and the touch speed slider.
	public static void LegacyControls()
	{
		Make("Body_Main02").tag = "Playerbody";
		// These objects are made before the Find calls below, which look them up by name.
		foreach (string name in new[] { "Driverposition", "CrashCamera", "StartPos", "SliderValue" }) Make(name);
		Add<PickupChars>("PickupChars").Speed = 1.5f;
		GameObject.Find("CrashCamera").transform.position = new Vector3(0, 20, -20);
		GameObject.Find("Driverposition").transform.position = new Vector3(0, 2, 1);
		GameObject.Find("SliderValue").AddComponent<GUIText>();
		Add<GUITexture>("cam");
		CamFollow follow = Add<Camera>("Camera2").gameObject.AddComponent<CamFollow>();
		follow.tag = "MainCamera";
		follow.Camera2 = follow.gameObject;
		follow.Camera1 = Add<Camera>("Camera1").gameObject;
		follow.Camera1.tag = "MainCamera";
		follow.Camera1.AddComponent<MouseorbitImproved>();
		Fill(follow);
		// The positions below are set after Fill, so any of these fields the script left empty is
		// by then a child that Fill made.
		vSliderRam slider = Fill(Add<vSliderRam>("SpeedSlider"));
		slider.SliderBG.transform.position = slider.ZoomSliderTempBg.transform.position = new Vector3(0.05f, 0.1f, 0);
		slider.SliderThumb.transform.position = new Vector3(0.04f, 0.1f, 25);
		slider.BrakeBtn.transform.position = new Vector3(0.85f, 0.1f, 0);
	}
}

// The rails: the stand-in engine has no contacts, so the host rolls the engine as fast as its wheels turn,
// and the wheels' drag slows their turning through the rails.
public class RailContact : MonoBehaviour
{
	public Rigidbody[] Wheels;
	public float WheelRadius = 0.5f;

	void FixedUpdate()
	{
		float spin = 0;
		foreach (Rigidbody wheel in Wheels)
		{
			// Drag scales the spin by 1 − drag·dt on each step, e.g. drag 3 at dt 1/60 keeps 95%;
			// a drag·dt of 1 or more stops the wheel.
			wheel.angularVelocity = wheel.angularVelocity * Mathf.Max(0, 1 - wheel.drag * Time.deltaTime);
			// This averages each wheel's spin about the engine's right axis; with no wheels the
			// loop never runs and spin stays 0.
			spin += Vector3.Dot(wheel.angularVelocity, transform.right) / Wheels.Length;
		}
		// The velocity is overwritten on every step, so only the wheels move the engine. Two
		// wheels at 10 rad/s give 5 m/s, which CurSpeed reads as 18 km/h.
		GetComponent<Rigidbody>().velocity = transform.forward * spin * WheelRadius;
	}
}
