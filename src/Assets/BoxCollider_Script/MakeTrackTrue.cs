/*
 * At start, turns on OldTrackLeft's mesh collider and turns off NewTrackLeft's.
 */
using UnityEngine;

public class MakeTrackTrue : MonoBehaviour {

	public GameObject OldTrackLeft;
	public GameObject NewTrackLeft;


	void Start () {
		OldTrackLeft.gameObject.GetComponent<MeshCollider>().enabled = true;
		NewTrackLeft.gameObject.GetComponent<MeshCollider>().enabled = false;

	}
	

	void Update () {
	
	}
}
