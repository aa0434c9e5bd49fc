using UnityEngine;

public class Status : MonoBehaviour {
	public bool Active;
	// Use this for initialization
	void Start () {
		// Every Status is marked active once it starts.
		Active = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
