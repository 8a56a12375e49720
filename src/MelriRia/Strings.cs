namespace MelriRia
{
	/// <summary>
	/// Values and keys of the spin reports (SpinService): the spin_tag of a spin and of a gamble,
	/// and the key of the odds id shared with every event.
	/// </summary>
	public static class Strings
	{
		public const string MODE_GAMBLE = Reporter.TAG_GAMBLE;
		public const string MODE_SPIN = Reporter.TAG_SPIN;
		public const string ODDS_ID = "odds_id";
	}
}
