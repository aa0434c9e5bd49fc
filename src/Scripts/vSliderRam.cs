/*
 * Drives train speed from an on-screen vertical slider built from GUITextures. Touch drags move
 * the thumb through moveThumb, and holding the brake button eases it down. Both map the thumb
 * height to outputValue, which Update publishes as the rounded static TrainSpeedValue, alongside
 * the static isBraking flag.
 */
using UnityEngine;

public class vSliderRam : MonoBehaviour
{
    public GUITexture SliderBG;
    public GUITexture SliderThumb;
    public GUITexture BrakeBtn;


    Vector2 ThumbPos;

	private  Rect BoundaryRect = new Rect(); 
	private float minY, maxY;
	
	bool canMove;
    public GUIText min;
	public GUIText max;
	public GUIText output;

	public float minLimit = 0f;
	public float maxLimit = 100f;
	public float outputValue = 0f;

	int touchid = 0;

    public bool ZoomSlidebgClicking = false;

    public GUITexture ZoomSliderTempBg;

    public GUIText OutPutValueText;

    public static int TrainSpeedValue;

    public bool CanBrakeSound;

    public static bool isBraking;

	void Start()
	{
        CanBrakeSound = true;
        if (GameObject.Find("SliderValue"))
        {
            GameObject.Find("SliderValue").GetComponent<GUIText>().text = string.Empty;
        }



        // Sizes are scaled from a 1280 by 800 layout using integer division; at 1920 by 1080 the
        // background becomes 153 by 483 pixels.
        SliderBG.pixelInset = new Rect(0, 0, Screen.width * 102 / 1280, Screen.height * 358 / 800);

        ZoomSliderTempBg.pixelInset = new Rect(0, 0, Screen.width * 102 / 1280, Screen.height * 358 / 800);

        SliderThumb.pixelInset = new Rect(0, 0, Screen.width * 140 / 1280, Screen.height * 88 / 800);
        BrakeBtn.pixelInset = new Rect(0, 0, Screen.width * 88 / 1280, Screen.height * 88 / 800);
        BoundaryRect = SliderBG.GetScreenRect();
		// Limits are viewport fractions; maxY subtracts the thumb height so the thumb's top edge
		// stays inside the background.
		minY = 	SliderBG.GetScreenRect().yMin/ Screen.height;
		maxY =  (SliderBG.GetScreenRect().yMax/ Screen.height)-(SliderThumb.GetScreenRect().yMax-SliderThumb.GetScreenRect().yMin) /Screen.height;
        Debug.Log(minY);
		outputValue = minLimit;
		
    }


    void AllowBrakeSound()
    {
        CanBrakeSound = true;
    }


	void Update()
    {
        // Uses the value from the previous frame, since this frame's input is handled below.
        TrainSpeedValue = Mathf.RoundToInt(outputValue);


        if (Input.GetMouseButtonDown(0))
        {
            Rect rect = BrakeBtn.GetScreenRect();
            // The brake sound plays at most once per 6 seconds, because CanBrakeSound stays
            // cleared until AllowBrakeSound runs.
            if (rect.Contains(Input.mousePosition) && CanBrakeSound)
            {
                CanBrakeSound = false;
                AudioSource.PlayClipAtPoint(Resources.Load("BRAKE") as AudioClip, Camera.main.transform.position);
                Invoke("AllowBrakeSound", 6);
            }
        }


        if (Input.GetMouseButton(0))
        {
            if (BrakeBtn.GetScreenRect().Contains(Input.mousePosition))
            {
                    // Easing by 5 times the frame time moves the thumb a fraction of the remaining
                    // gap each frame, so speed falls smoothly toward minLimit while the button is
                    // held.
                    SliderThumb.transform.position = Vector3.Lerp(SliderThumb.transform.position, new Vector3(SliderThumb.transform.position.x, minY, 25f), Time.deltaTime * 5f);
                    isBraking = true;
                outputValue = minLimit + ((SliderThumb.transform.position.y - minY) / (maxY - minY)) * (maxLimit - minLimit);
            }
            

        }

		if (Input.GetMouseButtonUp(0))
        {
			canMove = false;
            isBraking = false;
        }
		
		
		if (Input.touchCount> 0)
        {

			for (int i = 0; i < Input.touchCount; i++)
            {
				Rect r = SliderThumb.GetScreenRect();
				Touch touch = Input.GetTouch(i);
				if (r.Contains(touch.position))
				{
					canMove = true;
					touchid = touch.fingerId;
				}

                Rect r1 = ZoomSliderTempBg.GetScreenRect();

                if (r1.Contains(touch.position))
                {
                    // Touching the background only records the finger; dragging still requires
                    // canMove, which is set only by touching the thumb.
                    touchid = touch.fingerId;
                }
				
				if(canMove && touch.fingerId == touchid)
				{
					moveThumb(new Vector2(touch.position.x/Screen.width , touch.position.y/Screen.height));
					if(touch.phase == TouchPhase.Ended){
						canMove = false;
					}
				}
			}
		}
    }

    void moveThumb(Vector2 TouchPos)
    {
        SliderThumb.transform.position = new Vector3(SliderThumb.transform.position.x, Mathf.Clamp(TouchPos.y, minY, maxY), 25f);
        OutPutValueText.transform.position = new Vector3(OutPutValueText.transform.position.x, Mathf.Clamp(TouchPos.y + 0.046f, minY + 0.042f, maxY + 0.042f), 25f);
        // Linear mapping: with minY 0.1, maxY 0.5 and the thumb at 0.3, outputValue is 0 + 0.5 ×
        // 100 = 50.
        outputValue = minLimit + ((SliderThumb.transform.position.y - minY) / (maxY - minY)) * (maxLimit - minLimit);

    }



}
