using System;

namespace MelriRia
{
	/// <summary>
	/// A machine's exchange between premium coins and regular coins, used when a spin is paid in
	/// premium coins (MachineSettingsData.premiumCoinConfigurations).
	/// </summary>
	[Serializable]
	public class PremiumCoinConfigurations
	{
		/// <summary>
		/// Regular coins one premium coin is worth; 1 unless the machine's settings give a rate.
		/// </summary>
		public int regularCoinsPerPremiumCoin = 1;

		public int ConvertPremiumCoinsToRegularCoins(int premiumCoins)
		{
			return premiumCoins * regularCoinsPerPremiumCoin;
		}

		/// <summary>
		/// Rounded down to whole premium coins, so a charge (negative) left short by the per-line
		/// split still costs the premium coins that were staked.
		/// </summary>
		public long ConvertRegularCoinsToPremiumCoins(int regularCoins)
		{
			return (long)Math.Floor((double)regularCoins / regularCoinsPerPremiumCoin);
		}
	}
}
