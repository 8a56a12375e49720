using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Backs the player's preferences up to the game's server and restores them from it.
	/// </summary>
	public static class PlayerPreferencesSyncer
	{
		private const string LOAD_ROUTE = "prefs/load";
		private const string SAVE_ROUTE = "prefs/save";
		private const string PREFS_FIELD = "prefs";

		/// <summary>
		/// Writes the server's copy over the local preferences, then calls onLoaded; onFailed when
		/// the server cannot be reached or refuses.
		/// </summary>
		public static void loadPlayerPrefsFromDB(Player player, Action onLoaded, Action onFailed)
		{
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.sendRequest(LOAD_ROUTE, delegate (ServerResponse response) {
				JSONObject json = new JSONObject(response.text);
				JSONObject prefs = json.GetField(PREFS_FIELD);
				if (!json.hasFieldOfType("success", JSONObject.Type.BOOL) || !json.GetField("success").b || prefs == null || !prefs.IsObject)
				{
					onFailed();
					return;
				}
				for (int i = 0; i < prefs.keys.Count; i++)
				{
					PlayerPreferencesWriter.SetString(prefs.keys[i], prefs.list[i].str);
				}
				PlayerPreferencesWriter.Save();
				onLoaded();
			}, delegate (ServerResponse response) {
				onFailed();
			});
		}

		public static void savePlayerPrefsToDB(Player player)
		{
			JSONObject prefs = new JSONObject(JSONObject.Type.OBJECT);
			foreach (KeyValuePair<string, string> pref in PlayerPreferencesWriter.GetAll())
			{
				prefs.AddField(pref.Key, pref.Value);
			}
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.addField(PREFS_FIELD, prefs.ToString());
			request.sendRequest(SAVE_ROUTE, null);
		}
	}
}
