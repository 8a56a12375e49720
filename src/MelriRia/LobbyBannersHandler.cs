using System;

namespace MelriRia
{
	/// <summary>
	/// Fetches the lobby's banners from the server for lobbies that load them from there.
	/// </summary>
	public class LobbyBannersHandler
	{
		public static void getBannersPath(Player player) { throw new NotImplementedException(); }
	}
}
