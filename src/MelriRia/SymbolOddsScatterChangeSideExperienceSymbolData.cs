/*
 * Per-symbol tag attached to row 0 of each reel during free spins, holding the chosen symbol as a
 * zero-based value, one less than in the result data, and the truncated odds increase.
 */
namespace MelriRia
{
	public class SymbolOddsScatterChangeSideExperienceSymbolData : ISideExperienceSymbolData
	{
		private int m_chosenSymbol;
		private int m_oddsIncreaseForSymbol;
		
		public SymbolOddsScatterChangeSideExperienceSymbolData(int chosenSymbol, int oddsIncreaseForSymbol)
		{
			m_chosenSymbol = chosenSymbol;	
			m_oddsIncreaseForSymbol = oddsIncreaseForSymbol;
		}
		
		public int OddsIncreaseForSymbol
		{
			get { return m_oddsIncreaseForSymbol; }
			set { m_oddsIncreaseForSymbol = value; }
		}
	
		public int ChosenSymbol
		{
			get { return m_chosenSymbol; }
			set { m_chosenSymbol = value; }
		}
		
		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.SYMBOL_ODDS_SCATTER_CHANGE; }
		}
	}
}
