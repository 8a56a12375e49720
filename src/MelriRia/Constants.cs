namespace MelriRia
{
	/// <summary>
	/// Texts and resource names of the jackpot win screen and the more-coins screen.
	/// </summary>
	public static class Constants
	{
		public const string LOADING_TEXT_GETTING_REWARD_VID = "Getting your reward video...";
		public const string OK = "OK";
		public const string RESOURCES_AUDIO_GAME_JACKPOT_SOUND = "JackpotSound";
		public const string RESOURCES_PREFAB_MORE_COINS = "MoreCoinsScreen";
		public const string WARNING_CONNECTION_PROBLEM = "There is a connection problem, please try again later.";
		public const string WARNING_VIDEO_IS_NOT_LOADED = "The video is not ready yet, please try again later.";
	}
}
