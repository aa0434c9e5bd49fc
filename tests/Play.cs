using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the engine stand-in with the example's scenes, as a player would.
public static class Play
{
	public static void Fresh(bool playedBefore = true)
	{
		Host.Reset();
		Scenes.Register();
		// A first run keeps neither IsgameStarted nor SelTrain.
		if (!playedBefore) return;
		PlayerPrefs.SetString("IsgameStarted", "true");
		PlayerPrefs.SetInt("SelTrain", 1);
	}

	public static LevelSelection Map()
	{
		Host.Load("LevelSelection");
		Host.Frame();
		return One<LevelSelection>();
	}

	// Chooses the level on the map and waits through Loading until it has started.
	public static TrainController Level(int level)
	{
		Map().GotoLevl(level);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Level" + level, 10));
		Host.Frame();
		return TrainController.instance;
	}

	// At the first platform: the shot, the doors opened and closed, the controls back.
	public static TrainController Boarded(int level = 1)
	{
		TrainController train = Level(level);
		Door(train);
		Door(train);
		// The controls return within 3 s of the doors closing.
		Assert.True(Host.RunUntil(() => train.UIControlles.activeSelf, 3));
		return train;
	}

	public static void Door(TrainController train)
	{
		Assert.True(Host.RunUntil(() => train.DoorButton.activeSelf, 10));
		train.DoorButtonAction();
	}

	public static void Tap(float x, float y, bool release = true)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetMouseButton(0, true);
		Host.Frame();
		if (!release) return;
		Input.SetMouseButton(0, false);
		Host.Frame();
	}

	public static bool Logged(string text) { return Debug.History.Any(l => l.Contains(text)); }

	/// <summary>
	/// Takes the first object found and throws if there is none.
	/// </summary>
	public static T One<T>() where T : Object { return (T)Object.FindObjectsOfType(typeof(T))[0]; }

	public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
}
