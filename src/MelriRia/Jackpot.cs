/*
 * Regular jackpot whose payout is fixed in the constructor: a bet below minimumBet zeroes it, so
 * bet 5 with minimum 10 pays 0, and the match count is ignored.
 */
namespace MelriRia
{
	public class Jackpot : IJackpot
	{
		private long jackpotAmount;

		public Jackpot(long jackpotAmount, int bet = 1, int minimumBet = 1)
		{
			if (bet >= minimumBet)
			{
				this.jackpotAmount = jackpotAmount;
			} else
			{
				this.jackpotAmount = 0;
			}
		}

		public long getWinAmountByNumOfMatches(int numberOfMatches)
		{
			return jackpotAmount;
		}

		public eJackpotType JackpotType
		{
			get
			{
				return eJackpotType.REGULAR;
			}
		}
	}
}
