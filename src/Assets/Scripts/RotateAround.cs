using UnityEngine;

public class RotateAround : MonoBehaviour {

	public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Turns speed degrees each frame about its own right axis, spinning in place.
		transform.RotateAround(transform.position, transform.right, speed);

	}
}
