/*
 * Marks free spins for the on-reels wild feature and reports whether it has done so. In a free
 * spin, ModifyResultSetBeforeCalculation attaches wild side-experience data to element 0 of the
 * first five result columns and sets receivedInitialData. canCompleteExperience and
 * canCompleteExperienceInCascade return that flag until Reset clears it. The remaining hooks
 * change nothing and report no reward, scatter, follow-up spin or extra free spins.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MelriRia
{
    public class OnReelsWildSideExperience : ISideExperience
    {
        SpinResultsCalcualtor spinResultsCalcualtor;
        /// <summary>
        /// Becomes true when a free-spin result set is modified and stays true until Reset; outside
        /// free spins nothing here sets it.
        /// </summary>
        private bool receivedInitialData;

        public OnReelsWildSideExperience(SpinResultsCalcualtor resultCalculator, MachineSettings machineSettings)
        {
            this.spinResultsCalcualtor = resultCalculator;
        }

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }
        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }
        public void onGambleEnd(long gambleWin, long gambleBet)
        {
        }
        /// <summary>
        /// Completion is allowed only after a free-spin result set has been marked since the last
        /// Reset.
        /// </summary>
        public bool canCompleteExperience()
        {
            return receivedInitialData;
        }
        public bool canCompleteExperienceInCascade()
        {
            return receivedInitialData;
        }
        public void onSpinEnded(ISpinResult spinResult)
        {
        }
        public bool hasFollowUpSpin()
        {
            return false;
        }
        public long getReward()
        {
            return 0;
        }
        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpin = false)
        {
        }
        public void SetOddsData(List<OddsData> oddsData)
        {
        }
        public void Reset()
        {
            receivedInitialData = false;
        }
        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
        }
        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
            // Outside free spins nothing is attached and the flag keeps its current value.
            if(inFreeSpins)
            {
                // One instance is passed to all five calls. Indexes 0 to 4 require actualSymbols
                // to have at least five entries, each with an element 0, or the indexing fails.
                OnReelsWildSymbolData onReelsWildData = new OnReelsWildSymbolData(true);
                resultSet.actualSymbols[0][0].AddSideExperienceData(onReelsWildData);
                resultSet.actualSymbols[1][0].AddSideExperienceData(onReelsWildData);
                resultSet.actualSymbols[2][0].AddSideExperienceData(onReelsWildData);
                resultSet.actualSymbols[3][0].AddSideExperienceData(onReelsWildData);
                resultSet.actualSymbols[4][0].AddSideExperienceData(onReelsWildData);

                receivedInitialData = true;
            }
        }
        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
        {
        }
        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
        }
        public void addSideExperienceInitialData(ResultSet resultSet)
        {
        }
        public int GetAdditionalFreeSpins()
        {
            return 0;
        }
        public void OnAddedFreeSpins(int freeSpins)
        {
        }
        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return null;
        }
        public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
        {
        }
        public void OnAddBonusToSpinResult(ISpinResult spinResult)
        {
        }
    }
}
