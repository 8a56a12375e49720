using System;

namespace MelriRia
{
	/// <summary>
	/// Gives the string of a localisation key, such as the race leaderboard's prefab name.
	/// </summary>
	public static class Native
	{
		public static string GetString(e_LocalizationKeys key) { throw new NotImplementedException(); }
	}
}
