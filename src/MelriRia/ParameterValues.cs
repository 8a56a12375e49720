namespace MelriRia
{
	/// <summary>
	/// Analytics event names and parameter keys reported by AppEnvironment: session start, launch
	/// engagement and the collected bonuses.
	/// </summary>
	public static class ParameterValues
	{
		public const string BONUS_COLLECT_EVENT = "bonus_collect";
		public const string BONUS_COLLECT_PARAM = "bonus_collect_amount";
		public const string COIN_STORE_BONUS_COLLECT_EVENT = "coin_store_bonus_collect";
		public const string LOCALE_PARAM = "locale";
		public const string SESSION_START_EVENT = "session_start";
		public const string USER_ENGAGEMENT_ON_LAUNCH_EVENT = "user_engagement_on_launch";
	}
}
