namespace MelriRia
{
	/// <summary>
	/// The kind of spin result: REGULAR for SpinResult, CASCADE for CascadingSpinResult (which
	/// FreeSpinSummaryDirector casts to when it sees CASCADE).
	/// </summary>
	public enum SPIN_RESULT_TYPE
	{
		REGULAR,
		CASCADE
	}
}
