/*
 * After startTimer, counts the time limit down in scaled time and shows minutes with rounded-up
 * seconds (61.2 left shows 1:02). It calls TimeOut once at zero, and stops for good if the level
 * completes.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
	float timeLeft;
	bool counting;

	public void startTimer(int seconds)
	{
		timeLeft = seconds;
		counting = true;
	}

	void Update()
	{
		TrainController controller = TrainController.instance;
		if (!counting || controller.State == Gamestate.LevelCompleted)
		{
			counting = false;
			return;
		}
		timeLeft = Mathf.Max(timeLeft - Time.deltaTime, 0);
		int seconds = -Mathf.FloorToInt(-timeLeft);
		controller.TimerText.text = seconds / 60 + ":" + (seconds % 60).ToString("00");
		if (timeLeft == 0)
		{
			counting = false;
			controller.TimeOut();
		}
	}
}
