/*
 * Side feature contract that hooks into many points of a spin. There are hooks for odds before a
 * spin, for the ResultSet before and after win calculation and after a cascade, for wins once
 * calculated, and for free spins, flying sacks, bonuses, spin end and gamble end. Queries report
 * whether the feature can complete, its reward, any follow-up spin, extra free spins and whether a
 * scatter pays. Reset and the odds parser frame the feature's lifetime.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public interface ISideExperience
    {
        bool canCompleteExperience();

        bool canCompleteExperienceInCascade();

        long getReward();

        /// <summary>
        /// inFreeSpins defaults to false. The list is a List&lt;T&gt;, a reference type, so changes
        /// made to it are visible to the caller.
        /// </summary>
        void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false);

        void SetOddsData(List<OddsData> oddsData);

        void Reset();

        void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins);

        /// <summary>
        /// Gets both the line wins and the special wins as lists after calculation;
        /// ShouldRecalculateBigWinsAfterCalculation tells the caller whether big-win totals need
        /// recomputing.
        /// </summary>
        void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins);

        void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet);

        bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet);

        bool hasFollowUpSpin();

        void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols);

        bool shouldRewardScatter(ResultSet resultSet);

        void addSideExperienceInitialData(ResultSet resultSet);

        void OnAddedFreeSpins(int freeSpins);

        void OnAddFlyingSackToSpinResult(ISpinResult spinresult);

        void OnAddBonusToSpinResult(ISpinResult spinresult);

        void onSpinEnded(ISpinResult spinResult);

        int GetAdditionalFreeSpins();

        void onGambleEnd(long gambleWin, long gambleBet);

        /// <summary>
        /// Returns the ISideExperienceOdds that parses this feature's JSON odds.
        /// </summary>
        ISideExperienceOdds getSideExperinceOddsParser();
    }
}
