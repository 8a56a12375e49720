/*
 * Works out a progressive jackpot payout for one bet. When the configuration enables progressive
 * jackpots, every configured tier whose minimum bet and match count are met is considered, and the
 * pick is paid from the player's balance for that tier. Otherwise the player's plain Jackpot
 * balance is paid. JackpotType reports the tier picked by the last configured lookup.
 */
namespace MelriRia
{
    public class ProgressiveJackpot : IJackpot
    {
        private IPlayer player;
        private ProgressiveJackpotConfiguration configuration;
        private int bet;
        private eJackpotType jackpotType;

        public ProgressiveJackpot(ProgressiveJackpotConfiguration jackpotConfiguration, IPlayer player, int bet)
        {
            this.bet = bet;
            this.player = player;
            configuration = jackpotConfiguration;
        }

        public long getWinAmountByNumOfMatches(int numOfMatches)
        {
            // The match count is raised by one before the comparison, so 2 matches are checked
            // against tiers that need up to 3.
            var winAmountPerScatters = getWinAmountPerScatters(numOfMatches + 1);
            return winAmountPerScatters;
        }

        public eJackpotType JackpotType
        {
            get
            {
                return jackpotType;
            }
        }

        private long getWinAmountPerScatters(int a)
        {
            if (configuration != null && configuration.hasProgressiveJackpot)
            {
                long winAmount = 0;
                // Reset on each configured lookup, so no tier carries over from an earlier call;
                // if no tier gets picked, the result is 0 with type REGULAR.
                jackpotType = eJackpotType.REGULAR;

                foreach (var jackpot in configuration.progressiveJackpots)
                {
                    if (bet >= jackpot.minimumBet && a >= jackpot.numOfMatches)
                    {
                        switch (jackpot.jackpotType)
                        {
                            case eJackpotType.BRONZE:
                                // A tier replaces the current pick only when its enum value is
                                // higher, so the qualifying tier with the largest enum value is
                                // paid wherever it sits in the list; with bet 100 and a = 4, a
                                // GOLD entry needing 5 matches is skipped because 4 < 5.
                                if ((int)eJackpotType.BRONZE > (int)jackpotType)
                                {
                                    winAmount = player.BronzeJackpot;
                                    jackpotType = eJackpotType.BRONZE;
                                }

                                break;
                            case eJackpotType.SILVER:
                                if ((int)eJackpotType.SILVER > (int)jackpotType)
                                {
                                    winAmount = player.SilverJackpot;
                                    jackpotType = eJackpotType.SILVER;
                                }

                                break;
                            case eJackpotType.GOLD:
                                if ((int)eJackpotType.GOLD > (int)jackpotType)
                                {
                                    winAmount = player.GoldJackpot;
                                    jackpotType = eJackpotType.GOLD;
                                }

                                break;
                        }
                    }
                }

                return winAmount;
            }

            // Also reached when configuration is null; JackpotType then keeps what an earlier
            // configured lookup left, or the enum's default value.
            return player.Jackpot;
        }
    }
}
