/*
 * String constants with no behaviour; the reported names and keys are the values, so changing a
 * value changes what the analytics log shows, while a constant's name can stay as it is.
 */
namespace MelriRia
{
	/// <summary>
	/// Analytics event names, parameter keys and values reported by the video-poker machine
	/// (VideoPokerService).
	/// </summary>
	public static class AnalyticEventKeys
	{
		public const string LEVEL_UP = "level_up";
		public const string PLACEMENT_TYPE_GAME = "placementtype_Game";
		public const string SCENE_COIN_STORE_ENTERED = "scene_coin_store_entered";
		public const string VIDEOPOKER_WW = "videopoker_ww";
		public const string VP_DOUBLEUP_INPUNT_KEY = "vp_doubleup_input";
		public const string VP_DOUBLEUP_OUTPUNT_KEY = "vp_doubleup_output";
		public const string VP_DOUBLEUP_RESULT_EVENT = "vp_doubleup_result";
		public const string VP_ENTRY_POINT = "vp_entry_point";
		public const string VP_GAME_CATEGORY = "video_poker";
		public const string VP_GAME_SESSION_ID_KEY = "vp_game_session_id";
		public const string VP_POKER_RESULT = "poker_result";
		public const string VP_POKER_RESULT_EVENT = "vp_poker_result";
	}
}
