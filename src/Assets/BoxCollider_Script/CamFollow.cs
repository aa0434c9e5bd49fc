/*
 * Runs one camera through numbered view modes stored in the static camview, which Update checks
 * every frame. Start finds the scene objects, sizes the GUI textures, hides the camera button and
 * sets mode 0. Mode 0 holds the camera at StartPos and, once, schedules a fade and a switch to the
 * orbit view (mode 1) four seconds later. Clicking the camera button moves through modes 1 to 4.
 * Modes 2 and 4 chase the player through Cam using eased distance, height and angle, while modes
 * 3, 5 and 6 snap to fixed transforms.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CamFollow : MonoBehaviour {
	/// <summary>
	/// Found by the "Playerbody" tag in Start; Cam returns at once if it is missing.
	/// </summary>
	private Transform Player1;
	/// <summary>
	/// Eased toward 13 in mode 2 and 40 in mode 4; Cam places the camera this far behind the player
	/// on the x-z plane.
	/// </summary>
	private float distance = 10f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;
	/// <summary>
	/// Current view mode. It is static, so clickcontrol sets it through the class name and any mode
	/// change takes effect on the next mode check.
	/// </summary>
	public static int camview;
	private bool isshown;
	public GUITexture cam1;
	public GameObject Camera1;
	public GameObject Camera2;
	public GameObject StartPos;
	public bool StartCamera;
	public GUITexture BlackImage;
	public GUITexture DriverView;
	public GameObject Buttons;
	public static int previouscam;
	GameObject Driver;
	GameObject Camchange;
	GameObject Camview4;
	GameObject Body;
	GameObject Camchange1;
	GameObject Crashcamera;
	/// <summary>
	/// Added to the player's y to get the target camera height; eased toward 4 in mode 2 and 5 in
	/// mode 4.
	/// </summary>
	public static float height = 6f;
	private GUIStyle myStyle = new GUIStyle();
	/// <summary>
	/// Reference layout size. GuiTextureSizer scales by the ratio to these values, so passing these
	/// same values fills the whole screen.
	/// </summary>
	private float buildTexPageWidth = 1280;
	private float buildTexPageHeight = 800;
	/// <summary>
	/// Degrees subtracted from the player's yaw in Cam; mode 4 eases it toward 2 so the chase
	/// camera sits slightly off directly behind.
	/// </summary>
	public static float angle;


	Texture2D cam;
	Texture2D Rightrot;
	Texture2D Leftrot;

	void Start(){
		cam1 = GameObject.Find ("cam").GetComponent<GUITexture> ();
		GuiTextureSizer (cam1, 88, 88);
		cam1.transform.position=new Vector2(0.893f,0.7025f);
		// Alpha 0 hides the button until MakeFirstCameraFalse raises it to 0.5.
		cam1.color=new Vector4(0.5f,0.5f,0.5f,0f);
		angle = 0f;
		camview = 0;
		Player1 = GameObject.FindWithTag("Playerbody").transform;
		Driver = GameObject.Find ("Driverposition");
		Crashcamera = GameObject.Find ("CrashCamera");
		StartPos = GameObject.Find ("StartPos");
		Body = GameObject.Find ("Body_Main02");
		StartCamera = true;
		GuiTextureSizer(BlackImage, buildTexPageWidth, buildTexPageHeight);
		GuiTextureSizer(DriverView, buildTexPageWidth, buildTexPageHeight);
		DriverView.enabled = false;
		BlackImage.enabled = false;
		Buttons.gameObject.SetActive (false);

	}

	/// <summary>
	/// Invoked 4 s after the start sequence begins; it ends mode 0 by switching to the orbit view
	/// and showing the controls.
	/// </summary>
	void MakeFirstCameraFalse(){
		camview = 1;
		Buttons.gameObject.SetActive (true);
		cam1.color=new Vector4(0.5f,0.5f,0.5f,0.5f);
		GameObject.Find ("PickupChars").SendMessage ("HideThem");
	}
	/// <summary>
	/// The click is handled before the mode checks, so a mode change applies in the same frame.
	/// Each block tests a different value and none of them changes camview, so at most one block
	/// runs.
	/// </summary>
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			clickcontrol(Input.mousePosition);
		}
		if (camview == 0) {

			DriverView.enabled=false;
			angle = 0;
			transform.position = StartPos.transform.position;
			transform.rotation = StartPos.transform.rotation;	

			Camera1.gameObject.GetComponent<MouseorbitImproved>().enabled = false;
			Camera1.gameObject.GetComponent<Camera> ().enabled = false;
			Camera2.gameObject.GetComponent<Camera> ().enabled = true;




			// Clearing StartCamera in the same frame keeps the Invokes from repeating. At 2 s the
			// fade-in starts, and at 4 s the mode switches to 1 and the fade-out begins.
			if (StartCamera) {
				Invoke ("MakeFirstCameraFalse", 4f);
				Invoke ("MakeBlackImageTrue", 2f);
				StartCamera = false;
				GameObject.Find ("PickupChars").SendMessage ("StartMove");
			}


		}
		if (camview == 1) {
					
			Camera1.gameObject.GetComponent<MouseorbitImproved>().enabled = true;
			Camera1.gameObject.GetComponent<Camera> ().enabled = true;
			Camera2.gameObject.GetComponent<Camera> ().enabled = false;
			DriverView.enabled=false;
		}
		if (camview == 2) {
			// Lerp with factor 5*deltaTime: at 60 fps the factor is about 0.083, so distance goes
			// from 10 to about 10.25 in the first frame on its way to 13.
			distance=Mathf.Lerp(distance,13,5*Time.deltaTime);
			height=Mathf.Lerp(height,4.0f,5*Time.deltaTime);
			angle=Mathf.Lerp(angle,0,5*Time.deltaTime);
			Cam();
			Camera1.gameObject.GetComponent<MouseorbitImproved>().enabled = false;
			Camera1.gameObject.GetComponent<Camera> ().enabled = false;
			Camera2.gameObject.GetComponent<Camera> ().enabled = true;
			DriverView.enabled=false;
		}
		if (camview == 3) {
			DriverView.enabled=true;
			angle = 0;
			transform.position = Driver.transform.position;
			transform.rotation = Driver.transform.rotation;
			Camera1.gameObject.GetComponent<MouseorbitImproved>().enabled = false;
			Camera1.gameObject.GetComponent<Camera> ().enabled = false;
			Camera2.gameObject.GetComponent<Camera> ().enabled = true;


		}
		if (camview == 4) {
			DriverView.enabled=false;
			distance=Mathf.Lerp(distance,40,5*Time.deltaTime);
			height=Mathf.Lerp(height,5.0f,5*Time.deltaTime);
			angle=Mathf.Lerp(angle,2,5*Time.deltaTime);
			Cam();
			Camera1.gameObject.GetComponent<MouseorbitImproved>().enabled = false;
			Camera2.gameObject.GetComponent<Camera> ().enabled = true;
		}
		if (camview == 5) {
			DriverView.enabled=false;
			angle = 0;
			transform.position = StartPos.transform.position;
			transform.rotation = StartPos.transform.rotation;
			Camera1.gameObject.GetComponent<MouseorbitImproved>().enabled = false;
			Camera1.gameObject.GetComponent<Camera> ().enabled = false;
			Camera2.gameObject.GetComponent<Camera> ().enabled = true;

		}
		if (camview == 6) {
			DriverView.enabled=false;
			angle = 0;
			transform.position = Crashcamera.transform.position;
			transform.rotation = Crashcamera.transform.rotation;
			Camera1.gameObject.GetComponent<MouseorbitImproved>().enabled = false;
			Camera1.gameObject.GetComponent<Camera> ().enabled = false;
			Camera2.gameObject.GetComponent<Camera> ().enabled = true;
		}
	}
	/// <summary>
	/// Fades BlackImage up to alpha 0.7 over 2 s, then schedules the fade back to 0 two seconds
	/// later.
	/// </summary>
	void MakeBlackImageTrue(){
		BlackImage.enabled = true;
		iTween.FadeTo (BlackImage.gameObject, iTween.Hash ("alpha", 0.7f, "time", 2, "easeType", iTween.EaseType.easeInQuart));
		Invoke ("MakeBlackImageFalse", 2f);
	}
	void MakeBlackImageFalse(){
		iTween.FadeTo (BlackImage.gameObject, iTween.Hash ("alpha", 0, "time",2f,"easeType",iTween.EaseType.easeOutQuart));
	}
	/// <summary>
	/// Cycles 0→1→2→3→4→1. Any value of 4 or more, including 5 and 6, returns to 1, and angle is
	/// reset each time.
	/// </summary>
	void clickcontrol(Vector2 pos){
		if (cam1.GetScreenRect ().Contains (pos)) {
			Debug.Log (" The Camera Button");
			if (CamFollow.camview < 4) {
				CamFollow.camview++;
				CamFollow.angle=0;
				
			} else {
				CamFollow.angle = 0;
				CamFollow.camview=1;
			}
		}
	

	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so the first 1 s wait at timeScale 0.3 lasts about 3.3
	/// real seconds before normal speed returns.
	/// </summary>
	IEnumerator waitforcrashshow(){
		isshown = true;
		Time.timeScale = 0.3f;
		yield return new WaitForSeconds(1);
		Time.timeScale = 1f;
		yield return new WaitForSeconds(1);
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1f;
		yield return new WaitForSeconds(1f);
		yield return new WaitForSeconds(1f);
		Time.timeScale = 1f;
		print("no of times");
		}
	/// <summary>
	/// Smooth chase. If the player's yaw is 90 and angle is 0, the target yaw is 90, so the
	/// rotation faces +x and the camera ends up distance units on the player's -x side.
	/// </summary>
	void Cam(){
		if(!Player1)
			return;
		
		//Calculate the current rotation angles.
		float wantedRotationAngle = Player1.eulerAngles.y-angle;
		float wantedHeight = Player1.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		//Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);
		//Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		//Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		//Set the position of the camera on the x-z plane to:
		//distance meters behind the target
		
		transform.position = Player1.position;
		// Subtracting the rotated forward vector steps back from the player along the damped yaw.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		//Set the height of the camera
		transform.position = new Vector3 (transform.position.x,currentHeight,transform.position.z);
		// Called after the position is final, so the camera aims from its new spot.
		transform.LookAt(Player1);
	}
	
	void OnGUI()
	{

	}
	
	
	
	/// <summary>
	/// On a 1920x1080 screen, an 88x88 texture gets width 1920*88/1280 = 132 and height 1080*88/800
	/// = 118.8. The inset origin stays at 0,0 relative to the transform position.
	/// </summary>
	void GuiTextureSizer(GUITexture guiTexture,float textureWidth, float textureHeight)
	{
		guiTexture.pixelInset =
			new Rect(0.0f,//Horizontal position
			         0.0f,//Vertical position
			         Screen.width * (textureWidth/buildTexPageWidth),//Width
			         Screen.height * (textureHeight/buildTexPageHeight));//Height
	}
}
