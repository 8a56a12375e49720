namespace MelriRia
{
	/// <summary>
	/// The data of a network interstitial that AdManager hands to the screen showing it: its placement.
	/// </summary>
	public class InterstitialData
	{
		public string placement;
	}
}
