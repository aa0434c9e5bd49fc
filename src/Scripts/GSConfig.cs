/*
 * Holds Google Play Game Services settings and helpers as statics: achievement and leaderboard
 * IDs, a sign-in flag, and a collected-object counter array persisted through PlayerPrefsX. When
 * signed in, the static show methods open the achievements, leaderboard or saved-games UI;
 * otherwise they set the matching GameConfigs2015 flag and start authentication. CheckAchievments
 * unlocks money achievements from the stored TotalMoney. SaveMyDataSavedGames writes progress to a
 * cloud snapshot that ShowSavedGames later loads under the same key.
 */
using UnityEngine;

public class GSConfig : MonoBehaviour
{
    static GSConfig obj;

    public static string LeaderBoardID = "LEADERBOARD_ID_PLACEHOLDER";

    public static string ACH_1	 = "ACHIEVEMENT_1_ID_PLACEHOLDER";                 // 10000 money
    public static string ACH_2 = "ACHIEVEMENT_2_ID_PLACEHOLDER";                  // 30000 money
    public static string ACH_3 = "ACHIEVEMENT_3_ID_PLACEHOLDER";                  // 60000 money
    public static string ACH_4 = "ACHIEVEMENT_4_ID_PLACEHOLDER";                  // 80000 money
    public static string ACH_5 = "ACHIEVEMENT_5_ID_PLACEHOLDER";                  // 130000 money

    public static string[] Ach_all = { };
    public static bool isSignG = false;

    /// <summary>
    /// Eighteen counters, all zero by default; Start replaces them with the saved array when one
    /// exists.
    /// </summary>
    public static int[] objCollectList = new int[18];

    // unlocking achivements

    public static int[] UnlockAchievementLevel = new int[10] { 5, 10, 20, 40, 50, 75, 90, 101, 125, 150 };
    public static int[] UnlockAchievementPowerups = {50, 75, 50, 5, 75};
    public static int[] UnlockAchievementUseBoosters = { 1, 3, 4, 1, 4 };


    /// <summary>
    /// Each Awake overwrites obj, so it refers to the most recently awakened instance.
    /// </summary>
    void Awake()
    {
        obj = this;
    }

    void Start()
    {
        Debug.Log("------- GSCOnfig start::" + objCollectList.Length);
        print("------- GSCOnfig start 11::" + objCollectList.Length);
        // An empty stored array counts as no saved data; in that case the 18 default zeros are
        // written so that later reads find an array.
        if (PlayerPrefsX.GetIntArray("objCollectedCount").Length > 0)
        {
            Debug.Log("--GSConfig already have data");
            objCollectList = PlayerPrefsX.GetIntArray("objCollectedCount");
        }
        else
        {
            Debug.Log("--GSConfig don't have data");
            PlayerPrefsX.SetIntArray("objCollectedCount", objCollectList);
        }
         print("------- GSCOnfig start 22::" + objCollectList.Length);
    }

    void Update()
    {

    }

    void OnDisable()
    {
    }


    private void authenticationSucceededEvent(string param)
    {
        isSignG = true;
    }
	
    private void HandleAuthenticationFailedEvent(string param)
    {
		Debug.Log("Sign in failed GPG");
        isSignG = false;
    }

    /// <summary>
    /// Each threshold is checked on its own, so one call can unlock several achievements. With
    /// TotalMoney at 65000, ACH_1 to ACH_3 are unlocked while ACH_4 and ACH_5 are not. Nothing
    /// happens unless gameConfigs.ForMobile is set.
    /// </summary>
    public static void CheckAchievments()
	{
		if (gameConfigs.ForMobile)
		{
			if (PlayerPrefs.GetInt("TotalMoney") >= 10000)
			{
				Prime31.PlayGameServices.unlockAchievement(ACH_1,true);
			}
			if (PlayerPrefs.GetInt("TotalMoney") >= 30000)
			{
				Prime31.PlayGameServices.unlockAchievement(ACH_2,true);
			}
			if (PlayerPrefs.GetInt("TotalMoney") >= 60000)
			{
				Prime31.PlayGameServices.unlockAchievement(ACH_3,true);
			}
			if (PlayerPrefs.GetInt("TotalMoney") >= 80000)
			{
				Prime31.PlayGameServices.unlockAchievement(ACH_4,true);
			}
			if (PlayerPrefs.GetInt("TotalMoney") >= 130000)
			{
				Prime31.PlayGameServices.unlockAchievement(ACH_5,true);
			}
		}
	}

    /// <summary>
    /// When not signed in, the achievements UI is not shown; the request is recorded in
    /// ShowAchievementsOnSignIn and authentication is started instead.
    /// </summary>
    public static void ShowAchievements()
    {
        if(Prime31.PlayGameServices.isSignedIn())
        {
            GameConfigs2015.ShowAchievementsOnSignIn = false;
            Prime31.PlayGameServices.showAchievements();
        }
        else
        {
            GameConfigs2015.ShowAchievementsOnSignIn = true;
            Prime31.PlayGameServices.authenticate();
        }
    }

    public static void ShowLeaderBoard()
    {
        if (Prime31.PlayGameServices.isSignedIn())
        {
            GameConfigs2015.ShowLeaderBoardsOnSignIn = false;
            Prime31.PlayGameServices.showLeaderboard(LeaderBoardID);
        }
        else
        {
            GameConfigs2015.ShowLeaderBoardsOnSignIn = true;
            Prime31.PlayGameServices.authenticate();
        }
    }


    public static void checkResqueAndBlockersAchievements()
    {

    }




    // Show Saved games list dialog
    public static void ShowSavedGames()
    {
        if (Prime31.PlayGameServices.isSignedIn())
        {
           
            GameConfigs2015.ShowSavedGamessOnSignIn = false;
            Prime31.PlayGameServices.showSnapshotList(5, "Saved Game Progress..", false, false);
            Prime31.PlayGameServices.loadSnapshot("trainsimSavedKey");
        }
        else
        {
            GameConfigs2015.ShowSavedGamessOnSignIn = true;
            Prime31.PlayGameServices.authenticate();
        }
    }


    /// <summary>
    /// Packs best distance, coins and gems, each defaulting to 1, into an underscore-joined string
    /// such as 250_40_3. It saves the string's UTF-8 bytes under the key ShowSavedGames loads, with
    /// a readable description, and resolves conflicts in favour of the most recently modified
    /// snapshot.
    /// </summary>
    public static void SaveMyDataSavedGames()
    {
        string Data = PlayerPrefs.GetInt("bestDistance", 1) + "_" + PlayerPrefs.GetInt("totalCoins", 1) + "_" + PlayerPrefs.GetInt("totalGems", 1);
        byte[] bytesToSave = System.Text.Encoding.UTF8.GetBytes(Data);
        Prime31.PlayGameServices.saveSnapshot("trainsimSavedKey", true, bytesToSave, PlayerPrefs.GetInt("bestDistance", 1) + " Best Distance, " + PlayerPrefs.GetInt("totalCoins", 1) + " Coins, " + PlayerPrefs.GetInt("totalGems", 1) + " Total Gems",
                                               Prime31.GPGSnapshotConflictPolicy.MostRecentlyModified);
    }


}
