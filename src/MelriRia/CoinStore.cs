namespace MelriRia
{
	/// <summary>
	/// Texts of the coin store screens: the currency sign put before a pack's price.
	/// </summary>
	public static class CoinStore
	{
		public const string MONEY_SYMBOL = "$";
	}
}
