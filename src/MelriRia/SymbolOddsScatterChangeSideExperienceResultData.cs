/*
 * Result record added to the result set when a symbol is drawn, holding the one-based chosen
 * symbol and the odds increase; the director copies it onto wins. It also carries an original item
 * and symbol identifier and a Symbol, set through initSymbolData or the properties.
 */
namespace MelriRia
{
	using MelriRia;
	
	public class SymbolOddsScatterChangeSideExperienceResultData : ISideExperienceResultData
	{
		private int m_chosenSymbol;
		private int m_oddsIncreaseForChosenSymbol;
		public string m_origItemIdentifier;
		public int m_origSymbolIdentifier;
		public Symbol m_symbol;
		private bool m_shouldSymbolDataBeInitialized;

		public SymbolOddsScatterChangeSideExperienceResultData()
		{
		}
		
		/// <summary>
		/// One-based, one more than the value held in the symbol data.
		/// </summary>
		public int ChosenSymbol
		{
			get { return m_chosenSymbol; }
			set { m_chosenSymbol = value; }
		}
		
		public int OddsIncreaseForChosenSymbol
		{
			get { return m_oddsIncreaseForChosenSymbol; }
			set { m_oddsIncreaseForChosenSymbol = value; }
		}
		
		/// <summary>
		/// Exposes m_shouldSymbolDataBeInitialized, which only initSymbolData and this setter
		/// change.
		/// </summary>
		public bool IsNeedsToBeChanged
		{
			get { return m_shouldSymbolDataBeInitialized;}
			set { m_shouldSymbolDataBeInitialized = value; }
		}

		public int OrigSymbolIdentifier
		{
			get { return m_origSymbolIdentifier; }
			set { m_origSymbolIdentifier = value; }
		}

		public string OrigItemIdentifier
		{
			get { return m_origItemIdentifier; }
			set { m_origItemIdentifier = value; }
		}

		public Symbol Symbol
		{
			get { return m_symbol; }
			set { m_symbol = value; }
		}

		public void initSymbolData(string origItemIdentifier, int origSymbolIdentifier)
		{
			m_origItemIdentifier = origItemIdentifier;
			m_origSymbolIdentifier = origSymbolIdentifier;
			m_shouldSymbolDataBeInitialized = true;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.SYMBOL_ODDS_SCATTER_CHANGE; }
		}
	}
}
