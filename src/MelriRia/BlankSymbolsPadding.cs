/*
 * Replaces alternating rows of every reel with one configured blank symbol, both on the initial
 * grid and before each spin is calculated. A random draw per reel, weighted by that reel's odds,
 * decides whether even or odd rows are blanked. All other hooks do nothing, and it has no odds
 * parser, so the odds given at construction stay fixed.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class BlankSymbolsPadding : ISideExperience
    {
        private OddsData.SYMBOLS blankSymbol;
        /// <summary>
        /// Chance per reel that the even rows, rather than the odd rows, are blanked; reels beyond
        /// this list fall back to 0.5.
        /// </summary>
        private List<float> reelOdds;

        public BlankSymbolsPadding(OddsData.SYMBOLS blankSymbol, List<float> reelOdds)
        {
            this.reelOdds = reelOdds;
            this.blankSymbol = blankSymbol;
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

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
            ResultSymbolData[][] resultSymbolData = resultSet.actualSymbols;
            insertBlankSymbols(resultSymbolData, reelOdds);
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
        {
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

        public void addSideExperienceInitialData(ResultSet resultSet)
        {
            ResultSymbolData[][] resultSymbolData = resultSet.actualSymbols;
            //Initial odds is 0 this will create blank space every second each reel
            List<float> reelOdds = new List<float>();
            for (int i = 0; i < this.reelOdds.Count; i++)
            {
                reelOdds.Add(0);
            }
            insertBlankSymbols(resultSymbolData, reelOdds);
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
            return 0;
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        {
        }

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return null;
        }

        public void insertBlankSymbols(ResultSymbolData[][] resultSymbolData, List<float> reelOdds)
        {
            for (int i = 0; i < resultSymbolData.Length; ++i)
            {
                int firstOrSecond = 1;
                float modifier = 0.5f;
                // The bound check uses the stored list's count but reads the passed list, so the
                // passed list needs at least that many entries.
                if (i < this.reelOdds.Count)
                {
                    modifier = reelOdds[i];
                }
                float randomValue = UnityEngine.Random.Range(0f, 1f);

                // The float overload can return 1 itself, so odds of 1 always pick even rows. Odds
                // of 0 pick even rows only on an exact 0 draw. For example, with 5 rows, 0 blanks
                // rows 0, 2 and 4, and 1 blanks rows 1 and 3.
                if (randomValue <= modifier)
                {
                    firstOrSecond = 0;
                }

                // Every reel uses the row count of reel 0, so all reels must have at least that
                // many rows.
                for (int j = 0; j < resultSymbolData[0].Length; ++j)
                {
                    if (j % 2 == firstOrSecond)
                    {
                        // The blank is written as its enum name for the item identifier and its
                        // enum number for the symbol identifier.
                        resultSymbolData[i][j].itemIdentifier = blankSymbol.ToString();
                        resultSymbolData[i][j].symbolIdentifier = (int)blankSymbol;
                    }
                }
            }
        }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }
    }
}
