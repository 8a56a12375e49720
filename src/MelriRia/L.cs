namespace MelriRia
{
	/// <summary>
	/// Localisation keys of texts that screens look up through Localization.
	/// </summary>
	public static class L
	{
		public const string SPIN = "S.Spin";
	}
}
