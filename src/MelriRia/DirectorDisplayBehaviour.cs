namespace MelriRia
{
	/// <summary>
	/// How SpinDirector paces the display of a spin's result and its win lines; Machine passes
	/// AUTO_SPIN_DISPLAY for auto-spins, and a player's own spin shows with DEFAULT_DISPLAY.
	/// </summary>
	public enum DirectorDisplayBehaviour
	{
		AUTO_SPIN_DISPLAY,
		WAIT_FOR_LINE_DISPLAY,
		WAIT_FOR_LINE_DISPLAY_DELAY_LOSE,
		DEFAULT_DISPLAY
	}
}
