/*
 * Wraps PlayerPrefs so that every setter writes to disk at once. A missing int reads 0 and a
 * missing string reads empty. A bool reads true only when the stored int is 1, so any other stored
 * value reads false.
 */
using UnityEngine;

/// <summary>
/// Saved values over PlayerPrefs; a bool is kept as the int 1 or 0.
/// </summary>
public static class SaveManager
{
	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key, 0);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key, string.Empty);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}

	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	public static void SetBool(string key, bool value)
	{
		SetInt(key, value ? 1 : 0);
	}
}
