namespace MelriRia
{
	/// <summary>
	/// The spin button of Bonanza machines; MachineGUI keeps it clickable (to stop auto spin) while
	/// the reels turn.
	/// </summary>
	public class SpinButtonBonanza : SpinButton
	{
	}
}
