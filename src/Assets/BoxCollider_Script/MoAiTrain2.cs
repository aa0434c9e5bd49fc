/*
 * Deactivates the assigned ThisTrainObj when this component starts.
 */
using UnityEngine;

public class MoAiTrain2 : MonoBehaviour {

	public GameObject ThisTrainObj;


	void Start () {
	ThisTrainObj.gameObject.SetActive(false);	

	}
	

	void Update () {
	
	}
}
