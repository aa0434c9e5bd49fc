/*
 * Shows a loading screen with a fade-in and a random tip, or a tutorial note on the first run. It
 * fills a bar over 100 steps, then loads the scene named by the static LevelToGO, which other
 * screens set before switching here.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Image Bar;

    public int value;

    public static string LevelToGO = "Menu";

    public Text infotext;

    public string[] infoMsgs;

    void Start()
    {
        if (SceneFader.instance)
        {
            SceneFader.instance.FadeIn(true);
        }
        StartCoroutine(DummyCounter());


        // The integer overload of Range excludes the upper bound, so rand is 0, 1 or 2.
        int rand = UnityEngine.Random.Range(0, 3);

        if (rand == 0)
        {
            infotext.text = "小贴士:以限速驾驶赚取更多经验";
        }
        if (rand == 1)
        {
            infotext.text = "小贴士:升级引擎以获得更好的性能";
        }
        if (rand == 2)
        {
            infotext.text = "小贴士:过马路时别忘了按喇叭";
        }


        if (!PlayerPrefs.HasKey("IsgameStarted"))
        {
            infotext.text = "注:本关为教程";
        }

    }


    IEnumerator DummyCounter()
    {




        // Each step waits at least 0.003 seconds and resumes no earlier than the next frame, so
        // the bar takes at least 100 frames to fill.
        while (value < 100)
        {
            value++;
            Bar.fillAmount = value * 0.01f;

            yield return new WaitForSeconds(0.003f);
        }

        if (value == 100)
        {
            Application.LoadLevel(LevelToGO);

        }
    }

    void Update()
    {

    }
}
