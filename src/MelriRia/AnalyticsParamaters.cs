namespace MelriRia
{
	/// <summary>
	/// Analytics parameters of the race (RaceManager). RaceIDParam is also the race id's field in
	/// the race server's update request and reward reply.
	/// </summary>
	public static class AnalyticsParamaters
	{
		public const string RaceIDParam = "race_id";
		public const string RaceSpinParamValue = "race";
		public const string UnknownParamValue = "unknown";
	}
}
