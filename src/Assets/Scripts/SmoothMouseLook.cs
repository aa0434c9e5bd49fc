/*
 * Turns the object's local rotation from yaw and pitch angles that build up over frames. By
 * default the angles are fed from offsetX and offsetY, because Awake turns MobileControll on.
 * Otherwise they come from the raw mouse axes while the right button is held. The angles are
 * clamped, the rotation eases toward the target and any roll is removed. Releasing a mouse button
 * resets the view only when AutoReset is set.
 */
using UnityEngine;
using System.Collections;

public class SmoothMouseLook : MonoBehaviour {

	public float sensitivity = 2.0f;
	[HideInInspector]
	public float sensitivityAmt = 4.0f;
	
	public float minimumX = -360.0f;
	public float maximumX = 360.0f;
	public float minimumY = -85.0f;
	public float maximumY = 85.0f;
	public float smoothSpeed = 0.35f;
	
	[HideInInspector]
	public float rotationX = 0f;
	[HideInInspector]
	public float rotationY = 0f;
	[HideInInspector]
	public float inputY= 0f;
	public float rotationXtemp= 0f;
	public float rotationYtemp= 0f;
	
	private Quaternion originalRotation;
	private Transform myTransform;
	
	[HideInInspector]
	public float recoilX = 0f;
	[HideInInspector]
	public float recoilY = 0f;
	
	public float SenXMult = 1f;
	public float SenYMult = 1f;

	
	public GUIText x;
	public GUIText y;
	
	public GUIText x1;
	public GUIText y1;

	public float offsetX;
	public float offsetY;
	
	public bool MobileControll;

	public bool AutoReset;

	public CamView myView;

	void Awake(){

		MobileControll = true;
		
		myTransform = transform;
		
		originalRotation = myTransform.localRotation;

		sensitivityAmt = sensitivity;

	}

	public void ResetRotation(){

		if (AutoReset) {

			offsetX = 0;
			offsetY = 0;

			rotationX= 0;
			rotationY= 0;
			transform.localRotation = originalRotation;

		}
	}
	
	IEnumerator RotationResetter(){

		offsetX = 0;
		offsetY = 0;
		rotationX= 0;
		rotationY= 0;
		
		while(transform.rotation != originalRotation){
			
			transform.rotation = Quaternion.Slerp(transform.rotation, originalRotation, 0.2f);
			
			yield return 0;
		}
	}

	void Update () {

		// Skips paused frames, which also keeps the division by Time.timeScale in the slerp below
		// from dividing by zero.
		if (Time.timeScale > 0 && Time.smoothDeltaTime > 0) {
			
			if (!TrainController.mouseOverUI) {

				if (MobileControll) {
				
					// The offsets act as a rate per frame: with offsetX 1, sensitivityAmt 2 and
					// SenXMult 1, yaw grows by 2 degrees each frame.
					rotationX += offsetX * sensitivityAmt * SenXMult * Time.timeScale ;
					rotationY += offsetY * sensitivityAmt * SenYMult * Time.timeScale ;
				
				} else {

					if (Input.GetMouseButton(1)){
					
						rotationX += Input.GetAxisRaw("Mouse X") * sensitivityAmt * Time.timeScale;
						rotationY += Input.GetAxisRaw("Mouse Y") * sensitivityAmt * Time.timeScale;
						
					}

				}
						
				
			}

			if (Input.GetMouseButtonUp(0)){

				ResetRotation();

			}

			if (Input.GetMouseButtonUp(1)){

				ResetRotation();
				
			}
			
			rotationX = ClampAngle (rotationX, minimumX, maximumX);
			rotationY = ClampAngle (rotationY, minimumY, maximumY);

			Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
			Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, -Vector3.right);

			// At 60 fps, smoothDeltaTime*60 is about 1, so the default smoothSpeed moves about 35%
			// of the remaining angle each frame.
			myTransform.localRotation = Quaternion.Slerp(myTransform.localRotation, originalRotation * xQuaternion * yQuaternion, smoothSpeed * Time.smoothDeltaTime*60 /Time.timeScale);
			
			// Rebuilding the rotation from its Euler x and y with z 0 drops any roll the slerp
			// produced.
			myTransform.localRotation = Quaternion.Euler(myTransform.localRotation.eulerAngles.x, myTransform.localRotation.eulerAngles.y, 0);

		}
	}

	/// <summary>
	/// angle % 360 keeps the sign of angle, so 370 becomes 10 and -370 becomes -10 before
	/// Mathf.Clamp applies min and max.
	/// </summary>
	public static float ClampAngle (float angle,float min,float max) {
		angle = angle % 360;
		if ((angle >= -360F) && (angle <= 360F)) {
			if (angle < -360F) {
				angle += 360F;
			}
			if (angle > 360F) {
				angle -= 360F;
			}			
		}
		return Mathf.Clamp (angle, min, max);
	}

}
