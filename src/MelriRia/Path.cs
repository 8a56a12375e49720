namespace MelriRia
{
	/// <summary>
	/// Resource names of prefabs loaded by name (the race manager, RaceManager.createRace).
	/// </summary>
	public static class Path
	{
		public const string competitionManagerPrefab = "CompetitionManager";
	}
}
