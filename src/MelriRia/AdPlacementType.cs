namespace MelriRia
{
	/// <summary>
	/// The placements at which AppEnvironment asks AdManager for an interstitial or a promotion:
	/// the app's launch and its exit.
	/// </summary>
	public static class AdPlacementType
	{
		public const string EXIT = "exit";
		public const string LAUNCH = "launch";
	}
}
