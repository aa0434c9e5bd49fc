/*
 * Animates a hint icon: an arrow slides on a looping tween while the sprite cycles through its
 * list every 1.2 seconds.
 */
using UnityEngine;

public class type1Script : MonoBehaviour
{
    public GameObject arrowImg;
    public Sprite[] type1SpirteList;
    private int textureCount;

	// Use this for initialization
	void Start ()
	{
        arrowMoveMent();

        // Starts at 1 so the first swap shows the next sprite; indices then run 1, 2, 3, 0, so the
        // list needs at least four entries.
        textureCount = 1;
        Invoke("changeTexture", 1.2f);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void changeTexture()
    {
        GetComponent<SpriteRenderer>().sprite = type1SpirteList[textureCount];
        if (textureCount < 3)
        {
            textureCount++;
        }
        else
        {
            textureCount = 0;
        }

        Invoke("changeTexture", 1.2f);
    }

    public void arrowMoveMent()
    {
        iTween.MoveTo(arrowImg, iTween.Hash("x", 0.9f, "time", 0.6f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));  
    }

    public void arrowInitialPos()
    {
        arrowImg.transform.position = new Vector3(1.08f, arrowImg.transform.position.y, arrowImg.transform.position.z);
        arrowMoveMent();
    }
}
