// Stand-in for the PlayerPrefsX helper: bools and arrays kept in PlayerPrefs as plain strings ("1,0,5").
using System;
using UnityEngine;

public class PlayerPrefsX {
	public static bool GetBool (string name, bool defaultValue) {
		return PlayerPrefs.HasKey (name) ? PlayerPrefs.GetInt (name) == 1 : defaultValue;
	}

	public static void SetIntArray (string key, int[] intArray) {
		PlayerPrefs.SetString (key, string.Join (",", intArray));
	}

	public static int[] GetIntArray (string key) {
		string[] parts = Split (key);
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++) int.TryParse (parts[i], out values[i]);
		return values;
	}

	public static void SetBoolArray (string key, bool[] boolArray) {
		PlayerPrefs.SetString (key, string.Join (",", Array.ConvertAll (boolArray, b => b ? "1" : "0")));
	}

	public static bool[] GetBoolArray (string key) {
		return Array.ConvertAll (Split (key), s => s.Trim () == "1");
	}

	static string[] Split (string key) {
		string text = PlayerPrefs.GetString (key, "");
		return text.Length == 0 ? new string[0] : text.Split (',');
	}
}
