using System;

namespace MelriRia
{
	/// <summary>
	/// A machine's exchange between premium coins and regular coins, used when a spin is paid in
	/// premium coins (MachineSettingsData.premiumCoinConfigurations).
	/// </summary>
	public class PremiumCoinConfigurations
	{
		public int ConvertPremiumCoinsToRegularCoins(int premiumCoins) { throw new NotImplementedException(); }
		public long ConvertRegularCoinsToPremiumCoins(int regularCoins) { throw new NotImplementedException(); }
	}
}
