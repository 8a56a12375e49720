using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's player preferences. Every value is kept as text in Unity's PlayerPrefs, and the keys
/// written through here are listed too, so that PlayerPreferencesSyncer can back them all up to the
/// server and restore them.
/// </summary>
public static class PlayerPreferencesWriter
{
	public const string DID_SEE_PUZZLE_SIDE_EXPERIENCE_KEY = "did_see_puzzle_side_experience";

	private const string KEYS_ENTRY = "PlayerPreferencesWriter.keys";

	private static HashSet<string> Keys
	{
		get
		{
			string stored = PlayerPrefs.GetString(KEYS_ENTRY, string.Empty);
			return new HashSet<string>(stored.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
		}
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key, string.Empty);
	}

	public static int GetInt(string key)
	{
		int value;
		int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		return value;
	}

	public static long GetLong(string key)
	{
		long value;
		long.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		return value;
	}

	public static float GetFloat(string key)
	{
		float value;
		float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		return value;
	}

	public static bool GetBool(string key)
	{
		return GetString(key) == "1";
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value ?? string.Empty);
		HashSet<string> keys = Keys;
		if (keys.Add(key))
		{
			PlayerPrefs.SetString(KEYS_ENTRY, string.Join("\n", keys));
		}
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static void SetLong(string key, long value)
	{
		SetString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static void SetFloat(string key, float value)
	{
		SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
	}

	public static void SetBool(string key, bool value)
	{
		SetString(key, value ? "1" : "0");
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Every preference written through this class, as text.
	/// </summary>
	public static Dictionary<string, string> GetAll()
	{
		Dictionary<string, string> all = new Dictionary<string, string>();
		foreach (string key in Keys)
		{
			if (HasKey(key)) all[key] = GetString(key);
		}
		return all;
	}
}
