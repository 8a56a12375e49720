namespace MelriRia
{
	public partial class ReelConsecutiveWinsSideExperience
	{
		/// <summary>
		/// Appended to a symbol's sprite name to get its wild version.
		/// </summary>
		private const string WILD_SFX_POSTFIX = "_wild";
	}
}
