// Stand-in for the PlayerPrefsX plug-in: int arrays kept in PlayerPrefs as comma-joined strings.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
	public static int[] GetIntArray(string key)
	{
		string s = PlayerPrefs.GetString(key, "");
		return s == "" ? new int[0] : Array.ConvertAll(s.Split(','), int.Parse);
	}

	public static void SetIntArray(string key, int[] a) => PlayerPrefs.SetString(key, string.Join(",", a));
}
