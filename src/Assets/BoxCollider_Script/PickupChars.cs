using UnityEngine;

// The passengers at the start platform: they walk forward while the start shot runs, and are hidden when it hands over.
public class PickupChars : MonoBehaviour
{
	public float Speed = 1.5f;
	bool moving;

	void StartMove()
	{
		moving = true;
	}

	void Update()
	{
		if (moving)
			transform.position += transform.forward * Speed * Time.deltaTime;
	}

	void HideThem()
	{
		gameObject.SetActive(false);
	}
}
