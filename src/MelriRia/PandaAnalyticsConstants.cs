namespace MelriRia
{
	/// <summary>
	/// Analytics event name, parameter key and values reported when the video-poker lobby opens
	/// the store (VideoPokerLobbyGUI); the value tells which store button was pressed.
	/// </summary>
	public static class PandaAnalyticsConstants
	{
		public const string EVENT_OPEN_STORE = "open_store";
		public const string PANDA_STORE_OPEN_LOBBY_BUTTON = "store_open_lobby_button";
		public const string PANDA_STORE_OPEN_MENU_BAR_BUTTON = "store_open_menu_bar_button";
		public const string VALUE2 = "value2";
	}
}
