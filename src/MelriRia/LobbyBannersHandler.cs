using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Fetches the lobby's banners from the server for lobbies that load them from there.
	/// </summary>
	public class LobbyBannersHandler
	{
		private const string BANNERS_ROUTE = "banners";
		private const string BANNERS_FIELD = "banners";

		/// <summary>
		/// The paths of the banners the server named last; empty until it answers.
		/// </summary>
		public static List<string> bannersPaths = new List<string>();

		/// <summary>
		/// Asks the server for the paths of the lobby's banners and keeps them in bannersPaths. A
		/// failed request keeps the paths it had.
		/// </summary>
		public static void getBannersPath(Player player)
		{
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.sendRequest(BANNERS_ROUTE, delegate (ServerResponse response) {
				JSONObject banners = new JSONObject(response.text).GetField(BANNERS_FIELD);
				if (banners == null || !banners.IsArray)
				{
					return;
				}
				List<string> paths = new List<string>();
				foreach (JSONObject banner in banners.list)
				{
					paths.Add(banner.str);
				}
				bannersPaths = paths;
			}, delegate (ServerResponse response) {
				LogManager.sharedManager.Log("No lobby banners from the server: " + response.error);
			});
		}
	}
}
