namespace MelriRia
{
	/// <summary>
	/// A machine's jackpot (Jackpot, ProgressiveJackpot): its type and what it pays for a number of
	/// matching symbols.
	/// </summary>
	public interface IJackpot
	{
		eJackpotType JackpotType { get; }

		long getWinAmountByNumOfMatches(int numberOfMatches);
	}
}
