/*
 * Drives a rigidbody train by applying torque around its local x axis in FixedUpdate. Player
 * trains read braking and Accel from the TrainController on "GameManager." Custom AI trains apply
 * a fixed torque of 10 with set mass and drag. Braking raises mass and slowly raises drag, while
 * accelerating scales torque by power and lowers drag. The public freeze methods let other code
 * stop the train or release it.
 */
using UnityEngine;

public class MoveTrain : MonoBehaviour {

	public float TrainSpeed;
	public bool TempBoolForSpeed; 
	public bool TempBoolForSpeed2; 
	public bool TempBoolForSpeed3; 
	private TrainController Controller;
	public TrainSelfControll Scont;
	public int power = 80;
	public bool CanDrive;
	public bool isCustomAI;
	private Rigidbody rb;
	
	
	void Start () {
		
	
	
	power = 80;
	// Trains with SelTrain below 3 get half the power, 40 instead of 80.
	if (PlayerPrefs.GetInt ("SelTrain") < 3) {
			power=40;
			Debug.Log("Power"+power);
		}
		if (!isCustomAI) {
			Controller = GameObject.Find ("GameManager").GetComponent<TrainController> ();
		}
		rb = GetComponent<Rigidbody> ();
		TempBoolForSpeed=true;
		TempBoolForSpeed2=false;
		TempBoolForSpeed3=false;
		GetComponent<Rigidbody>().maxAngularVelocity  = 50;


		GetComponent<Rigidbody>().angularDrag=0.8f;
		Physics.IgnoreLayerCollision(0,8,true);
		Physics.IgnoreLayerCollision(8,8,false);
		Physics.IgnoreLayerCollision(8,10,true);
		
		Physics.IgnoreLayerCollision(0,10,true);
		Physics.IgnoreLayerCollision(10,10,false);
		vSliderRam.TrainSpeedValue = 0;
		

	}
	/// <summary>
	/// High drag slows the train without zeroing its velocity or changing its constraints.
	/// </summary>
	public void LimitedFreez(){
		rb = GetComponent<Rigidbody> ();
		rb.drag=10;
		rb.angularDrag=10;
	}

	/// <summary>
	/// Zeroes motion and locks rotation on all three axes but leaves position free; unFreezTrain
	/// removes every constraint.
	/// </summary>
	public void FreezTrain(){
		rb = GetComponent<Rigidbody> ();
		rb.velocity = new Vector3(0, 0, 0);
		rb.angularVelocity = new Vector3(0, 0, 0);
		rb.constraints = RigidbodyConstraints.FreezeRotationX| RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

	}

	public void unFreezTrain(){
		rb = GetComponent<Rigidbody> ();
		rb.constraints = RigidbodyConstraints.None;
	}
	
	
	void FixedUpdate () {
	
		if (!isCustomAI) {
			if (Controller.Breaking == true) {
				TrainSpeed = 0;
				GetComponent<Rigidbody> ().AddRelativeTorque (0, 0, 0);
				// Drag rises by 1.5 per second until it reaches 10, about 6.7 s starting from 0.
				if (GetComponent<Rigidbody> ().drag < 10) {
					GetComponent<Rigidbody> ().mass = 10;
					GetComponent<Rigidbody> ().drag += 1.5f * Time.deltaTime;
					TempBoolForSpeed = true;
					TempBoolForSpeed2 = false;
					TempBoolForSpeed3 = false;
				}
			} else {
				// With Accel 0.5 and power 80, torque is 40 and drag becomes 2*(2-0.9) = 2.2.
				// Accel 0 gives drag 4, and Accel 1 gives drag 0.
				TrainSpeed = Controller.Accel * power;
				if (rb.mass != .8f) {
					rb.mass = .8f;
				}
				if (Controller.Accel == 1) {
					rb.drag = 0.0f;
				} else if (rb.drag != 2f * (2f - 1.9f * Controller.Accel)) {
					rb.drag = 2f * (2f - 1.8f * Controller.Accel);
				}
			}

			// Torque is applied only when not braking, below Scont.MaxSpeed, and with CanDrive
			// set.
			if (!Controller.Breaking && Scont.CurSpeed<Scont.MaxSpeed  && CanDrive) {
				GetComponent<Rigidbody> ().AddRelativeTorque (TrainSpeed, 0, 0);
			}
		} 
			else {
			// Custom AI trains get this torque on every physics step, whatever their speed or
			// CanDrive.
			TrainSpeed=10;
			GetComponent<Rigidbody> ().mass = 1.5f;
			GetComponent<Rigidbody> ().drag = 1;
				GetComponent<Rigidbody> ().AddRelativeTorque (TrainSpeed, 0, 0);
		}

	}
}
