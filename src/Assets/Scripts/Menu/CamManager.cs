/*
 * Runs a player train's cameras. When the action camera starts active, Start broadcasts
 * FreezTrain, plays the first path animation from its beginning, hides the driving UI, and after
 * ShotTime seconds has TrainController show the door button.
 */
using UnityEngine;

public class CamManager : MonoBehaviour
{
	public static CamManager instance;
	public CameraPathAnimator[] ActionCamAnim;
	public GameObject ActionCamera;
	public float ShotTime = 3;

	void Awake()
	{
		instance = this;
	}

	// The opening: a train that starts with its action camera on boards at its start platform, as at a stop.
	void Start()
	{
		if (ActionCamera.activeSelf)
		{
			gameObject.BroadcastMessage("FreezTrain");
			ActionCamAnim[0].Seek(0);
			ActionCamAnim[0].Play();
			PickupAction();
		}
	}

	public void SetCam()
	{
		foreach (SmoothMouseLook cam in GetComponentsInChildren<SmoothMouseLook>(true))
		{
			// Only the camera whose view equals CurCamView stays on; passing true also finds
			// cameras that are inactive.
			cam.gameObject.SetActive(cam.myView == TrainController.instance.CurCamView);
		}
	}

	public void PickupAction()
	{
		DropAction();
		Invoke("ShotOver", ShotTime);
	}

	public void DropAction()
	{
		TrainController.instance.HideUI();
		TrainController.instance.UIControlles.SetActive(false);
		ActionCamera.SetActive(true);
	}

	void ShotOver()
	{
		TrainController.instance.ShowDoorButton();
	}

	public void FinishAction()
	{
		ActionCamera.SetActive(false);
	}
}
