namespace MelriRia
{
	/// <summary>
	/// A machine's cascade kind (MachineSettingsData.cascadeType); it picks the cascade rule and
	/// pay table of a cascading machine.
	/// </summary>
	public enum CascadeType
	{
		NONE,
		NORMAL,
		NON_ADJACENT_PAY,
		MATCH_ANY,
		BURSTING
	}
}
