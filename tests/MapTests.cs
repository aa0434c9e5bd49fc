/*
 * Drives the level-selection map, its objective pop-up, free gift, level-unlock purchase and the
 * Loading scene through Play and Host, and checks what a player would see. Each test calls
 * Play.Fresh first, which resets the host and stores IsgameStarted and SelTrain 1. It then seeds
 * saved progress such as LevelsUnlocked or StarsSaved before Play.Map loads the LevelSelection
 * scene and runs one frame, so the map starts from those values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
	[Fact]
	public void MapOpensUnlockedLevelsWithStarsAndPopsUpTheObjective()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("LevelsUnlocked", 3);
		// The saved star array is padded with zeros to 50 entries. Only the first two levels have
		// stars, 3 and 1, which the star checks below read back.
		PlayerPrefsX.SetIntArray("StarsSaved", new[] { 3, 1 }.Concat(new int[48]).ToArray());
		LevelSelection map = Play.Map();
		LevelButton[] buttons = map.LevelContainer.GetComponentsInChildren<LevelButton>();
		// With LevelsUnlocked at 3, the first three buttons report unlocked and the fourth shows
		// its lock.
		Assert.Equal(new[] { true, true, true, false }, buttons.Take(4).Select(b => b.unLocked));
		Assert.Equal(new[] { true, true, true }, buttons[0].Stars.Select(s => s.activeSelf));
		Assert.Equal(new[] { true, false, false }, buttons[1].Stars.Select(s => s.activeSelf));
		Assert.True(buttons[3].Lock.activeSelf);
		// After running 2.5, the train sits on the third path point, index 2, and the objective
		// pop-up has opened with the level 3 text.
		Host.Run(2.5f);
		Assert.Equal(map.PathtoGo[2].position, map.Train.transform.position);
		Assert.True(map.Objective.activeSelf);
		Assert.StartsWith("第3关: 在300秒内停靠2", Play.Find<ObjectivePopUp>("Objective").ObjectiveText.text);
	}

	[Fact]
	public void DragScrollsWithinBoundsAndTapOnOpenLevelShowsItsObjective()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("LevelsUnlocked", 2);
		LevelSelection map = Play.Map();
		// Presses at x 100 without releasing, then moves the held pointer to x 1200 so the map is
		// dragged. After release the camera settles at x 1.6, within its scroll bounds.
		Play.Tap(100, 400, false);
		Input.mousePosition = new Vector3(1200, 400, 0);
		Host.Run(3);
		Input.SetMouseButton(0, false);
		Host.Run(3);
		Assert.Equal(1.6f, map.MyCam.transform.position.x, 3);
		// A tap at x 833 lands on level 2, which is unlocked, so that level becomes LevelSelected
		// and its objective shows.
		Play.Tap(833, 400);
		Assert.Equal(2, LevelSelection.LevelSelected);
		Assert.StartsWith("第2关", map.Objective.GetComponent<ObjectivePopUp>().ObjectiveText.text);
		map.Objective.SetActive(false);
		// The tap at x 1027 must not reopen the pop-up that was just hidden.
		Play.Tap(1027, 400);
		Assert.False(map.Objective.activeSelf);
	}

	[Fact]
	public void BrowsingStaysWithinTheTwentyLevelsAndButtonsLeaveTheMap()
	{
		Play.Fresh();
		LevelSelection map = Play.Map();
		// Goleft on level 1 keeps index at 1, and 25 GoRight calls stop at 20, so browsing stays
		// within levels 1 to 20.
		map.Goleft();
		Assert.Equal(1, map.index);
		for (int i = 0; i < 25; i++) map.GoRight();
		Assert.Equal(20, map.index);
		Assert.StartsWith("第20关", map.Objective.GetComponent<ObjectivePopUp>().ObjectiveText.text);
		// Back and GotoLevl change scene only after a frame. GotoLevl passes through Loading with
		// LevelToGO set to "Level" plus the number.
		map.Back();
		Host.Frame();
		Assert.Equal("TrainSelection", Application.loadedLevelName);
		Play.Map().GotoLevl(7);
		Host.Frame();
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("Level7", Loading.LevelToGO);
		// With 21 unlocked, one past the last level, the map still opens on level 20 and marks its
		// button unlocked.
		PlayerPrefs.SetInt("LevelsUnlocked", 21);
		map = Play.Map();
		Assert.StartsWith("第20关", map.Objective.GetComponent<ObjectivePopUp>().ObjectiveText.text);
		Host.Run(2.5f);
		Assert.True(map.AllLevels[19].GetComponent<LevelButton>().unLocked);
		Assert.Equal(map.PathtoGo[2].position, map.Train.transform.position);
	}

	[Fact]
	public void FreeGiftShowsOnceWonAndUnlockPurchaseIsNotPaid()
	{
		Play.Fresh();
		LevelSelection map = Play.Map();
		Host.Run(10);
		Assert.False(map.FreeGift.activeSelf);
		// The gift stays hidden after 10 and appears after a further 300. Claiming it adds 500 to
		// a zero TotalMoney and hides the gift.
		Host.Run(300, 1);
		Assert.True(map.FreeGift.activeSelf);
		Assert.False(FreeGiftCountDown.FreeGiftWon);
		map.ClaimFreeGift();
		Assert.Equal(500, PlayerPrefs.GetInt("TotalMoney"));
		Assert.False(map.FreeGift.activeSelf);
		// The unlock purchase only asks the store for the seventh SKU, so LevelsUnlocked stays 1.
		map.BuyLevelUnlock();
		Assert.Equal(InAppPurchaseManager.allSkus[6], GoogleIAB.asked.Last());
		Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void LoadingFillsTheBarThenLoadsTheChosenLevel()
	{
		Play.Fresh();
		Play.Map().GotoLevl(1);
		Host.Frame();
		// Loading shows a tip and fills its bar. Once the fill reaches 1 within 5, one more frame
		// loads Level1.
		Image bar = Play.One<Loading>().Bar;
		Text tip = Play.One<Loading>().infotext;
		Assert.StartsWith("小贴士", tip.text);
		Assert.True(Host.RunUntil(() => bar.fillAmount >= 1, 5));
		Host.Frame();
		Assert.Equal("Level1", Application.loadedLevelName);
	}
}
