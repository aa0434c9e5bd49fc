using UnityEngine;

public class RotateUI : MonoBehaviour {

	public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Spins in place about its forward axis by speed degrees each frame.
		transform.RotateAround(transform.position, transform.forward, speed);
	
	}
}
