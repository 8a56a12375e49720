using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Keeps track of the interstitials shown to the player; the lobby and the machine report each
	/// interstitial they show, with its placement and source, to analytics.
	/// </summary>
	public class InterstitialManager
	{
		private const string INTERSTITIAL_SHOWN_EVENT = "Interstitial Shown";

		public enum InterstitialSource
		{
			MELRIRIA
		}

		private static InterstitialManager _sharedManager;

		public void reportInterstitialShown(Player player, string placement, InterstitialSource source)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "placement", placement }, { "source", source.ToString() } };
			AnalyticsManager.sharedManager().reportEventWithStandardParameters(INTERSTITIAL_SHOWN_EVENT, parameters);
		}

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
