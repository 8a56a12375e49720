namespace MelriRia
{
	/// <summary>
	/// Names of slot game parts reported in analytics (the free game, in the puzzle experience's
	/// events).
	/// </summary>
	public static class SLOT
	{
		public const string FREE_GAME_NAME = "freeGame";
	}
}
