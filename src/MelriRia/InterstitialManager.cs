using System;

namespace MelriRia
{
	/// <summary>
	/// Keeps track of the interstitials shown to the player; the lobby and the machine report each
	/// interstitial they show, with its placement and source.
	/// </summary>
	public class InterstitialManager
	{
		public enum InterstitialSource
		{
			MELRIRIA
		}

		private static InterstitialManager _sharedManager;

		public void reportInterstitialShown(Player player, string placement, InterstitialSource source) { throw new NotImplementedException(); }

		public static InterstitialManager sharedManager()
		{
			if (_sharedManager == null)
			{
				_sharedManager = new InterstitialManager();
			}
			return _sharedManager;
		}
	}
}
