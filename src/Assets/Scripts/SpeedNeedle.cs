/*
 * Drives a speedometer needle and its label from the speed of TrainSelfControll.instance. The
 * needle eases toward its target angle about its forward axis, and the label shows the speed as a
 * whole number.
 */
using UnityEngine;

public class SpeedNeedle : MonoBehaviour {

	Quaternion originalRotation;
		
	public float min = 0.0f;
	public float max;
	
	public float rotValue;

	public TextMesh SpeedText;

	public TrainSelfControll Scon;

	// Use this for initialization
	void Start () {

		Scon = TrainSelfControll.instance;
		originalRotation = transform.localRotation;
	}
	
	// Update is called once per frame
	void Update () {

		// Speed maps straight onto the dial, with 300 as full scale: with min 0, max 270 and
		// CurSpeed 150, rotValue is 135.
		rotValue = (max - min) * (Scon.CurSpeed / 300);

		rotValue = ClampAngle (rotValue, min, max);		
		Quaternion xQuaternion = Quaternion.AngleAxis (rotValue, Vector3.forward);		
		transform.localRotation = Quaternion.Slerp(transform.localRotation, originalRotation * xQuaternion, 0.1f*Time.smoothDeltaTime*60 / Time.timeScale);

		// Within 1 of MaxSpeed the label shows MaxSpeed, so with MaxSpeed 120 a speed of 119.5
		// reads 120 rather than 119.
		if(Scon.CurSpeed < Scon.MaxSpeed - 1){
			SpeedText.text = ((int)Scon.CurSpeed).ToString();
	
		}else{

		
			SpeedText.text = ((int)Scon.MaxSpeed).ToString();
		
		}
	}

	public float ClampAngle(float angle, float min, float max) {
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
