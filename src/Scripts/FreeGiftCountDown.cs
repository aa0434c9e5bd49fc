/*
 * Keeps a single count-down across scenes, since later copies destroy themselves. After wait
 * seconds of scaled time, FreeGiftWon turns true and stays true until StartCounter resets it.
 */
using UnityEngine;

public class FreeGiftCountDown : MonoBehaviour
{
	public static FreeGiftCountDown instance;
	public static bool FreeGiftWon;
	public float wait = 300;
	float timeLeft;

	void Awake()
	{
		if (instance)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		StartCounter();
	}

	public void StartCounter()
	{
		FreeGiftWon = false;
		timeLeft = wait;
	}

	void Update()
	{
		if (instance != this || FreeGiftWon)
			return;
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0)
			FreeGiftWon = true;
	}
}
