namespace MelriRia
{
	/// <summary>
	/// A symbol picked by its odds (SymbolsGenerator.GetNormalSymbolByOdds): its item identifier
	/// and symbol type; an item's odds (OddsData.getOddForSymbol) also give its weight.
	/// </summary>
	public class SymbolOddsData
	{
		public string itemIdentifier;
		public OddsData.SYMBOLS symbolType;
		public int probability;
	}
}
