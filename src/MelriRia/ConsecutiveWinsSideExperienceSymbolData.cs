using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Consecutive-wins data of one result symbol: its identifiers before any change, the symbols
	/// it may change to, whether it turns wild now or is a build-up symbol, and the reel and view
	/// symbol for the animation.
	/// </summary>
	public class ConsecutiveWinsSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public List<OddsData.SYMBOLS> AvailableSymbolToChange;
		public bool IsBuildUpSymbol;
		public string OrigItemIdentifier;
		public int OrigSymbolIdentifier;
		public Reel Reel;
		public bool ShouldChange;
		public Symbol Symbol;

		public ConsecutiveWinsSideExperienceSymbolData(int origSymbolIdentifier, string origItemIdentifier, List<OddsData.SYMBOLS> availableSymbolToChange, bool shouldChange, bool isBuildUpSymbol)
		{
			OrigSymbolIdentifier = origSymbolIdentifier;
			OrigItemIdentifier = origItemIdentifier;
			AvailableSymbolToChange = availableSymbolToChange;
			ShouldChange = shouldChange;
			IsBuildUpSymbol = isBuildUpSymbol;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.CONSECUTIVE_WINS; }
		}
	}
}
