namespace MelriRia
{
	/// <summary>
	/// Marks a result symbol that the free spins' feature reels replaced, with the view symbol
	/// that shows it, for the animation of the change.
	/// </summary>
	public class ConstReelsChangedDuringFreeSpinsSymbolData : ISideExperienceSymbolData
	{
		public ResultSymbolData resultSymbolData;
		public Symbol symbol;

		public ConstReelsChangedDuringFreeSpinsSymbolData(ResultSymbolData resultSymbolData)
		{
			this.resultSymbolData = resultSymbolData;
		}

		/// <summary>
		/// The directors and reels look this data up by SCATTER_CHANGE_REEL_EXPERIENCE.
		/// </summary>
		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.SCATTER_CHANGE_REEL_EXPERIENCE; }
		}
	}
}
