/*
 * Turns a random number of ordinary symbols in a spin's result into wilds before wins are
 * calculated. ModifyResultSetBeforeCalculation lists every result symbol and drops the scatter and
 * wild kinds. It then asks getWildAmount for a weighted count from the free-spins or default table
 * and passes each randomly chosen symbol to setWildSymbol. setWildSymbol attaches a
 * JumpingWildsSideExperienceSymbolData holding the symbol's previous identifiers before
 * overwriting them with the wild ones. The other interface members return fixed values or do
 * nothing.
 */
using System;
using System.Collections.Generic;
using MelriRia;
using SimpleJSON;

namespace MelriRia
{
    /// <summary>
    /// The code for the Jumping Wilds Side Experience which decides which symbols should be randomly set to wild
    /// </summary>
    public class JumpingWildsSideExperience : ISideExperience
    {
        MachineSettings m_MachineSettings;
        JumpingWildsSideExperienceConfiguration m_Config;

        public JumpingWildsSideExperience(MachineSettings machinesettings)
        {
            this.m_MachineSettings = machinesettings;
            this.m_Config = machinesettings.data.sideExperiencesConfiguration.jumpingWildsSideExperienceConfiguration;
        }

        public bool ShouldRecalculateBigWinsAfterCalculation (ResultSet resultSet)
        {
            return false;
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation (List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
        }

        public bool shouldRewardScatter (ResultSet resultSet)
        {
            return false;
        }

        public int GetAdditionalFreeSpins ()
        {
            return 0;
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

        public void ModifyResultSetBeforeCalculation (ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
            List<ResultSymbolData> availableSymbols = resultSet.actualSymbolsArray.getResultSymbolsList();

            // Scatter, wild, buffalo bonus scatter and special wild symbols are never candidates,
            // so existing special symbols are not overwritten and an existing wild is not spent on
            // a second conversion.
            int removedItemCount = availableSymbols.RemoveAll(delegate (ResultSymbolData a) {
                switch (a.symbolIdentifier)
                {
                    case (int)Symbol.SymbolIdentifier.SCATTER:
                    case (int)Symbol.SymbolIdentifier.WILD:
                    case (int)Symbol.SymbolIdentifier.BONUS_BUFFALO_SCATTER:
                    case (int)Symbol.SymbolIdentifier.SPECIAL_WILD:
                        return true;
                        
                    default:
                        return false;
                }
            });

            int amount = this.getWildAmount(inFreeSpins);
            for (int i = 0; i < amount; i++)
            {
                // Each pick is removed from the list, so no symbol is chosen twice; if the count
                // exceeds the candidates, say 3 wilds with 2 candidates, only 2 are placed before
                // the loop stops.
                if (availableSymbols.Count > 0)
                {
                    // Unity's integer Random.Range excludes its upper bound, so the index always
                    // falls inside the list.
                    int randomIndex = UnityEngine.Random.Range(0, availableSymbols.Count);
                    ResultSymbolData selectedSymbol = availableSymbols[randomIndex];
                    availableSymbols.RemoveAt(randomIndex);

                    this.setWildSymbol(selectedSymbol);
                } else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// The chosen table must hold at least one entry, since both the single-entry shortcut and
        /// the closing fallback read its first element.
        /// </summary>
        int getWildAmount(bool inFreeSpins)
        {
            WeightedValue[] integerArray;

            if (inFreeSpins)
                integerArray = this.m_Config.amountInScatter;
            else
                integerArray = this.m_Config.amountDefault;

            //If only one value in the array, return it directly
            if (integerArray.Length == 1)
            {
                // A single entry is returned without a random draw, whatever its weight.
                return integerArray[0].value;
            }

            // Sum up the weights of all values
            int maxWeight = 0;
            // The summed weights set the range of the draw, from 0 up to but not including the
            // total.
            for (int i = 0; i < integerArray.Length; i++)
            {
                maxWeight += integerArray[i].weight;
            }

            // Pick a random point within the total weight
            int rand = UnityEngine.Random.Range(0, maxWeight);

            // Start our frequency counter thats set at 0 by default
            int frequencyCounter = 0;

            // Accumulate the weights until the random point is reached
            for (int i = 0; i < integerArray.Length; i++)
            {
                // With weights 5, 3 and 2 the total is 10 and the draw is 0 to 9: 0 to 4 picks the
                // first value, 5 to 7 the second, and 8 or 9 the third; with all weights zero no
                // running sum exceeds the draw and the first value is returned.
                frequencyCounter += integerArray[i].weight;
                if (rand < frequencyCounter)
                {
                    return integerArray[i].value;
                }
            }
            // If something went wrong, just return the first result
            return integerArray[0].value;
        }

        void setWildSymbol(ResultSymbolData symbolData)
        {
            JumpingWildsSideExperienceSymbolData replacementData = new JumpingWildsSideExperienceSymbolData();
            // The previous identifiers are stored first, since afterwards the symbol itself only
            // reports the wild identifiers.
            replacementData.preItemIdentifier   = symbolData.itemIdentifier;
            replacementData.preSymbolIdentifier = symbolData.symbolIdentifier;
            symbolData.AddSideExperienceData(replacementData);

            // Marked as WILD, so it pays as a wild and a later pass of this experience's filter
            // will not pick this symbol again.
            symbolData.symbolIdentifier = (int)Symbol.SymbolIdentifier.WILD;
            // Enum ToString gives the member name, so the item identifier becomes the text WILD.
            symbolData.itemIdentifier   = OddsData.SYMBOLS.WILD.ToString();
        }

        public void ModifyResultSetAfterCalculation (ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
        {
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public void ModifyResultSetAfterCascade (ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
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

        public void onGambleEnd (long gambleWin, long gambleBet)
        {
        }

        public ISideExperienceOdds getSideExperinceOddsParser ()
        {
            return null;
        }
    }

    /// <summary>
    /// Attached to each symbol turned wild by JumpingWildsSideExperience and reported under the
    /// JUMPING_WILDS_EXPERIENCE data type.
    /// </summary>
    public class JumpingWildsSideExperienceSymbolData : ISideExperienceSymbolData
    {
        /// <summary>
        /// Identifiers the symbol had before it was turned wild, filled in by setWildSymbol, which
        /// does not set the symbol field.
        /// </summary>
        public string   preItemIdentifier;  
        public int      preSymbolIdentifier;
        public Symbol   symbol;

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.JUMPING_WILDS_EXPERIENCE; }
        }
    }
}
