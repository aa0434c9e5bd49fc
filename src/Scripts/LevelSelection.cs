/*
 * Drives the level map. Awake unlocks level 1 on the first run, marks each level button as
 * unlocked or not, gives it its saved stars, moves the train along the path to the furthest
 * unlocked level and centres the camera there. Update turns horizontal pointer drags into eased
 * camera scrolling. A release on an unlocked level button with no scrolling counts as a selection
 * and opens the objective popup. While the free-gift panel is active, it blocks both dragging and
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelSelection : MonoBehaviour
{

    public int index;
    public GameObject LevelContainer;
    public GameObject PathsContainer;

    public GameObject[] AllLevels;
    public GameObject[] AllPaths;


    public Transform[] PathtoGo;
    public int LevelToGo;
    public GameObject Train;
    public GameObject MyCam;

    public Transform[] bounds;

    /// <summary>
    /// xPrev eases toward xCur each frame, and their difference xDif drives the camera's motion.
    /// </summary>
    public float xPrev, xCur, xDif;
    bool Dragging;

    public static int LevelSelected;

    int LevelsUnlocked;
    public GameObject unlockBtn;

    public GameObject freeClaim;
    public GameObject Objective;

    public GameObject FreeGift;
    public GameObject FreeGiftChild;

	public int[] StarsArray=new int[20];

    public void BuyLevelUnlock()
    {
        print("unlock");

        GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[6]);

    }


    /// <summary>
    /// Called once per second from Awake through InvokeRepeating. It shows the panel and starts its
    /// counter whenever FreeGiftCountDown reports a won gift.
    /// </summary>
    void showfreegift()
	{
		if (FreeGiftCountDown.FreeGiftWon) 
		{
			FreeGift.SetActive (true);
			FreeGiftCountDown.instance.StartCounter ();

			iTween.ScaleFrom (freeClaim, iTween.Hash ("x", 0.2f, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
			iTween.PunchRotation (FreeGiftChild, iTween.Hash ("z", 3, "time", 1.1f, "easetype", iTween.EaseType.easeInOutElastic));

		}
	}
	public void ClaimFreeGift()
	{
		PlayerPrefs.SetInt ("TotalMoney",PlayerPrefs.GetInt("TotalMoney")+500);

		FreeGift.SetActive (false);
	}
    public void Back()
    {
        Application.LoadLevel("TrainSelection");
    }

    void Awake()
    {
        if (!PlayerPrefs.HasKey("LevelsUnlocked"))
            PlayerPrefs.SetInt("LevelsUnlocked", 1);


        index = PlayerPrefs.GetInt("LevelsUnlocked");
        Objective.GetComponent<ObjectivePopUp>().ShowObjective(index);

        unlockBtn.gameObject.SetActive(false);

        if (SceneFader.instance)
        {
            SceneFader.instance.FadeIn(true);
        }


        print(PlayerPrefs.GetInt("LevelsUnlocked"));
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked");
        // The train's target is capped at level 20, even when more levels are unlocked.
        LevelToGo = LevelsUnlocked;
        if (LevelToGo > 20)
            LevelToGo = 20;


		StarsArray=PlayerPrefsX.GetIntArray ("StarsSaved");
		// An empty saved array means no stars were ever saved. Fifty zeros are stored so that the
		// indexing below and on the level-complete screen has entries to read.
		if (StarsArray.Length==0) 
		{
			StarsArray=new int[50];//max_level
			PlayerPrefsX.SetIntArray("StarsSaved",StarsArray);
		} 

        AllLevels = new GameObject[LevelContainer.transform.childCount];
        for (int i = 0; i < AllLevels.Length; i++)
        {
            AllLevels[i] = LevelContainer.transform.GetChild(i).gameObject;
            // Levels are numbered by child order starting at 1. The container's children must
            // therefore be in level order and must not outnumber the entries in StarsArray.
            AllLevels[i].GetComponent<LevelButton>().LevelNum = i + 1;

            if (AllLevels[i].GetComponent<LevelButton>().LevelNum <= LevelsUnlocked)
            {
                AllLevels[i].GetComponent<LevelButton>().unLocked = true;
            }
			AllLevels[i].GetComponent<LevelButton>().starsGot=StarsArray[i];

        }



        AllPaths = new GameObject[PathsContainer.transform.childCount];
        for (int j = 0; j < AllPaths.Length; j++)
        {
            AllPaths[j] = PathsContainer.transform.GetChild(j).gameObject;
        }


        // The children of path LevelToGo - 1 are the waypoints. The train is placed on the first
        // one and tweened along all of them over two seconds.
        PathtoGo = new Transform[AllPaths[LevelToGo - 1].transform.childCount];
        for (int i = 0; i < PathtoGo.Length; i++)
        {
            PathtoGo[i] = AllPaths[LevelToGo - 1].transform.GetChild(i);
        }

        Train.transform.position = PathtoGo[0].position;

        iTween.MoveTo(Train.gameObject, iTween.Hash("path", PathtoGo, "time", 2, "orientToPath", true, "easetype", iTween.EaseType.easeInOutSine));

        Vector3 pos = MyCam.transform.position;

        pos.x = AllLevels[LevelToGo - 1].transform.position.x;

        MyCam.transform.position = pos;

        Invoke("AutoObjective", 2);
        InvokeRepeating("showfreegift", 1, 1);

        GGManager.showAD(8);
        GGManager.showBanner(false);

    }


    void AutoObjective()
    {
        if (!Objective.activeInHierarchy)
        {
            Objective.SetActive(true);
            Objective.GetComponent<ObjectivePopUp>().ShowObjective(LevelToGo);
        }
    }

    /// <summary>
    /// Keeps the camera's x between the map limits of 1.5999999 and 54.61.
    /// </summary>
    float ClampPos(float x)
    {
        if (x < 1.5999999f)
        {
            x = 1.5999999f;
        }

        if (x > 54.61f)
        {
            x = 54.61f;
        }



        return x;
    }


    // Update is called once per frame
    void Update()
    {
        // A press resets xDif and sets xPrev and xCur to the same viewport x, so the camera does
        // not jump because of an earlier drag.
        if (Input.GetMouseButtonDown(0))
        {
            Dragging = true;


            xDif = 0;

            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {
                if (!hit.transform.GetComponent<LevelButton>())
                {
                    Dragging = true;
                }
            }

            xPrev = Camera.main.ScreenToViewportPoint(Input.mousePosition).x;

            xCur = Camera.main.ScreenToViewportPoint(Input.mousePosition).x;
        }



        if (Input.GetMouseButton(0) && Dragging && !FreeGift.activeInHierarchy)
        {
            xCur = Camera.main.ScreenToViewportPoint(Input.mousePosition).x;
        }

        if (Input.GetMouseButtonUp(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {
                // xDif below 0.001 means the camera has almost stopped, so a release that ends a
                // scroll does not count as a tap.
                if (hit.transform.GetComponent<LevelButton>() && Mathf.Abs(xDif) < 0.001f && hit.transform.GetComponent<LevelButton>().unLocked && !FreeGift.activeInHierarchy)
                {
                    LevelSelected = hit.transform.GetComponent<LevelButton>().LevelNum;

                    Objective.SetActive(true);
                    Objective.GetComponent<ObjectivePopUp>().ShowObjective(LevelSelected);
                }
            }

            Dragging = false;
        }


        // Each frame, xPrev moves toward xCur by a fraction of 3 times deltaTime. For example,
        // xPrev 0.5, xCur 0.3 and deltaTime 0.02 give xPrev 0.488 and xDif 0.188, which moves the
        // camera 0.376 units right. Dragging left scrolls right, and the motion continues after
        // release until xPrev catches up.
        xPrev = Mathf.Lerp(xPrev, xCur, Time.deltaTime * 3.0f);

        xDif = xPrev - xCur;

        Vector3 pos = MyCam.transform.position;

        pos.x += xDif * 2;

        pos.x = ClampPos(pos.x);

        MyCam.transform.position = pos;
    }



    public void GotoLevl(int levelnum)
    {
        Loading.LevelToGO = "Level" + levelnum;
        Application.LoadLevel("Loading");
    }

    public void Goleft()
    {
        print("index" + index);
        // Keeps index within 1 to 20 before showing that level's objective.
        if (index > 1)
        {
            index--;

        }
        Objective.GetComponent<ObjectivePopUp>().ShowObjective(index);

    }

    public void GoRight()
    {
        if (index < 20)
        {
            index++;
            print("index" + index);
        }

        Objective.GetComponent<ObjectivePopUp>().ShowObjective(index);


    }


}
