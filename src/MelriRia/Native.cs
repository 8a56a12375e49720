using System;

namespace MelriRia
{
	/// <summary>
	/// Gives the string of a localisation key, such as the race leaderboard's prefab name. No
	/// language table ships: a key's string is its name, as the localisation plug-in's are.
	/// </summary>
	public static class Native
	{
		public static string GetString(e_LocalizationKeys key)
		{
			return key.ToString();
		}
	}
}
