using UnityEngine;

// The start: the host's part. It builds the scenes in code, loads the level map and plays level 1 as a player
// who has played before (the tutorial run and the train selection screen left "IsgameStarted" and "SelTrain").
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		PlayerPrefs.SetString("IsgameStarted", "true");
		PlayerPrefs.SetInt("SelTrain", 1);
		Host.Load("LevelSelection");
		Host.Run(2.5f);
		((LevelSelection)Object.FindObjectsOfType(typeof(LevelSelection))[0]).GotoLevl(1);
		Host.RunUntil(() => Application.loadedLevelName == "Level1", 10);
		TrainController train = TrainController.instance;
		for (int step = 0; step < 600 && Application.loadedLevelName == "Level1"; step++)
		{
			if (train.DoorButton.activeSelf)
				train.DoorButtonAction();
			else if (train.UIControlles.activeSelf && !train.inAction)
				train.AccelSlider.value = 1;
			Host.Run(0.5f);
		}
		Host.Run(2);
		Debug.Log("Played level 1: " + Application.loadedLevelName + ", total money " + PlayerPrefs.GetInt("TotalMoney"));
	}
}
