/*
 * Animates a loading screen by spinning this object, cycling the dots after Loading, and fading
 * the optional background in over 2 seconds.
 */
using UnityEngine;

public class loadRotater : MonoBehaviour
{

    public GameObject bg;
    public TextMesh loadingTxt;

    void Awake()
    {
        if(loadingTxt)
        {
            loadingTxt.text = "Loading.";
            InvokeRepeating("loadingprogress",1,0.5f);
        }

        if(bg)
        iTween.FadeFrom(bg, iTween.Hash("a", 0, "time", 2, "delay", 1));
    }

    void Update()
    {
        transform.Rotate(Vector3.back * 3);
    }

    void loadingprogress()
    {
        loadingTxt.text += ".";

        // Loading. is 8 characters long, so the text shows one to three dots and resets when a
        // fourth would be added.
        if (loadingTxt.text.Length > 10)
        {
            loadingTxt.text = "Loading.";
        }
    }
}
