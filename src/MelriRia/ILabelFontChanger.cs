namespace MelriRia
{
	/// <summary>
	/// A component on the machine's bet labels that shows them in the disabled color while the balance
	/// cannot cover the total bet, and restores the normal color.
	/// </summary>
	public interface ILabelFontChanger
	{
		void ChangeColorToDisabledBet();
		void RevertColorToEnabledBet();
	}
}
