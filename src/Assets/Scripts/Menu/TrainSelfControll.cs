/*
 * Holds a train's top speed, engine body and doors. CurSpeed turns metres per second into km/h.
 * OpenAllDoors hides the doors, and after BoardTime seconds Boarded lets TrainController close
 * them and shows the door button.
 */
using UnityEngine;

public class TrainSelfControll : MonoBehaviour
{
	public static TrainSelfControll instance;
	public float MaxSpeed;
	public float BoardTime = 3;
	public Rigidbody engineRb;
	public GameObject AccelHint;
	public GameObject[] Doors;

	public float CurSpeed
	{
		get { return engineRb.velocity.magnitude * 3.6f; }
	}

	void Awake()
	{
		instance = this;
	}

	public void AccelHelper3D(bool show)
	{
		AccelHint.SetActive(show);
	}

	public void OpenAllDoors()
	{
		SetDoors(false);
		Invoke("Boarded", BoardTime);
	}

	public void CloseAllDoors()
	{
		SetDoors(true);
	}

	void SetDoors(bool shut)
	{
		foreach (GameObject door in Doors)
		{
			door.SetActive(shut);
		}
	}

	void Boarded()
	{
		TrainController.instance.DoorCanbeClosed = true;
		TrainController.instance.ShowDoorButton();
	}
}
