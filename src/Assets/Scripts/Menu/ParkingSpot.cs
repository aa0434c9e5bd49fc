/*
 * A station trigger that reports an arrival only for the collider named EngineCollider.
 */
using UnityEngine;

public class ParkingSpot : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
	{
		if (col.name == "EngineCollider")
		{
			TrainController.instance.StationArrived(this);
		}
	}
}
