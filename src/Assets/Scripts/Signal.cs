/*
 * Switches a signal between stop and go. Each call swaps the red and green light objects, toggles
 * the fine trigger and tweens the gate's z rotation over five seconds, to 0 on stop and 90 on go.
 */
using UnityEngine;

public class Signal : MonoBehaviour {

	public GameObject RedLight;
	public GameObject GreenLight;
	public GameObject FineTrigger;
	public GameObject Gate;

	void Start(){

		RedLight.SetActive(false);

	}

	public void Stop(){

		RedLight.SetActive(true);
		GreenLight.SetActive(false);

		FineTrigger.SetActive(true);

		iTween.RotateTo(Gate, iTween.Hash("z", 0, "time", 5, "delay", 0));

	}

	public void Go(){

		RedLight.SetActive(false);
		GreenLight.SetActive(true);
		FineTrigger.SetActive(false);

		iTween.RotateTo(Gate, iTween.Hash("z", 90, "time", 5, "delay", 0));
	}

}
