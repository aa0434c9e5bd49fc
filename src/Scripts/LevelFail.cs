/*
 * Runs the level-failed screen. It plays the fail music, animates the buttons, resets the time
 * scale, fills the two message labels according to TrainController's fail type, hides two canvas
 * buttons and replaces the heading text, then requests an ad. Retry restarts the current level
 * through the Loading scene, or returns to the menu on a first run.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelFail : MonoBehaviour
{
    public Text msg;
    public Text msg2;

    public string[] AllMsgs;
    public string[] msgs2;

    public GameObject[] AllButtons;
    public void ShowAd()
    {
    }

    // Use this for initialization

    void Start()
    {
        BGSoundManager.instance.ChangeBGMusic(3, false);

        for (int i = 0; i < AllButtons.Length; i++)
        {
            iTween.ScaleFrom(AllButtons[i], iTween.Hash("x", 0.4f, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
        }

        // Sets time back to normal speed so that time-scaled effects on this screen are not left
        // paused or slowed.
        Time.timeScale = 1;


        for (int i = 0; i < AllMsgs.Length; i++)
        {
            Debug.Log("AllMsgs----------" + AllMsgs[i]);
        }

        for (int i = 0; i < msgs2.Length; i++)
        {
            Debug.Log("msgs2----------" + msgs2[i]);
        }


        // Entries 0 to 2 are overwritten here, so both arrays need at least three elements. The
        // fail type, cast to int, picks the matching pair below.
        AllMsgs[0] = "时间到";
        AllMsgs[1] = "失事";
        AllMsgs[2] = "走错站台";

        msgs2[0] = "在时间用完之前到达目的地";
        msgs2[1] = "小心驾驶";
        msgs2[2] = "到达正确的目的地";
        Button[] btns = GameObject.Find("Canvas").GetComponentsInChildren<Button>(true);
        btns[2].gameObject.SetActive(false);
        btns[3].gameObject.SetActive(false);
        msg.text = AllMsgs[(int)TrainController.instance.failTyepe];
        msg2.text = msgs2[(int)TrainController.instance.failTyepe];

        foreach (var txt in Object.FindObjectsOfType(typeof(Text)) as Text[])
        {
            // Any Text showing the English failure heading gets fixed replacement text; all other
            // texts are only logged.
            if (txt.text == "Level Failed")
            {
                txt.text = "任务失败";
            }

            Debug.Log("sprite name ------------" + txt.text);

        }

        if (BGSoundManager.instance)
        {
            BGSoundManager.instance.Sources[0].Play();

            BGSoundManager.instance.Sources[1].Stop();
        }
        GGManager.showAD(9);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GoHome()
    {
        GGManager.showAD(7);
        Application.LoadLevel("Menu");
    }
    public void unlockAllLevels()
    {
        GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[6]);
    }
    public void Retry()
    {
        // With no IsgameStarted key, Retry records the key and goes to the menu instead of
        // replaying. Otherwise Loading.LevelToGO names the current level's scene, so level 4 gives
        // "Level4".
        if (!PlayerPrefs.HasKey("IsgameStarted"))
        {
            PlayerPrefs.SetString("IsgameStarted", "true");

            Application.LoadLevel("Menu");
        }
        else
        {
            Loading.LevelToGO = "Level" + TrainController.instance.CurLevel;

            Application.LoadLevel("Loading");
        }

    }
    public void MoreGames()
    {
    }
    public void mGames()
    {
        Application.OpenURL("market://search?q=pub:Example Studio");
    }
}
