namespace MelriRia
{
	/// <summary>
	/// A symbol picked by its odds (SymbolsGenerator.GetNormalSymbolByOdds): its item identifier
	/// and symbol type.
	/// </summary>
	public class SymbolOddsData
	{
		public string itemIdentifier;
		public OddsData.SYMBOLS symbolType;
	}
}
