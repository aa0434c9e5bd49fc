/*
 * Checks the fail and level-complete screens reached from a running level: their messages,
 * buttons, music, rewards, saved stars and unlocks, and their calls to the store, rating, sharing,
 * ads and Play Games. Fail invokes a TrainController failure method by name. Complete sets the XP
 * and calls LevelCompleted. Each then runs one frame before reading the first screen component of
 * its type found in the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
	static LevelFail Fail(string how)
	{
		Play.Fresh();
		TrainController train = Play.Level(1);
		// GetMethod with a name alone finds a public method. Because Invoke passes null arguments,
		// how must name a parameterless TrainController method such as Crashed or WrongStation.
		typeof(TrainController).GetMethod(how).Invoke(train, null);
		Host.Frame();
		return Play.One<LevelFail>();
	}

	static LevelComplete Complete(int level, int xp)
	{
		// Unlike Fail, this helper does not reset, so callers run Play.Fresh first, and any
		// PlayerPrefs they set carry into the level.
		TrainController train = Play.Level(level);
		train.updateXP(xp);
		train.LevelCompleted();
		Host.Frame();
		return Play.One<LevelComplete>();
	}

	[Fact]
	public void TimeRunningOutOpensTheFailScreen()
	{
		Play.Fresh();
		TrainController train = Play.Level(1);
		// Level 1 allows 240: after 238 the timer reads 0:02 and the level still runs, and three
		// more push it past zero into the fail screen.
		Host.Run(238, 1);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal("0:02", train.TimerText.text);
		Host.Run(3, 1);
		LevelFail fail = Play.One<LevelFail>();
		Assert.Equal("时间到", fail.msg.text);
		Assert.Equal("在时间用完之前到达目的地", fail.msg2.text);
		Assert.True(Play.Logged("任务失败"));
		// Only the first two of the four fail buttons are shown.
		Assert.Equal(new[] { true, true, false, false }, fail.AllButtons.Select(b => b.activeSelf));
		Assert.Equal("FailMusic", BGSoundManager.instance.Sources[0].clip.name);
	}

	[Theory]
	[InlineData("Crashed", "失事", "小心驾驶")]
	[InlineData("WrongStation", "走错站台", "到达正确的目的地")]
	public void EachFailShowsItsMessage(string how, string message, string hint)
	{
		LevelFail fail = Fail(how);
		Assert.Equal(message, fail.msg.text);
		Assert.Equal(hint, fail.msg2.text);
	}

	[Fact]
	public void FailScreenRetriesGoesHomeAndUnlockingIsNotPaid()
	{
		LevelFail fail = Fail("Crashed");
		// The unlock only asks for the seventh SKU and leaves LevelsUnlocked at 1.
		fail.unlockAllLevels();
		Assert.Equal(InAppPurchaseManager.allSkus[6], GoogleIAB.asked.Last());
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked"));
		// Retry sets LevelToGO to the same level and reaches it through Loading.
		fail.Retry();
		Assert.Equal("Level1", Loading.LevelToGO);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Level1", 5));
		Fail("Crashed").GoHome();
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void RetryAfterTheTutorialGoesToTheMenuAndMarksTheGameStarted()
	{
		// Without IsgameStarted the tutorial Level0 is loaded directly. Retrying its timeout goes
		// to Menu and stores that key.
		Play.Fresh(false);
		Host.Load("Level0");
		Host.Frame();
		TrainController.instance.TimeOut();
		Host.Frame();
		Play.One<LevelFail>().Retry();
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(PlayerPrefs.HasKey("IsgameStarted"));
	}

	[Fact]
	public void LevelCompleteRewardsUnlocksAndShowsTheStarsOneByOne()
	{
		Play.Fresh();
		// From 9500, level 1 with 300 XP earns 3 stars and 1000, giving 10500. It also unlocks
		// level 2, posts 1000 to the leaderboard and grants the first achievement.
		PlayerPrefs.SetInt("TotalMoney", 9500);
		LevelComplete done = Complete(1, 300);
		Assert.Equal(10500, PlayerPrefs.GetInt("TotalMoney"));
		Assert.Equal(": 1000", done.RewardText.text);
		Assert.Equal(": 300", done.XPText.text);
		Assert.Equal(3, PlayerPrefsX.GetIntArray("StarsSaved")[0]);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
		Assert.Equal(1000, Prime31.PlayGameServices.scores[GSConfig.LeaderBoardID]);
		Assert.Contains(GSConfig.ACH_1, Prime31.PlayGameServices.achievements);
		// Stars appear one at a time: one after 0.6, all three after 1.2.
		Host.Run(0.6f);
		Assert.Equal(new[] { true, false, false }, done.Stars.Select(s => s.activeSelf));
		Host.Run(0.6f);
		Assert.Equal(new[] { true, true, true }, done.Stars.Select(s => s.activeSelf));
	}

	/// <summary>
	/// These XP values give 0 to 3 stars and rewards of 333, 500, 750 and 1000. The saved stars
	/// never fall below the 2 stored beforehand.
	/// </summary>
	[Theory]
	[InlineData(0, 0, 333)]
	[InlineData(100, 1, 500)]
	[InlineData(250, 2, 750)]
	[InlineData(900, 3, 1000)]
	public void RewardFollowsTheStarsFromXP(int xp, int stars, int reward)
	{
		Play.Fresh();
		PlayerPrefsX.SetIntArray("StarsSaved", new[] { 2 }.Concat(new int[49]).ToArray());
		Complete(1, xp);
		Assert.Equal(stars, TrainController.instance.LevelStars);
		Assert.Equal(reward, PlayerPrefs.GetInt("TotalMoney"));
		Assert.Equal(System.Math.Max(stars, 2), PlayerPrefsX.GetIntArray("StarsSaved")[0]);
	}

	[Fact]
	public void LevelCompleteButtons()
	{
		Play.Fresh();
		LevelComplete done = Complete(1, 0);
		int money = PlayerPrefs.GetInt("TotalMoney");
		// CloseFreeGift and Rate together add 1500 coins. Rate also opens the store page and shows
		// a toast.
		done.CloseFreeGift();
		done.Rate();
		Assert.Equal(money + 1500, PlayerPrefs.GetInt("TotalMoney"));
		Assert.True(Play.Logged("OpenURL: market://details?id=com.example.trainapp") && Play.Logged("jarToast"));
		done.Share();
		Assert.True(Play.Logged("ShareLevelCompleteNormal"));
		done.UnlockALlTrains();
		Assert.Equal(InAppPurchaseManager.allSkus[7], GoogleIAB.asked.Last());
		// Two ShowAd calls leave showAdType where it started, and the log records the runActions
		// call and a video ad.
		bool video = TrainController.showAdType;
		done.ShowAd();
		done.ShowAd();
		Assert.Equal(video, TrainController.showAdType);
		Assert.True(Play.Logged("runActions 2 2") && Play.Logged("Advertisement: Show video"));
		done.NextLevel();
		Assert.Equal("TrainSelection", Application.loadedLevelName);
		Complete(1, 0).GoHome();
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void NextLevelAsksForARatingOnceAtLevelTen()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("LevelsUnlocked", 10);
		// At level 10 the first NextLevel opens the rate panel, and CloseRate then leaves for
		// TrainSelection. LevelsUnlocked is reset because the completion raised it. A second
		// completion of level 10 goes straight on, so the prompt shows once.
		LevelComplete done = Complete(10, 0);
		done.NextLevel();
		Assert.True(done.RatePanel.activeSelf);
		done.CloseRate();
		Assert.Equal("TrainSelection", Application.loadedLevelName);
		PlayerPrefs.SetInt("LevelsUnlocked", 10);
		Complete(10, 0).NextLevel();
		Assert.Equal("TrainSelection", Application.loadedLevelName);
	}
}
