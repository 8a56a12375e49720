/*
 * Before each calculation, picks one symbol name from the configured weighted symbols and turns
 * every result symbol with that item identifier into a wild. Each converted symbol keeps a record
 * of its original numeric identifier, and the chosen name is added to the result set. Result data
 * is added even when no symbol matched. The other hooks do nothing.
 */
using System.Collections.Generic;

namespace MelriRia {

	public class SymbolsToWildSideExperience : ISideExperience
    {
        /// <summary>
        /// Numeric identifier written to every converted symbol, together with the WILD item
        /// identifier.
        /// </summary>
        private const int WILD_SYMBOL_IDENTIFIER = 10;

        private WeightedSymbol[] _weightedSymbols;

        public SymbolsToWildSideExperience(MachineSettings settings)
        {
            _weightedSymbols = settings.data.sideExperiencesConfiguration.symbolsToWildConfiguration.weightedSymbols;
        }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }

        public bool canCompleteExperience()
        {
            return false;
        }

        public bool canCompleteExperienceInCascade()
        {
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
        }

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
            // The full result list, not just the part within dimensions, is scanned.
            List<ResultSymbolData> results = resultSet.actualSymbolsArray.getResultSymbolsList();
            string targetSymbol = GetRandomSymbol();

            foreach (var result in results){
                // String == compares by value and case-sensitively.
                if (result.itemIdentifier == targetSymbol) {
                    SymbolsToWildSideExperienceSymbolData symbolData = new SymbolsToWildSideExperienceSymbolData();
                    // Saved before the overwrite so the original type is still available
                    // afterwards.
                    symbolData.preSymbolType = result.symbolIdentifier;

                    result.symbolIdentifier = WILD_SYMBOL_IDENTIFIER;
                    result.itemIdentifier = OddsData.SYMBOLS.WILD.ToString();
                    result.AddSideExperienceData(symbolData) ;
                }
            }

            SymbolsToWildSideExperienceResultData sideExperienceResult = new SymbolsToWildSideExperienceResultData();
            sideExperienceResult.sharedSymbolTag = targetSymbol; 

            resultSet.AddSideExperienceResultData( sideExperienceResult);
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
        {
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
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

        public void onSpinEnded(ISpinResult spinResult)
        {
        }

        public int GetAdditionalFreeSpins()
        {
            return 0;
        }

        private string GetRandomSymbol()
        {
            // Picks uniformly over array entries without reading any weight; Random.Range with
            // ints excludes the upper bound, giving 0 to Length-1.
            return _weightedSymbols[UnityEngine.Random.Range(0, _weightedSymbols.Length)].symbol;
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        {
        }

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return null;
        }
    }
}
