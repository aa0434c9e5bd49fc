/*
 * Runs one driving level for the selected train. Awake gathers the trains under the PlayerTrains
 * object and picks one from the saved selection. It keeps a clone of that train, reads the level's
 * time and stop count, and starts the timer. Each frame the acceleration slider is copied into
 * Accel, the train is unfrozen on the first positive value, and the train's speed is mirrored to
 * the HUD. A station arrival freezes the train and counts the stop. The last stop plays the drop
 * action and loads the completion scene five seconds later; earlier stops play the pickup action.
 * After that the door button opens and closes the doors, and closing leads to FinishAction, which
 * restores the driving controls. The static instance lets other components reach this controller.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class TrainController: MonoBehaviour 
{
	public GameObject LightObj;
	public float Accel;
	public bool Breaking;
	/// <summary>
	/// Assigned in Awake, so other components can use it from their Start onward.
	/// </summary>
	public static TrainController instance;
	public Slider AccelSlider;
	public CamView CurCamView=CamView.FreeOrbit;
	public Transform[] CamPoses;
	public GameObject TrainOnTrack;
	public static bool mouseOverUI;

	public GameObject UIControlles;
	public GameObject ButtonsPanel;

	public GameObject HUD;
	public GameObject DoorButton;
	public bool inAction;
	public bool DoorCanbeClosed; 

	public GameObject CamButton;
	public bool LeftTurn;
	public bool RightTurn;
	/// <summary>
	/// Overwritten in Awake from the tutorial default or the per-level table.
	/// </summary>
	public int TotalTime=1000;
	public Text SpeedLimitText;
	public Text XPText;
	public Text SpeedText;
	public Text TimerText;
	public Text msgText;
	public GameObject CanvasRef;
	public int curSpeedLimit;
	public int TotalXP;
	public int Speed;
	public int LevelStars;
	/// <summary>
	/// Indexed by CurLevel-1; each entry is the XP that earns all three stars.
	/// </summary>
	public int[] maxXP;
	public int SelectedTrain=1;
	public int CurLevel;
	public int TotalStations;
	public int StationsReached;
	public TrainSelfControll Scon;
	public CamManager CManager;
	public AccelLiver AccelLiver;
	public GameObject PausePanel;
	public Gamestate State;
	public  FailType failTyepe; 
	public GameObject SpotCam;
	public GameObject [] TurnIndicators;
	public Sprite[] allCamSprites;
	public Image CamBtn;
	public bool soundingHorn;
	public GameObject[] Trains; 


	//Help stuff
	public int time;
	public bool TrainStarted;
	public GameObject AccelHelp;
	public GameObject SwipeHelp;
	public GameObject BrakeHelp;
	public GameObject TurnHelp;
	public GameObject CameraHelp;
	public GameObject DoorHelp1;
	public GameObject DoorHelp2;
	public GameObject Combo1;
	public GameObject Combo2;
	public GameObject HornXP;
	public GameObject SignalHelpr;

	private GameObject TrainsParent;
	public Sprite[] DoorSprites;
	private int SelTrain;
	public  GameObject SavePannel; 
	public  Transform SavePoint; 
	/// <summary>
	/// Clone taken in Awake; StartFromSavePoint instantiates it again to respawn the train.
	/// </summary>
	private GameObject BackUpTrain; 
	public bool GameStarted;
	public static bool showAdType ;

	/// <summary>
	/// Starts true so the first positive slider value sends unFreezTrain once; nothing in this
	/// class sets it back to true.
	/// </summary>
	private bool Trainfreezed=true;
	void Awake ()
	{
		if(PlusButtonsAPIExample.mee)
		{
			PlusButtonsAPIExample.mee.HideButtons();
		}
		if(gameConfigs.mee && showAdType==false)
			gameConfigs.mee.runActions(gameConfigs.INGAME_page, 2);
		UIControlles.SetActive(false);
		TrainsParent = GameObject.Find("PlayerTrains");
		// Trains holds the PlayerTrains children in order, and SelTrain is 1-based, so SelTrain 1
		// maps to the first child.
		Trains = new GameObject[TrainsParent.transform.childCount];
		for(int i=0;i<Trains.Length;i++)
		{
			Trains[i]=TrainsParent.transform.GetChild(i).gameObject;
		}
		if(BGSoundManager.instance)
			BGSoundManager.instance.Sources[0].Stop();

		// Fog is disabled when the measured maximum frame rate is below 30.
		if(AvgFps.maxFps<30)
			RenderSettings.fog=false;
		else
			RenderSettings.fog=true;
			
		if(AvgFps.maxFps>30)
			CurCamView = CamView.FreeOrbit;
		else
			CurCamView = CamView.FreeOrbit;

		if(SceneFader.instance)
			SceneFader.instance.FadeIn(true);
		CurLevel=AssignCurLevel();
		// Without the IsgameStarted key the level runs with 300 seconds and one stop. Otherwise
		// the ObjectivePopUp arrays are read at CurLevel-1, so level 3 reads element 2.
		if(!PlayerPrefs.HasKey("IsgameStarted"))
		{
			TotalTime =300;
			TotalStations=1;
		}
		else
		{
			TotalTime=ObjectivePopUp.instance.TotalTime[CurLevel-1];
			TotalStations=ObjectivePopUp.instance.TotalStops[CurLevel-1];
		}
		Time.timeScale=1;
		soundingHorn=false;
		instance=this;
		if(!PlayerPrefs.HasKey("IsgameStarted"))
		{
			SelTrain=1;
			TrainOnTrack = Trains[SelTrain-1];

		}
		else
		{
			SelTrain=PlayerPrefs.GetInt("SelTrain");
			TrainOnTrack = Trains[SelTrain-1];
		}
		// The clone is taken before play starts, so a respawn begins from the train's initial
		// component state.
		BackUpTrain=(GameObject)Instantiate(TrainOnTrack);
		Trains[SelTrain-1].SetActive(true);
		State=Gamestate.Active;
		DoorCanbeClosed=false;
		instance = this;
		Scon = TrainOnTrack.GetComponent<TrainSelfControll>();
		CManager = TrainOnTrack.GetComponent<CamManager>();
		if(GameObject.FindGameObjectWithTag("Light"))
		{
			LightObj = GameObject.FindGameObjectWithTag("Light");
			LightObj.SetActive(false);
		}

		// The timer counts down from TotalTime, and GameStarted becomes true one second later
		// through StartTest.
		GetComponent<Timer>().startTimer(TotalTime);
		Invoke("StartTest",1);
}

	public void StartTest()
	{
				GameStarted = true;
	}

	public void indicateTurn(bool isLeft)
	{
		if(isLeft)
		{

			TurnIndicators[0].SetActive(true);
		}
		else
		{
			
			TurnIndicators[1].SetActive(true);

		}
		// Each call schedules its own hide four seconds later, and that hide clears both
		// indicators.
		Invoke("hideIndicators",4);
	}
	public void hideIndicators()
	{
		TurnIndicators[0].SetActive(false);
		TurnIndicators[1].SetActive(false);
	}
	public  void ShowBrakeHelp()
	{
		// The tutorial popups below are skipped in DriveView, and most of them pause the game by
		// setting timeScale to 0 until they are dismissed.
		if(CurCamView!=CamView.DriveView)
		{
		Time.timeScale =0;
		BrakeHelp.SetActive(true);
		}
	}
	public void ShowCamHelp()
	{
		CameraHelp.SetActive(true);
		Debug.Log("CameraHelp Help!;"+CameraHelp.GetComponentsInChildren<Text>(true)[0].text);
	}
	public void ShowHornHelp()
	{
	}
	public  void ShowSwipeHelp()
	{
		if(CurCamView!=CamView.DriveView)
		{
		SwipeHelp.SetActive(true);
		}
	}
	public void HornXPHelp()
	{
		Time.timeScale =0;
		HornXP.SetActive(true);

	}
	public void SignalHelp()
	{
		Debug.Log("Signal Help");
		// GetComponentsInChildren with true includes inactive children, so the label can be set
		// before the popup is shown.
		SignalHelpr.GetComponentsInChildren<Text>(true)[0].text="提前停止信号!";
		SignalHelpr.SetActive(true);
		Debug.Log("Signal Help!;"+SignalHelpr.GetComponentsInChildren<Text>(true)[0].text);
		Time.timeScale=0;
	}
	public  void ShowTurnHelp()
	{
		if(CurCamView!=CamView.DriveView)
		{
			Time.timeScale =0;
			TurnHelp.SetActive(true);
		}
	}
	public  void HideOtherHelps()
	{
		SwipeHelp.SetActive(false);
		AccelHelp.SetActive(false);
	}
	/// <summary>
	/// Resets score and stars, sets the speed limit to 50 and enables the 3D acceleration helper on
	/// level 0. It then replaces world TextMesh labels that read "S T O P" and the help popup
	/// labels with fixed localized strings.
	/// </summary>
	void Start ()
	{
		GGManager.showBanner (true);
		LevelStars=0;
		TotalXP=0;
		curSpeedLimit=50;
		XPText.text=TotalXP.ToString();
		SpeedLimitText.text=curSpeedLimit.ToString();
		mouseOverUI=false;
		if(CurLevel==0)
		{
			Scon.AccelHelper3D(true);		
		}
		Text [] alltxts =FindObjectsOfType(typeof(Text)) as Text[];

		foreach(Text txt in alltxts)
		{
			Debug.Log("Text Text ------------"+txt.text);
		}

		TextMesh[] texts = FindObjectsOfType(typeof(TextMesh)) as TextMesh[];
	
		foreach(TextMesh t in texts)
		{
			if(t.text=="S T O P")
			{
				t.text="停 站";
			}
		}
		SpotCam.SetActive(false);
		DoorHelp1.GetComponentsInChildren<Text>(true)[0].text="点击这个图标打开门";
		DoorHelp2.GetComponentsInChildren<Text>(true)[0].text="点击这个图标来关门";
		AccelHelp.GetComponentsInChildren<Text>(true)[0].text="将滑块向上拖动加速";
		BrakeHelp.GetComponentsInChildren<Text>(true)[0].text="触摸并按住这个按钮停止";
		SwipeHelp.GetComponentsInChildren<Text>(true)[0].text="触摸和拖动可改变视角";
		HornXP.GetComponentsInChildren<Text>(true)[0].text="在十字路口按喇叭获得经验值";
		TurnHelp.GetComponentsInChildren<Text>(true)[0].text="拖动滑块向左拐";

	}
	int AssignCurLevel()
	{
		// Parses the scene name from its sixth character on, so "Level7" gives 7. int.Parse throws
		// if the remainder is not numeric.
		return int.Parse(Application.loadedLevelName.Substring(5));
	}
	public void ShowUI()
	{
		HUD.SetActive(true);
	}
	public void HideUI()
	{
		HUD.SetActive(false);
	}
	void Update ()
	{
		// Breaking is cleared using the previous frame's Accel, before the slider is read again.
		if(Accel>0)
			Breaking=false;
		Accel=AccelSlider.value;
		if(Accel>0&& Trainfreezed==true)
		{
			Trainfreezed=false;
		TrainOnTrack.BroadcastMessage("unFreezTrain");
		}
		// Escape pauses from Active; from any other state it resumes.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(State==Gamestate.Active)
			PauseGame(true);
			else
			PauseGame(false);
		}
	}
	public void updateXP(int xp)
	{
		// Keeps the total from going below zero. For example, 20 plus -50 gives -30, which clamps
		// to 0.
		TotalXP= Mathf.Clamp( TotalXP+xp,0,TotalXP+xp);
		XPText.text=TotalXP.ToString();
		
	}
	void LateUpdate ()
	{
		// Reads the static TrainSelfControll.instance rather than Scon. Speeds within 2 of the
		// maximum display as the maximum: with a maximum of 80, a speed of 78.5 becomes 78, which
		// is at least 78, so 80 is shown.
		Speed=(int)TrainSelfControll.instance.CurSpeed;
		if(Speed>=(int)TrainSelfControll.instance.MaxSpeed-2)
		{
			Speed=(int)TrainSelfControll.instance.MaxSpeed;
		}
		SpeedText.text=Speed.ToString();
		if(Speed>curSpeedLimit)
			SpeedText.color= Color.red;
		else
			SpeedText.color = Color.white;
	}
	public void updateSpeedLimit(int limit)
	{
		curSpeedLimit=limit;
		SpeedLimitText.text=curSpeedLimit.ToString();
	}

	public void BreakSound()
	{
	}
	public void StopBreakSound()
	{
		if(BGSoundManager.instance)
			BGSoundManager.instance.Sources[1].Stop();
	}
	/// <summary>
	/// Zeroes both the slider and Accel, so the next Update reads 0 and Breaking stays set.
	/// </summary>
	public void HaltBreak()
	{
		if(BGSoundManager.instance)
			BGSoundManager.instance.PlaySound(1);	
		AccelSlider.value=0;
		Accel=0;
		Breaking=true;
		Debug.Log("breakinG"+Breaking+AccelSlider.value);
	}

	public void HornSound()
	{
		if(BGSoundManager.instance)
		BGSoundManager.instance.PlaySound(0);
	}
	public void HornAction(bool hold)
	{
		if(hold)
			soundingHorn=true;
		else
			soundingHorn=false;
	}
	/// <summary>
	/// SetCam is sent only when the view actually changes to DriveView.
	/// </summary>
	public void LockCam()
	{
		CamButton.SetActive(false);
		if(CurCamView!=CamView.DriveView)
		{
			CurCamView=CamView.DriveView;
			TrainOnTrack.SendMessage("SetCam");
		}
	}
	public void UnlockCam()
	{
			CamButton.SetActive(true);

	}

	/// <summary>
	/// Ignored while paused. Below TopView the view advances one step; at TopView or beyond it
	/// jumps to EndCam. The button sprite shows the next view, at index view+1, or sprite 0 once
	/// the view is past TopView.
	/// </summary>
	public void UpdateCamIndex()
	{
		if(Time.timeScale>0)
		{
			if(CurCamView<CamView.TopView)
				CurCamView=CurCamView+1;
			else
				CurCamView=CamView.EndCam;
			if(CurCamView<CamView.TopView)
				CamBtn.sprite =allCamSprites[((int)CurCamView)+1];
			else
				CamBtn.sprite =allCamSprites[0];
			TrainOnTrack.SendMessage("SetCam");
		}
	}
	public void StationArrived(ParkingSpot Spot)
	{

			// inAction blocks repeated arrivals until FinishAction clears it, so one stop cannot
			// be counted twice.
			if(!inAction)
			{
				Accel=0;
				Breaking=true;

				TrainOnTrack.BroadcastMessage("FreezTrain");
				StationsReached++;
				if(StationsReached>=TotalStations)
				{
					State=Gamestate.LevelCompleted;
					Debug.Log("Level Finished");
					// The five-second delay lets the action camera animation play before the scene
					// changes.
					Invoke("LevelCompleted",5);
					CamManager.instance.ActionCamAnim[0].Seek(0);
					CamManager.instance.ActionCamAnim[0].Play();
					CamManager.instance.DropAction();
					inAction=true;
					Spot.gameObject.SetActive(false);
				}
				else
				{
					CamManager.instance.ActionCamAnim[0].Seek(0);
					CamManager.instance.ActionCamAnim[0].Play();
					CamManager.instance.PickupAction();
					inAction=true;
					Spot.gameObject.SetActive(false);
				}


			}

		
	}
	public void LevelCompleted()
	{
		if(!PlayerPrefs.HasKey("IsgameStarted"))
		{
			LevelStars=3;
			Application.LoadLevel("LevelComplete");
		}
		else
		{
			// Stars come from integer division by a third of maxXP. With maxXP 900 and TotalXP
			// 650, 650/300 gives 2 stars; the result is clamped to 0–3.
			LevelStars=Mathf.Clamp((TotalXP/(maxXP[CurLevel-1]/3)),0,3);
			Debug.Log("Stars"+LevelStars+"xp"+TotalXP);
			Application.LoadLevel("LevelComplete");
		}
	}
	public void RestartLevel()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	void DoorHelp(bool open)
	{
		if(open)
		{
			DoorHelp1.SetActive(true);
		}
		else
		{
			DoorHelp1.SetActive(false);
			DoorHelp2.SetActive(true);
		}
	}
	public void ShowDoorButton()
	{
		// Shows the door tutorial only on level 0 before the first stop; the first popup is for
		// opening, the second for closing.
		if(CurLevel==0 && StationsReached==0)
		{
			if(DoorCanbeClosed==false)
			{
				DoorHelp(true);
			}
			else
			{
				DoorHelp(false);
			}
		}
		// The button appears only while stops remain, and its sprite reflects DoorCanbeClosed.
		if(StationsReached<TotalStations)
		{
			DoorButton.SetActive(true);
		}

	if(DoorCanbeClosed==false)
			DoorButton.GetComponent<Image>().sprite = DoorSprites[0];
	else
			DoorButton.GetComponent<Image>().sprite = DoorSprites[1];

	}
	public void HideDoorButton()
	{
		DoorButton.SetActive(false);
	}

	public void DoorButtonAction()
	{
		if(CurLevel==0)
		{
			DoorHelp1.SetActive(false);
			DoorHelp2.SetActive(false);
		}
		Debug.Log("Doooor");
		// The close branch needs DoorCanbeClosed to be true. It closes the doors, unfreezes the
		// train and calls FinishAction one second later; the other branch only opens the doors.
		if(DoorCanbeClosed==true)
		{
			TrainOnTrack.SendMessage("CloseAllDoors");
			HideDoorButton();
			
			DoorCanbeClosed=false;
			Invoke("FinishAction",1);
			TrainOnTrack.BroadcastMessage("unFreezTrain");
		}
		else
		{
			TrainOnTrack.SendMessage("OpenAllDoors");
			DoorCanbeClosed=false;
			HideDoorButton();
		}
	}
	/// <summary>
	/// Clears inAction so the next station counts, then restores the HUD and camera. In DriveView
	/// the lever is repositioned and the on-screen controls are hidden; otherwise the slider is set
	/// back to Accel.
	/// </summary>
	public void FinishAction()
	{
		Debug.Log("FinishAction");
		StartCoroutine(CheckForTrainStart());
		inAction=false;
		UIControlles.SetActive(true);
		ShowUI();
		TrainOnTrack.SendMessage("SetCam");
		TrainOnTrack.SendMessage("FinishAction");

		if(CurCamView!=CamView.DriveView)
		{
			AccelLiver.enabled=false;
			UIControlles.SetActive(true);
			AccelSlider.value=Accel;
		}
		else
		{
			TrainOnTrack.BroadcastMessage("RepositionLiver");
			UIControlles.SetActive(false);
		}
		if(CurLevel==0)
		{
			Invoke("ShowHelp",1);
		}
		// The message appears only between stops, not before the first or after the last.
		if(StationsReached!=0 &&StationsReached<TotalStations)
		{
			ShowMsg("还有更多的乘客在等待",false);
		}

	}
	public void ShowHelp()
	{
		AccelHelp.SetActive(true);
	} 
	/// <summary>
	/// Polls once per frame until Accel is positive, then starts the moving sound and hides the
	/// acceleration help. Once TrainStarted is true, later calls end immediately.
	/// </summary>
	IEnumerator CheckForTrainStart() 
	{
		while(TrainStarted==false)
		{
			if(Accel>0)
			{
				TrainStarted=true;
				TrainSound.instance.StartMovingSound();
				AccelHelp.SetActive(false);
			}
			yield return null;
		}
	}


	public void turnLeft(bool isLeft)
	{
		if(isLeft)
		{
			LeftTurn=true;
			RightTurn=false;
		}
		else
		{
			LeftTurn=false;
			RightTurn=true;
		}
	}
	public  void resetTurns()
	{
		LeftTurn=false;
		RightTurn=false;
	}

	public void ShowMsg(string text,bool isNegative)
	{

		// The text starts at the canvas position, rises 30 units over one second and is hidden 0.1
		// seconds after the tween ends.
		msgText.transform.position=CanvasRef.transform.position;
		msgText.text=text;
		if(!isNegative)
			msgText.color = Color.white;
		else
			msgText.color = Color.red;
		msgText.gameObject.SetActive(true);
		Debug.Log("ShowMsg--------"+msgText.text);
	
		iTween.MoveTo(msgText.gameObject,iTween.Hash("y",CanvasRef.transform.position.y+30,"time",1,"easetype",iTween.EaseType.easeInOutSine));
		Invoke("hideMsg",1.1f);
	}
	void hideMsg()
	{
		// The tween is stopped before deactivating so it does not keep moving the hidden text.
		iTween.Stop(msgText.gameObject);
		msgText.gameObject.SetActive(false);
		Debug.Log("HideMsg");
	}
	public void PauseGame(bool pause)
		{
		if(pause)
		{
			PausePanel.SetActive(true);
			Time.timeScale	= 0;
			State=Gamestate.Paused;
			// Ad 6 is requested each time the game pauses.
			GGManager.showAD(6);
		}
		else
		{
			PausePanel.SetActive(false);
			Time.timeScale =1;
			State=Gamestate.Active;
		}
	}


	public  void  LightOffOn()
	{
		if(LightObj.activeInHierarchy)
		{
			LightObj.SetActive(false);
		}
		else
		{
			LightObj.SetActive(true);
		}

	}
	public void Replay()
	{
		GGManager.showAD(11);
	    // timeScale is reset before loading so the next scene is not frozen; the Loading scene
	    // reads LevelToGO.
	    Time.timeScale=1;
		Loading.LevelToGO = Application.loadedLevelName;
		Application.LoadLevel("Loading");
	}
	public void Exit()
	{
		Time.timeScale	= 1;
	    Application.LoadLevel("Menu");
		GGManager.showAD(7);
	}
	public  void StartFromSavePoint()
	{
		Debug.Log("SavePoint");
		// The current train is deactivated, not destroyed. Scon and CManager are fetched again so
		// later calls reach the new clone placed at SavePoint.
		TrainOnTrack.SetActive(false);
		TrainOnTrack=(GameObject)Instantiate(BackUpTrain);
		Scon = TrainOnTrack.GetComponent<TrainSelfControll>();
		CManager = TrainOnTrack.GetComponent<CamManager>();
		TrainOnTrack.transform.position=SavePoint.transform.position;
		TrainOnTrack.transform.rotation=SavePoint.transform.rotation;
		TrainOnTrack.SetActive(true);
		Time.timeScale=1;
		if(GameObject.Find("ActionCamera"))
		{
			GameObject.Find("ActionCamera").SetActive(false);
		}
		SavePannel.SetActive(false);
	}
	public void Crashed()
	{
	    // failTyepe is set before LevelFail loads, and each failure method sets a different value.
	    failTyepe=FailType.Crashed;
		Application.LoadLevel("LevelFail");
	}
	public  void TimeOut()
	{
		failTyepe = FailType.TimeOut;
		Application.LoadLevel("LevelFail");
	}
	public void WrongStation()
	{
		failTyepe = FailType.WrongStation;
		Application.LoadLevel("LevelFail");
	}

}
