// Stand-ins for the phone services the game calls (Play Games, billing, ads, promotions, sharing): they log what they would show, keep what they are given, and never take payment.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public enum GPGSnapshotConflictPolicy { MostRecentlyModified }

	public static class PlayGameServices
	{
		public static bool signedIn;
		public static HashSet<string> achievements = new HashSet<string>();
		public static Dictionary<string, long> scores = new Dictionary<string, long>();
		public static Dictionary<string, byte[]> snapshots = new Dictionary<string, byte[]>();

		static void Log(string s) => Debug.Log("PlayGameServices: " + s);
		public static bool isSignedIn() => signedIn;
		/// <summary>
		/// Here sign-in succeeds at once, with no prompt and no failure, unlike the Prime31 Play
		/// Games plug-in, which signs in asynchronously and can fail.
		/// </summary>
		public static void authenticate() { signedIn = true; Log("signed in"); }
		public static void unlockAchievement(string id, bool showsCompletionNotification) { achievements.Add(id); Log("unlockAchievement " + id); }
		public static void showAchievements() => Log("showAchievements");
		public static void showLeaderboard(string id) => Log("showLeaderboard " + id);
		public static void submitScore(string leaderboardId, long score, string scoreTag) { scores[leaderboardId] = score; Log("submitScore " + leaderboardId + " " + score); }
		public static void showSnapshotList(int maxSavedGamesToShow, string title, bool allowAddButton, bool allowDelete) => Log("showSnapshotList " + title);
		public static void loadSnapshot(string name) => Log("loadSnapshot " + name + (snapshots.ContainsKey(name) ? "" : " (none saved)"));
		public static void saveSnapshot(string name, bool createIfMissing, byte[] data, string description, GPGSnapshotConflictPolicy policy)
		{
			if (!createIfMissing && !snapshots.ContainsKey(name)) return;
			snapshots[name] = data;
			Log("saveSnapshot " + name + ": " + description);
		}
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>
	/// ShowOptions has no members here, unlike Unity Ads, whose ShowOptions carries a result
	/// callback, so no caller hears how an ad ended.
	/// </summary>
	public class ShowOptions { }

	public static class Advertisement
	{
		public static void Show(string zoneId, ShowOptions options) => Debug.Log("Advertisement: Show " + zoneId);
	}
}

public static class GoogleIAB
{
	public static List<string> asked = new List<string>();

	public static void purchaseProduct(string sku)
	{
		asked.Add(sku);
		Debug.Log("GoogleIAB: purchaseProduct " + sku + " (not paid, nothing granted)");
	}
}

public static class InAppPurchaseManager
{
	public static string[] allSkus = { "com.example.trainapp.coins1", "com.example.trainapp.coins2", "com.example.trainapp.coins3", "com.example.trainapp.coins4", "com.example.trainapp.coins5", "com.example.trainapp.coins6", "com.example.trainapp.unlocklevels", "com.example.trainapp.unlocktrains" };
}

public static class GGManager
{
	public static void showAD(int id) => Debug.Log("GGManager: showAD " + id);
	public static void showBanner(bool show) => Debug.Log("GGManager: showBanner " + show);
}

public class gameConfigs : MonoBehaviour
{
	public static gameConfigs mee = new gameConfigs();
	public const int INGAME_page = 1, LEVELFAIL_page = 2;
	public static bool ForMobile = true;

	public void runActions(int page, int count) => Debug.Log("gameConfigs: runActions " + page + " " + count);
	public void jarToast(string text) => Debug.Log("gameConfigs: jarToast " + text);
}

public class PlusButtonsAPIExample : MonoBehaviour
{
	public static PlusButtonsAPIExample mee = new PlusButtonsAPIExample();

	public void HideButtons() => Debug.Log("PlusButtonsAPIExample: HideButtons");
}

public class FBMainMenu
{
	public static FBMainMenu Instance = new FBMainMenu();

	public void ShareLevelCompleteNormal() => Debug.Log("FBMainMenu: ShareLevelCompleteNormal");
}
