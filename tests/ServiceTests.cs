/*
 * Covers the shared services: the one background music manager kept across scene loads,
 * collected-object counts in PlayerPrefs, achievements from total money, and the Play Games
 * screens and saved-game snapshot. Tests call GSConfig directly and inspect the static sign-in
 * flag, achievements, scores and snapshots recorded on PlayGameServices.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ServiceTests
{
	[Fact]
	public void OneMusicManagerIsKeptAcrossScenesAndPlaysTheGamesSounds()
	{
		Play.Fresh();
		Play.Map();
		BGSoundManager music = BGSoundManager.instance;
		Assert.True(music.Sources[0].isPlaying);
		TrainController train = Play.Boarded();
		Assert.Same(music, BGSoundManager.instance);
		// After Boarded changes scene, exactly one BGSoundManager exists and it is the same
		// instance, while its music source is stopped during play.
		Assert.Single(Object.FindObjectsOfType(typeof(BGSoundManager)));
		Assert.False(music.Sources[0].isPlaying);
		// Source 0 carries music such as WinMusic, and source 1 carries effects such as Horn and
		// Click.
		train.HornSound();
		Assert.Equal("Horn", music.Sources[1].clip.name);
		Assert.False(TrainSound.instance.GetComponent<AudioSource>().isPlaying);
		// The train sound starts only after the accelerator is raised and a little time passes.
		train.AccelSlider.value = 1;
		Host.Run(0.1f);
		Assert.True(TrainSound.instance.GetComponent<AudioSource>().isPlaying);
		train.LevelCompleted();
		Host.Frame();
		Assert.Equal("WinMusic", music.Sources[0].clip.name);
		GameObject.Find("Next").GetComponent<ButtonSound>().OnPointerClick(new PointerEventData());
		Assert.Equal("Click", music.Sources[1].clip.name);
		Assert.True(music.Sources[1].isPlaying);
	}

	[Fact]
	public void CollectedCountsAreSavedFirstThenRestored()
	{
		Play.Fresh();
		// An 18-slot list is written out on the first map load. The second load reads the saved
		// pair back into objCollectList, which then has two entries.
		GSConfig.objCollectList = new int[18];
		Play.Map();
		Assert.Equal(18, PlayerPrefsX.GetIntArray("objCollectedCount").Length);
		PlayerPrefsX.SetIntArray("objCollectedCount", new[] { 4, 2 });
		Play.Map();
		Assert.Equal(new[] { 4, 2 }, GSConfig.objCollectList);
	}

	[Fact]
	public void AchievementsAreUnlockedByTotalMoney()
	{
		Play.Fresh();
		PlayGameServices.achievements.Clear();
		// 60000 is enough for all three achievements.
		PlayerPrefs.SetInt("TotalMoney", 60000);
		GSConfig.CheckAchievments();
		Assert.Equal(new[] { GSConfig.ACH_1, GSConfig.ACH_2, GSConfig.ACH_3 }, PlayGameServices.achievements.OrderBy(a => a));
	}

	[Fact]
	public void PlayGamesScreensSignInFirstWhenSignedOut()
	{
		Play.Fresh();
		System.Action[] screens = { GSConfig.ShowAchievements, GSConfig.ShowLeaderBoard, GSConfig.ShowSavedGames };
		foreach (System.Action show in screens)
		{
			// While signed out, each screen call only signs in and sets its ShowOnSignIn flag.
			// Once signed in, the same calls open the screens and clear the flags.
			PlayGameServices.signedIn = false;
			show();
			Assert.True(PlayGameServices.isSignedIn());
		}
		Assert.True(GameConfigs2015.ShowAchievementsOnSignIn && GameConfigs2015.ShowLeaderBoardsOnSignIn && GameConfigs2015.ShowSavedGamessOnSignIn);
		Assert.False(Play.Logged("PlayGameServices: show"));
		foreach (System.Action show in screens) show();
		Assert.False(GameConfigs2015.ShowAchievementsOnSignIn || GameConfigs2015.ShowLeaderBoardsOnSignIn || GameConfigs2015.ShowSavedGamessOnSignIn);
		Assert.True(Play.Logged("showAchievements") && Play.Logged("showLeaderboard " + GSConfig.LeaderBoardID) && Play.Logged("loadSnapshot trainsimSavedKey"));
		// The snapshot under trainsimSavedKey is UTF-8 text of three values joined by underscores,
		// here 1_250_1 with totalCoins at 250.
		PlayerPrefs.SetInt("totalCoins", 250);
		GSConfig.SaveMyDataSavedGames();
		Assert.Equal("1_250_1", System.Text.Encoding.UTF8.GetString(PlayGameServices.snapshots["trainsimSavedKey"]));
	}
}
