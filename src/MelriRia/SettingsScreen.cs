using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Opens the settings screen of a machine or of a lobby. The game's settings screen is
	/// VideoPokerSettings, which keeps no what's-new state, so the what's-new flag is not passed on.
	/// </summary>
	public static class SettingsScreen
	{
		public static ISettingsScreen Create(string resourceRequestTag, string device_id, GameObject parent, IPlayer player, bool hasWhatsNewButton)
		{
			return VideoPokerSettings.Create(resourceRequestTag, device_id, parent, player);
		}

		public static ISettingsScreen CreateLobbySettings(string resourceRequestTag, string device_id, GameObject parent, IPlayer player, bool hasWhatsNewButton)
		{
			return VideoPokerSettings.CreateLobbySettings(resourceRequestTag, device_id, parent, player);
		}
	}
}
