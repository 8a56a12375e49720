/*
 * Analytics event names for coin purchases, including standard coin pack purchases.
 */
namespace MelriRia
{
	public partial class CombinedCoinStoreHorizontal
	{
		private string eventCoinPurchased = "coin_store_coin_purchased";
		private string standardCoinPackPurchased = "standard_coin_pack_purchased";
	}
}
