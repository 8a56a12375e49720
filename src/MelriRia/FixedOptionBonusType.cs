namespace MelriRia
{
	/// <summary>
	/// The set of options a fixed-option bonus pays from (BonusConfiguration.fixedOptionBonusType).
	/// The code names no value.
	/// </summary>
	public enum FixedOptionBonusType
	{
	}
}
