namespace MelriRia
{
	/// <summary>
	/// The bonus part of a spin result: the bonus score, its multiplier and the coins won.
	/// </summary>
	public class BonusResult
	{
		public int bonusMultiplier;
		public int bonusScore;
		public long bonusWin;
	}
}
