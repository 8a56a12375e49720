namespace MelriRia
{
	/// <summary>
	/// The currency a machine is played with (MachineSettingsData.currencyType, STANDARD by
	/// default); it decides which balance a spin's bet is taken from. STANDARD is the regular
	/// coins under the settings' default name.
	/// </summary>
	public enum CurrencyType
	{
		COINS,
		PREMIUM_COINS,
		STANDARD = COINS
	}
}
