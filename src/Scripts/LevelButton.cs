/*
 * On start, shows the first starsGot stars and shows Lock only while the level is locked.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{
	public int LevelNum;
	public bool unLocked;
	public int starsGot;
	public GameObject[] Stars;
	public GameObject Lock;

	void Start()
	{
		for (int i = 0; i < Stars.Length; i++)
		{
			Stars[i].SetActive(i < starsGot);
		}
		Lock.SetActive(!unLocked);
	}
}
