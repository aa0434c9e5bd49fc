/*
 * Runs the level-complete screen. Start reads the finished level's stars, XP and level number from
 * TrainController, pays out cash scaled by stars, keeps the best star count per level, unlocks the
 * next level, and animates the stars and buttons. All progress lives in PlayerPrefs keys such as
 * TotalMoney, LevelsUnlocked and StarsSaved, which the level-selection screen reads back. The
 * other public methods are button handlers for sharing, purchases, ads, the rate prompt and scene
 * changes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using UnityEngine.Advertisements;


public class LevelComplete : MonoBehaviour
{

    public GameObject[] Stars;
    int starsCollected;
    int XP;
    public Text XPText;
    public Text RewardText;
    public GameObject[] AllButtons;
    int LevelsUnlocked;
    public int[] Money;
	/// <summary>
	/// Start replaces this with the saved StarsSaved array, so this size only matters before Start
	/// runs.
	/// </summary>
	public int[] StarsArray=new int[50];

	int curLevel = 3;

	public GameObject FreeGift;

    public GameObject RatePanel;
    public GameObject RateChild;
    public GameObject RateBtn;

    public void Share()
    {
        FBMainMenu.Instance.ShareLevelCompleteNormal();
    }
    public void UnlockALlTrains()
    {
        GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[7]);
    }
    public void mGames()
    {
        Application.OpenURL("market://search?q=pub:Example Studio");
    }
    public void ShowAd()
    {
        // Alternates between two ad kinds through the static TrainController.showAdType flag and
        // flips the flag after each show. When gameConfigs.mee is absent, nothing is shown and the
        // flag stays as it is.
        if (gameConfigs.mee)
        {

            if (!TrainController.showAdType)
            {
                gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page, 2);
            }

            else
            {
                Advertisement.Show("video", null);
            }

            TrainController.showAdType = !TrainController.showAdType;
        }



    }
    // Use this for initialization

    void Start()
    {
        GGManager.showAD(10);

        BGSoundManager.instance.ChangeBGMusic(2, false);

        // Buttons are fetched including inactive ones, so indices 3, 4, 5 and 7 depend on the
        // Canvas hierarchy order. Reordering that hierarchy hides different buttons.
        Button[] allbutton = GameObject.Find("Canvas").GetComponentsInChildren<Button>(true);
        allbutton[3].gameObject.SetActive(false);
        allbutton[4].gameObject.SetActive(false);
        allbutton[5].gameObject.SetActive(false);
        allbutton[7].gameObject.SetActive(false);
        foreach (var go in Object.FindObjectsOfType(typeof(GameObject)) as GameObject[])
        {
            Debug.Log("gameObject name ------------" + go.gameObject.name);
            Text[] s = go.GetComponentsInChildren<Text>(true);
            for (int i = 0; i < s.Length; i++)
            {
                Debug.Log("LevelComplete AllButtons -------------" + s[i].text);
            }
        }

        if (BGSoundManager.instance)
        {
            BGSoundManager.instance.Sources[0].Play();

            BGSoundManager.instance.Sources[1].Stop();
        }

        // This is read before the unlock step below, so LevelsUnlocked keeps the value from before
        // the increment, which NextLevel later compares with 10.
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked");

        starsCollected = TrainController.instance.LevelStars;

        XP = TrainController.instance.TotalXP;

        curLevel = TrainController.instance.CurLevel;



        Debug.Log("CL: " + curLevel + "UL: " + PlayerPrefs.GetInt("LevelsUnlocked"));

        // A missing IsgameStarted key marks the first play. That run sets the key and pays a flat
        // 100 cash with fixed labels, skipping both star scaling and star saving.
        if (!PlayerPrefs.HasKey("IsgameStarted"))
        {
            
            PlayerPrefs.SetString("IsgameStarted", "true");
            PlayerPrefs.SetInt("TotalMoney", PlayerPrefs.GetInt("TotalMoney") + 100);
            XPText.text = ": 80";
            RewardText.text = ": 100";

        }
        else
        {
            // Cash for the level is scaled by stars and truncated. With a base of 200, three or
            // more stars pay 200, two pay 150, one pays 100 and none pays 66. The scaled value is
            // written back into Money and reused for the total, the leaderboard score and the
            // label.
            if (starsCollected >= 3)
                Money[curLevel - 1] = Money[curLevel - 1];
            if (starsCollected == 2)
                Money[curLevel - 1] = (int)(Money[curLevel - 1] * 0.75f);
            if (starsCollected == 1)
                Money[curLevel - 1] = (int)(Money[curLevel - 1] * 0.5f);
            if (starsCollected == 0)
                Money[curLevel - 1] = (int)(Money[curLevel - 1] * (1.0f / 3.0f));

            PlayerPrefs.SetInt("TotalMoney", PlayerPrefs.GetInt("TotalMoney") + Money[curLevel - 1]);

            Prime31.PlayGameServices.submitScore(GSConfig.LeaderBoardID, Money[curLevel - 1], string.Empty);

            // The stored count for a level only ever rises: a replay with fewer stars leaves the
            // saved best in place.
            StarsArray = PlayerPrefsX.GetIntArray("StarsSaved");
            if (StarsArray[curLevel - 1] < starsCollected)
            {
                StarsArray[curLevel - 1] = starsCollected;
            }
            PlayerPrefsX.SetIntArray("StarsSaved", StarsArray);

            XPText.text = ": " + XP;
            RewardText.text = ": " + Money[curLevel - 1];
        }

        // Only finishing the highest unlocked level unlocks the next one. Replaying an earlier
        // level leaves LevelsUnlocked unchanged.
        if (curLevel == LevelsUnlocked)
        {
            Debug.Log("Increase Level");

            PlayerPrefs.SetInt("LevelsUnlocked", curLevel + 1);
        }

        StartCoroutine(ShowStars(starsCollected));

        

        for (int i = 0; i < AllButtons.Length; i++)
        {
            iTween.ScaleFrom(AllButtons[i], iTween.Hash("x", 0.4f, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
        }

        GSConfig.CheckAchievments();

        

    }

    /// <summary>
    /// Waits half a second, then shows one star every 0.3 seconds with a scale pop. The stars
    /// argument must not exceed the length of Stars.
    /// </summary>
    IEnumerator ShowStars(int stars)
    {

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < stars; i++)
        {
            Stars[i].SetActive(true);
            iTween.ScaleFrom(Stars[i], iTween.Hash("x", 1.5f, "time", 0.2f, "easetype", iTween.EaseType.easeOutQuad));

            yield return new WaitForSeconds(0.3f);



        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CloseFreeGift()
    {
        PlayerPrefs.SetInt("TotalMoney", PlayerPrefs.GetInt("TotalMoney") + 500);

        FreeGift.SetActive(false);
    }
    public void GoHome()
    {
        GGManager.showAD(7);
        Application.LoadLevel("Menu");
    }

    public void CloseRate()
    {
        RatePanel.SetActive(false);
        Application.LoadLevel("TrainSelection");
    }

    public void NextLevel()
    {
        // The rate panel appears at most once: when the player had ten levels unlocked on entering
        // this screen and no Rate key exists. Otherwise the button goes straight to train
        // selection.
        if (LevelsUnlocked == 10 && !PlayerPrefs.HasKey("Rate"))
        {
            PlayerPrefs.SetInt("Rate", 1);

            RatePanel.SetActive(true);
            
            iTween.ScaleFrom(RateBtn, iTween.Hash("x", 0.2f, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
            iTween.PunchRotation(RateChild, iTween.Hash("z", 3, "time", 1.1f, "easetype", iTween.EaseType.easeInOutElastic));
        }
        else
            Application.LoadLevel("TrainSelection");

    }

    public void Rate()
    {

        RatePanel.SetActive(false);

        // Rate grants 1000 cash before opening the store page, whether or not a rating is left.
        PlayerPrefs.SetInt("TotalMoney", PlayerPrefs.GetInt("TotalMoney") + 1000);

        Application.OpenURL("market://details?id=com.example.trainapp");
        gameConfigs.mee.jarToast("Congratulations! 1000 Cash added succesfully.");
    }


}
