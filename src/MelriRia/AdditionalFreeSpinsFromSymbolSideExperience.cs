/*
 * Attaches randomly drawn extra free spins to chosen symbols on the reels and reports their total
 * through the scatter win and GetAdditionalFreeSpins. ModifyResultSetBeforeCalculation runs first
 * each spin. It clears the previous total, scans the visible grid, draws a spin count for each
 * matching symbol from the odds parser's weights, tags the symbol and sums the total.
 * ModifyWinningSymbolsCombinationWinsAfterCalculation then adds that total to the first scatter
 * win. shouldRewardScatter and canCompleteExperience read the same total, so they reflect a spin
 * only after its scan.
 */
using System.Collections.Generic;
using MelriRia;
using UnityEngine;

namespace MelriRia
{
    public class AdditionalFreeSpinsFromSymbolSideExperience : ISideExperience
    {
        private List<OddsData.SYMBOLS> symbolsList;
        /// <summary>
        /// When true, the scan runs only while inFreeSpins is passed as true.
        /// </summary>
        private bool onlyDuringFreeSpins;
        /// <summary>
        /// Running total for the current spin, rebuilt by every ModifyResultSetBeforeCalculation
        /// and zeroed by Reset.
        /// </summary>
        private int numberOfCompleteSideExperiences = 0;
        private WinningSymbolsCombination winningSymbolCombination;
        AdditionalFreeSpinsFromSymbolSideExperienceOdds oddsParser;
        /// <summary>
        /// Column index and index within the reel of each tagged symbol, cleared at the start of
        /// each scan.
        /// </summary>
        private List<Vector2> additionalFreeSpinsCordinates = new List<Vector2>();

        public AdditionalFreeSpinsFromSymbolSideExperience(List<OddsData.SYMBOLS> symbolsList, bool isOnlyDuringFreeSpins)
        {
            // The parser starts with its built-in weights, and getSideExperinceOddsParser hands
            // out this same instance, so server odds parsed into it change later draws here.
            this.oddsParser = new AdditionalFreeSpinsFromSymbolSideExperienceOdds();
            this.symbolsList = symbolsList;
            this.onlyDuringFreeSpins = isOnlyDuringFreeSpins;

        }

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }

        /// <summary>
        /// The drawn free spins are banked as a scatter's are.
        /// </summary>
        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return numberOfCompleteSideExperiences > 0;
        }

        public bool canCompleteExperience()
        {
            return numberOfCompleteSideExperiences > 0;
        }

        public bool canCompleteExperienceInCascade()
        {
            return false;
        }

        /// <summary>
        /// Reward player with additional free spins
        /// </summary>
        public long getReward()
        {
            // No coin reward; the spins reach the player through the scatter win amount and
            // GetAdditionalFreeSpins.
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
            numberOfCompleteSideExperiences = 0;
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins,
            List<WinningSymbolsCombination> specialWins)
        {
            // Only the first scatter win is raised, and with no scatter among the special wins
            // nothing changes. Example: a scatter win amount of 10 with a total of 2 becomes 12.
            for (int i = 0; i < specialWins.Count; i++)
            {
                if (specialWins[i].symbolType == OddsData.SYMBOLS.SCATTER)
                {
                    WinningSymbolsCombination temp = new WinningSymbolsCombination(specialWins[i].winningLine,
                        specialWins[i].winningSymbols,
                        specialWins[i].winAmount + numberOfCompleteSideExperiences,
                        specialWins[i].symbolType);

                    specialWins[i] = temp;
                    break;
                }
            }
        }


        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds,
            bool inFreeSpins)
        {
            this.numberOfCompleteSideExperiences = 0;
            additionalFreeSpinsCordinates.Clear();

            // Equivalent to not onlyDuringFreeSpins or inFreeSpins, so outside free spins only the
            // free-spins-only setup skips the scan.
            if (onlyDuringFreeSpins == false || (inFreeSpins && onlyDuringFreeSpins == true))
            {
                // The trimmed array holds the same symbol objects as the result set, so data added
                // here is visible on the result set itself.
                ResultSymbolData[][] tempResultSet = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();

                for (int i = 0; i < tempResultSet.Length; i++)
                {
                    for (int j = 0; j < tempResultSet[i].Length; j++)
                    {
                        if (symbolsList.Contains((OddsData.SYMBOLS)tempResultSet[i][j].symbolIdentifier))
                        {
                            int chooseFreeSpins = resultFreeSpins((OddsData.SYMBOLS)tempResultSet[i][j].symbolIdentifier);
                            if (chooseFreeSpins > 0)
                            {
                                tempResultSet[i][j].AddSideExperienceData(
                                    new AdditionalFreeSpinsSymbolDataSideExperience(chooseFreeSpins));
                                // The symbol keeps the full drawn count while the total grows by
                                // one less: a draw of 3 adds 2, and a draw of 1 adds nothing.
                                chooseFreeSpins--;
                                additionalFreeSpinsCordinates.Add(new Vector2(i, j));
                                numberOfCompleteSideExperiences += chooseFreeSpins;
                            }
                        }
                    }
                }
            }

            winningSymbolCombination = new WinningSymbolsCombination(0, additionalFreeSpinsCordinates,
                numberOfCompleteSideExperiences, OddsData.SYMBOLS.SCATTER);
        }
        
        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds,
            long winAmount, long totalBet)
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

        public void OnAddFlyingSackToSpinResult(ISpinResult spinresult)
        {
        }

        public void OnAddBonusToSpinResult(ISpinResult spinresult)
        {
        }

        public void onSpinEnded(ISpinResult spinResult)
        {
        }

        public int GetAdditionalFreeSpins()
        {
            return numberOfCompleteSideExperiences;
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        {
        }

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return oddsParser;
        }

        /// <summary>
        /// Weighted draw over OddsPerFreeSpins that returns the NumberOfFreeSpins entry at the same
        /// index. With defaults {10, 5, 2} and {1, 2, 3}, the total is 17 and Random.Range gives 0
        /// to 16; 0-9 give 1, 10-14 give 2, 15-16 give 3.
        /// </summary>
        private int resultFreeSpins(OddsData.SYMBOLS symbol)
        {
            int totalOdds = 0;
            for (int i = 0; i < oddsParser.OddsPerFreeSpins.Length; i++)
            {
                totalOdds += oddsParser.OddsPerFreeSpins[i];
            }

            var randomValue = Random.Range(0, totalOdds);

            int cumOdds = 0;
            for (int i = 0; i < oddsParser.OddsPerFreeSpins.Length; i++)
            {
                cumOdds += oddsParser.OddsPerFreeSpins[i];
                if (randomValue < cumOdds)
                {
                    return oddsParser.NumberOfFreeSpins[i];
                }
            }

            // Reached when no cumulative weight exceeds the draw, as when all weights are zero.
            return oddsParser.NumberOfFreeSpins[0];
        }
    }
}
