/*
 * Shows a destination warning. The text starts fully transparent, turns opaque when a collider
 * named EngineCollider enters this trigger, and is hidden again 0.7 seconds later by fadeout.
 */
using UnityEngine;
using UnityEngine.UI;

public class ApprochingDesti : MonoBehaviour
{
    public Text reaching;
    private Color color;

	// Use this for initialization
	void Start ()
    {
        color = reaching.color;
        color.a = 0;
        reaching.color = color;

        // Swaps the default English prompt for the localized text; any other text set in the
        // editor is left as it is.
        if (reaching.text == "You are Reaching the destination.")
        {
            reaching.text = "即将到达目的地";
        }

        Debug.Log("this.reaching.text  -----------" + reaching.text);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.name == "EngineCollider")
        {
            print("near to destination");
            color = reaching.color;
            color.a = 1;
            reaching.color = color;

            Invoke("fadeout",0.7f);
        }
    }

    void fadeout()
    {
        color = reaching.color;
        color.a = 0;
        reaching.color = color;
    }
}
