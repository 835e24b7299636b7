using UnityEngine;

// An int array kept in PlayerPrefs, one key for each element.
public static class PlayerPrefsExtend
{
	public static int[] GetIntArray(string key, int defaultValue, int length)
	{
		int[] values = new int[length];
		for (int i = 0; i < length; i++)
		{
			values[i] = PlayerPrefs.GetInt(key + "_" + i, defaultValue);
		}
		return values;
	}

	public static void SetIntArray(string key, int[] values)
	{
		for (int i = 0; i < values.Length; i++)
		{
			PlayerPrefs.SetInt(key + "_" + i, values[i]);
		}
	}
}
