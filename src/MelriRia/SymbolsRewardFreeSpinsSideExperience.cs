/*
 * Awards free spins once enough target symbols land. After calculation it counts result symbols
 * whose item identifier is in the configured list; if the count reaches the target amount, it sets
 * a hit flag and adds result data. That flag drives canCompleteExperience and shouldRewardScatter
 * and stays set until Reset. When limited to free spins, ModifyResultSetBeforeCalculation must run
 * first each spin so the after-calculation check sees the current free-spin state.
 */
using System.Collections.Generic;

namespace MelriRia {

    public class SymbolsRewardFreeSpinsSideExperience : ISideExperience
    {
        private List<string> targetSymbols;
        private int targetSymbolAmount;
        private int freeSpinsAmount;
        private bool targetHit;
        private bool inFreeSpins;
        private bool limitToFreeSpins;

        public SymbolsRewardFreeSpinsSideExperience(MachineSettings machine_settings)
        {
            SymbolsRewardFreeSpinsConfiguration experienceSettings = machine_settings.data.sideExperiencesConfiguration.symbolsRewardFreeSpinsConfiguration;
            targetSymbolAmount = experienceSettings.targetAmount;
            freeSpinsAmount = experienceSettings.freespinsReward;
            // Copies the configured symbols into a list so Contains can check membership.
            targetSymbols = new List<string>( experienceSettings.targetSymbols );
            limitToFreeSpins = experienceSettings.limitToFreeSpins;
        }

        public bool canCompleteExperience()
        {
            return targetHit;
        }

        public bool canCompleteExperienceInCascade()
        {
            // Cascades never complete this experience.
            return false;
        }

        public long getReward()
        {
            return 0;
        }

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
        {
            
        }

        public void SetOddsData(List<OddsData> oddsData)
        {
        }

        public void Reset()
        {
            targetHit = false;
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins )
        {
            // Saved for the free-spin limit check after calculation.
            this.inFreeSpins = inFreeSpins;
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
            
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
        {
            if( limitToFreeSpins && !inFreeSpins ) {
                return;
            }

            int symbolAmount = 0;
            // Uses getResultSymbolsList, not the within-dimensions list.
            foreach (var result in resultSet.actualSymbolsArray.getResultSymbolsList())
            {
                // Exact, case-sensitive match, counted once per position. E.g. with a target of 3,
                // three matching positions set the flag.
                if (targetSymbols.Contains(result.itemIdentifier))
                {
                    ++symbolAmount;
                }

            }
            if (symbolAmount >= targetSymbolAmount)
            {
                // Nothing here clears the flag, so once set it remains true until Reset.
                targetHit = true;
                resultSet.AddSideExperienceResultData(new SymbolsRewardFreeSpinsData(true));
            }
        }

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
            
        }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return targetHit;
        }

        public void addSideExperienceInitialData(ResultSet resultSet)
        {
            
        }

        public void OnAddedFreeSpins(int freeSpins)
        {
           
        }

        public void OnAddFlyingSackToSpinResult( ISpinResult spinresult )
        {
            
        }

        public void OnAddBonusToSpinResult( ISpinResult spinresult )
        {

        }

        public void onSpinEnded( ISpinResult spinResult )
        {
            
        }

        public int GetAdditionalFreeSpins()
        {
            // Returns the configured amount without checking whether the target was hit.
            return freeSpinsAmount;
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        {
        }

        public ISideExperienceOdds getSideExperinceOddsParser() {
            return null;
        }
    }
}
