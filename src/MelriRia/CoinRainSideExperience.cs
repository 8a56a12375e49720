/*
 * Grants an occasional bonus worth a multiple of the spin's bet after each spin is calculated. The
 * odds parser supplies the rarity and the multiplier. When the chance hits, it sets a flag that
 * makes the experience completable until Reset clears it. It also attaches result data with the
 * reward to the result set and reports an analytics event. getReward recomputes the value from the
 * stored bet on every call, so it depends on the latest calculated spin.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class CoinRainSideExperience : ISideExperience
    {
        private CoinRainSideExperienceOdds oddsParser;

        private long currentSpinTotalBet;
        /// <summary>
        /// Stays true after a hit until Reset, so canCompleteExperience keeps reporting true across
        /// later calls.
        /// </summary>
        private bool chanceHappened;

        public CoinRainSideExperience()
        {
            oddsParser = new CoinRainSideExperienceOdds();
        }

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
        }

        public int GetAdditionalFreeSpins()
        {
            return 0;
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        {
        }

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpin = false)
        {
        }

        public void SetOddsData(List<OddsData> oddsData)
        {
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public bool canCompleteExperience()
        {
            return chanceHappened;
        }

        public bool canCompleteExperienceInCascade()
        {
            return false;
        }

        public long getReward()
        {
            // The product is truncated to a whole number, then rounded down to a multiple of ten.
            // With a bet of 1234 and a multiplier of 3, 3702 becomes 3700.
            long reward = (long)(currentSpinTotalBet * oddsParser.totalBetModifier);
            reward -= (reward % 10);
            return reward;
        }

        public void Reset()
        {
            currentSpinTotalBet = 0;
            chanceHappened = false;
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
        {
            // The bet is stored before the check so getReward uses this spin's spent bet.
            currentSpinTotalBet = spentTotalBet;

            // The first draw is 0 once in onceEveryXSpins on average, 1 in 300 by default. Rewards
            // below 100 are never granted, so small bets cannot trigger it.
            if (0 == UnityEngine.Random.Range(0, oddsParser.onceEveryXSpins) && 100 <= getReward() && 0 == UnityEngine.Random.Range(0, 0))
            {
                chanceHappened = true;
                // The same reward value is both stored in the result data and sent as the
                // analytics parameter.
                resultSet.AddSideExperienceResultData(new CoinRainSideExperienceResultData(getReward()));
                AnalyticsManager.sharedManager().reportEventWithStandardParameters(A.j.afs(66118), new Dictionary<string, string>() { { A.j.afs(66137), getReward().ToString() } });
            }
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
        }

        public void addSideExperienceInitialData(ResultSet resultSet)
        {
        }


        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return oddsParser;
        }

        public void OnAddedFreeSpins(int freeSpins)
        {
        }

        public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
        {
        }

        public void OnAddBonusToSpinResult(ISpinResult spinResult)
        {
        }

        public void onSpinEnded(ISpinResult spinResult)
        {
        }
    }
}
