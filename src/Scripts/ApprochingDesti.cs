using UnityEngine;
using UnityEngine.UI;

public class ApprochingDesti : MonoBehaviour
{
    public Text reaching;
    private Color temp;

	// Use this for initialization
	void Start ()
    {
        temp = reaching.color;
        temp.a = 0;
        reaching.color = temp;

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
            temp = reaching.color;
            temp.a = 1;
            reaching.color = temp;

            Invoke("fadeout",0.7f);
        }
    }

    void fadeout()
    {
        temp = reaching.color;
        temp.a = 0;
        reaching.color = temp;
    }
}
