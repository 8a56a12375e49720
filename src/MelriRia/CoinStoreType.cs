namespace MelriRia
{
	/// <summary>
	/// The kind of a coin store screen (ICoinStoreScreen.type), reported with its purchases.
	/// </summary>
	public enum CoinStoreType
	{
		REGULAR_COIN_STORE,
		HORIZONTAL_OFFERS_COIN_STORE,
		ONE_CLICK_COIN_STORE,
		COMBINED_STORE
	}
}
