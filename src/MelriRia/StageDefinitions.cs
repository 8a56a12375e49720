namespace MelriRia
{
	/// <summary>
	/// Stage names of the video-poker machines; VideoPokerService picks its deck and theme by them.
	/// </summary>
	public static class StageDefinitions
	{
		public const string DucesWildStage = "DucesWild";
		public const string JacksOrBetterStage = "JacksOrBetter";
	}
}
