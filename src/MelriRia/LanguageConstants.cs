namespace MelriRia
{
	/// <summary>
	/// Named item ids used by the default odds data.
	/// </summary>
	public static class LanguageConstants
	{
		public const string META_REEL = "META_REEL";
	}
}
