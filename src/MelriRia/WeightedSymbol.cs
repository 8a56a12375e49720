namespace MelriRia
{
	/// <summary>
	/// A symbol the symbols-to-wild experience may pick (SymbolsToWildConfiguration.weightedSymbols);
	/// symbol is its item identifier.
	/// </summary>
	[System.Serializable]
	public class WeightedSymbol
	{
		public string symbol;
	}
}
