namespace MelriRia
{
	/// <summary>
	/// The fixed option a fixed-option bonus pays (BonusConfiguration.fixedOptionBonusType): its
	/// value is the bonus score. The code names no value, so a machine's settings give the number.
	/// </summary>
	public enum FixedOptionBonusType
	{
	}
}
