namespace MelriRia
{
	/// <summary>
	/// Where in the game a purchase was made, as reported with it (CoinStoreManager.ReportPurchase).
	/// </summary>
	public static class GAME_LOCATION_CONSTS
	{
		public const string MACHINE_LOCATION = "placementtype_Machine";
	}
}
