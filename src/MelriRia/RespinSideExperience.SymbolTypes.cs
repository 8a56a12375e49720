namespace MelriRia {
	public partial class RespinSideExperience {
		/// <summary>
		/// The symbol type (OddsData.SYMBOLS) of an item identifier, as the machine's height
		/// configuration declares it.
		/// </summary>
		private int FindSymbolTypeOfNameFromSymbolData(string symbolName) {
			return (int)_machineSettings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId(symbolName).symbolIdentifier;
		}
	}
}
