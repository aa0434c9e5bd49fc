/*
 * Flips this object vertically forever. scaleOut and scaleIn schedule each other every 0.6
 * seconds, and each tweens the y scale to 0 or 1 over 0.5 seconds, leaving a short pause at each
 * end.
 */
using UnityEngine;

public class type2script : MonoBehaviour
{

    private float flipSpeed;

	// Use this for initialization
	void Start ()
	{
        flipSpeed = 0.6f;

        scaleOut();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void scaleIn()
    {
        Invoke("scaleOut", flipSpeed);
        iTween.ScaleTo(gameObject, iTween.Hash("y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));

    }

    public void scaleOut()
    {
        Invoke("scaleIn", flipSpeed);
        iTween.ScaleTo(gameObject, iTween.Hash("y", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));

    }

}
