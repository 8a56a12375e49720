namespace MelriRia
{
	/// <summary>
	/// How a machine's wins are counted (MachineSettingsData.calculationType): along lines, in
	/// ways, or as match-any.
	/// </summary>
	public enum CalculationType
	{
		NORMAL,
		LINES,
		WAYS,
		MATCH_ANY
	}
}
