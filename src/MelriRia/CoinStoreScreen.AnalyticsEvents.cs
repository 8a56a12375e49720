/*
 * Analytics event names of the coin store: store entered, coins purchased.
 */
namespace MelriRia
{
	public partial class CoinStoreScreen
	{
		private static string eventEnterCoinStore = "coin_store_entered";
		private string eventCoinPurchased = "coin_store_coin_purchased";
	}
}
