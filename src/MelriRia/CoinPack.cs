namespace MelriRia
{
	/// <summary>
	/// Coin pack names: the server's default pack tag must start with DEFAULT_TAG for the coin
	/// stores to preselect it (as HorizontalOffersCoinStoreScreen checks with the same prefix).
	/// </summary>
	public static class CoinPack
	{
		public const string DEFAULT_TAG = "PC";
	}
}
