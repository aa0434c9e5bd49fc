/*
 * ShowObjective writes a level's time limit and stop count. A level past the arrays' length uses
 * the last entry, so level 25 shows as level 20.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectivePopUp : MonoBehaviour
{
	public static ObjectivePopUp instance;
	public int[] TotalTime = new int[20];
	public int[] TotalStops = new int[20];
	public Text ObjectiveText;

	void Awake()
	{
		instance = this;
	}

	public void ShowObjective(int level)
	{
		instance = this;
		level = Mathf.Min(level, TotalTime.Length);
		ObjectiveText.text = "第" + level + "关: 在" + TotalTime[level - 1] + "秒内停靠" + TotalStops[level - 1] + "个站台";
	}
}
