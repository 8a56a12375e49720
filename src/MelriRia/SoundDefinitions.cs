namespace MelriRia
{
	/// <summary>
	/// Names of sounds loaded by name (the coin purchase sound of the video-poker machine).
	/// </summary>
	public static class SoundDefinitions
	{
		public const string BUY_COINS = "BuyCoins";
	}
}
