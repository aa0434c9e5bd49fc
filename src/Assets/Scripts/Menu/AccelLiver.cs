using UnityEngine;

// The accelerator lever in the cab: in the driver's view, dragging it up or down sets the train's accelerator.
public class AccelLiver : MonoBehaviour
{
	public float DragHeight = 300;
	public float MaxAngle = 60;
	float value;
	float startValue;
	float startY;

	void Awake()
	{
		if (TrainController.instance)
			TrainController.instance.AccelLiver = this;
	}

	public void RepositionLiver()
	{
		SetLever(TrainController.instance.Accel);
		enabled = true;
	}

	void SetLever(float accel)
	{
		value = Mathf.Clamp01(accel);
		transform.localRotation = Quaternion.Euler(-MaxAngle * value, 0, 0);
	}

	void Update()
	{
		if (Time.timeScale <= 0)
			return;
		if (Input.GetMouseButtonDown(0))
		{
			startY = Input.mousePosition.y;
			startValue = value;
		}
		if (Input.GetMouseButton(0))
		{
			SetLever(startValue + (Input.mousePosition.y - startY) / DragHeight);
			TrainController.instance.AccelSlider.value = value;
		}
	}
}
