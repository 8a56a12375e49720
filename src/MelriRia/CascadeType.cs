namespace MelriRia
{
	/// <summary>
	/// A machine's cascade kind (MachineSettingsData.cascadeType); it picks the cascade rule and
	/// pay table of a cascading machine. NON_ADJACENT_PAY is the service's name for the pay
	/// table's NORMAL: both pay their plain wins and collapse them (CascadingLogic).
	/// </summary>
	public enum CascadeType
	{
		NONE,
		NORMAL,
		NON_ADJACENT_PAY = NORMAL,
		MATCH_ANY,
		BURSTING
	}
}
