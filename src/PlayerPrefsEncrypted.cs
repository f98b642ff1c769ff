/*
 * Passes string reads and writes straight through to PlayerPrefs, unchanged.
 */
using UnityEngine;

public static class PlayerPrefsEncrypted {
	public static string GetString(string key, string defaultValue){
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value){
		PlayerPrefs.SetString(key, value);
	}
}
