namespace MelriRia
{
	/// <summary>
	/// Shared formats: a player-preferences key is made of a prefix ({0}) and an entry tag ({1}).
	/// </summary>
	public static class Globals
	{
		public const string PLAYER_PREFS_ENTRY_FORMAT_TAG = "{0}_{1}";
	}
}
