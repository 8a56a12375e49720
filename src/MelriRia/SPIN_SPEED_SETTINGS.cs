namespace MelriRia
{
	/// <summary>
	/// The reel speed the player chose on the spin button: the default speed or quick spin.
	/// </summary>
	public enum SPIN_SPEED_SETTINGS
	{
		DEFAULT,
		QUICK
	}
}
