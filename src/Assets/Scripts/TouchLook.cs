using UnityEngine;

// Look around by touch: a drag turns the look-around camera of the view that is on, by that frame's drag as a fraction of the screen.
public class TouchLook : MonoBehaviour
{
	Vector3 lastPosition;

	void Update()
	{
		Vector3 drag = Vector3.zero;
		if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
			drag = Input.mousePosition - lastPosition;
		lastPosition = Input.mousePosition;
		TrainController controller = TrainController.instance;
		foreach (SmoothMouseLook look in controller.TrainOnTrack.GetComponentsInChildren<SmoothMouseLook>(true))
		{
			bool on = look.myView == controller.CurCamView;
			look.offsetX = on ? drag.x / Screen.width : 0;
			look.offsetY = on ? drag.y / Screen.height : 0;
		}
	}
}
