/*
 * Decides, spin by spin, whether symbols on the result grid get marked for swapping and how. It
 * does not change the symbols themselves: each chosen symbol gains a
 * SymbolSwappingSideExperienceSymbolData entry. ModifyResultSetBeforeCalculation runs first and
 * records whether the spin is a scatter or free-spin spin, falls in a respin window, or must be
 * left to sticky symbols. ModifyResultSetAfterCalculation then picks the respin, scatter or normal
 * swapping method from configuration, rolls the odds and dispatches to the uniform, non-uniform or
 * singular helper. Those helpers read the grid and its two lengths from fields set just before
 * dispatch, so they cannot be called on their own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class SymbolSwappingSideExperience : ISideExperience
    {
        /// <summary>
        /// These three caps go to the calculator in ModifyResultSetBeforeCalculation, and only
        /// hasScatter is read from that pre-pass result.
        /// </summary>
        private const int originalMaxFreeSpinsTriggerInSymbolSwappingSideExperience = 25;

        private const int originalMaxRespinsTriggerInSymbolSwappingSideExperience = 1;

        private const int originalMaxScatterTriggerInSymbolSwappingSideExperience = 1;

        /// <summary>
        /// Applied only to the SINGULAR method on a respin-triggered spin, so base odds of 0.2
        /// become 0.34.
        /// </summary>
        private const float symbolSwappingOddsMultiplierForSingularSymbolSwappingOnRespin = 1.7f;

        /// <summary>
        /// The grid taken in ModifyResultSetAfterCalculation, whose outer index runs to widthLength
        /// and inner index to heightLength. It stays null until the first swap roll passes.
        /// </summary>
        private ResultSymbolData[][] actualSymbols;

        private SpinResultsCalcualtor calculator;

        /// <summary>
        /// When set, ModifyResultSetAfterCalculation attaches no swapping data for this spin.
        /// </summary>
        private bool runForcedStickySideExperience;

        private MachineSettings machineSettings;

        private SideExperiencesConfiguration sideExperienceConfiguration;

        /// <summary>
        /// Counts the spins still inside a respin window. It is set to 2 on a respin and
        /// decremented in the same call, so both the respin spin and the next spin count as
        /// respin-triggered.
        /// </summary>
        private int respinsLeft;

        private SymbolSwappingSideExperienceOdds symbolSwappingSideExperienceOdds;

        private SymbolsGenerator symbolGenerator;

        private int widthLength;

        private int heightLength;

        private bool shouldSwapSymbolsBasedOnScatterTrigger;

        private bool shouldSwapSymbolsBasedOnRespinTrigger;

        private string symbolToTransformTo;

        private SymbolDimensions[] regularSymbolsDimensions;

        /// <summary>
        /// Identifiers of the configured regular symbols, the pool for random swap targets.
        /// getASymbolToSwapTo(true) removes exempt entries from this list for good.
        /// </summary>
        private List<string> regularSymbols = new List<string>();

        private SymbolSwappingConfiguration symbolSwappingConfigurationInfo;

        private e_swappingMethod swappingMethod;

        /// <summary>
        /// The generator argument is cast to SymbolsGenerator, so any other ISymbolsGenerator
        /// implementation throws InvalidCastException here.
        /// </summary>
        public SymbolSwappingSideExperience(SpinResultsCalcualtor resultCalculator, MachineSettings machineSettings, ISymbolsGenerator symbolsGenerator)
        {
            symbolSwappingSideExperienceOdds = new SymbolSwappingSideExperienceOdds(machineSettings);
            symbolSwappingConfigurationInfo = machineSettings.data.sideExperiencesConfiguration.symbolSwappingConfiguration;
            symbolGenerator = (SymbolsGenerator)symbolsGenerator;
            calculator = resultCalculator;
            this.machineSettings = machineSettings;
            sideExperienceConfiguration = machineSettings.data.sideExperiencesConfiguration;
            symbolToTransformTo = symbolSwappingConfigurationInfo.singularSymbolToChange;
            respinsLeft = (0);
            regularSymbolsDimensions = machineSettings.HEIGHT_CONFIGURATION.regularSymbols;

            for (var i = 0; i < regularSymbolsDimensions.Length; i++)
            {
                regularSymbols.Add(regularSymbolsDimensions[i].itemIdentifier);
            }
        }

        /// <summary>
        /// Like the other fixed answers below, this one reflects that the experience only marks
        /// symbols and never changes wins, rewards or free spins.
        /// </summary>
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

        public bool canCompleteExperience()
        {
            return true;
        }

        public bool canCompleteExperienceInCascade()
        {
            return true;
        }

        public long getReward()
        {
            return 0;
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        {
        }

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpin = false)
        {
        }

        public void onSpinEnded(ISpinResult spinResult)
        {
        }

        public void SetOddsData(List<OddsData> oddsData)
        {
        }

        public void Reset()
        {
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

        public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
        {
        }

        public void OnAddBonusToSpinResult(ISpinResult spinResult)
        {
        }

        /// <summary>
        /// Exposes the same odds object whose symbolSwappingOdds and oddsPerNumberOfSymbols drive
        /// the rolls below.
        /// </summary>
        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return symbolSwappingSideExperienceOdds;
        }

        /// <summary>
        /// Must run before ModifyResultSetAfterCalculation for the same spin, because it resets and
        /// sets the trigger flags that call reads.
        /// </summary>
        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
            runForcedStickySideExperience = false;
            shouldSwapSymbolsBasedOnRespinTrigger = false;
            shouldSwapSymbolsBasedOnScatterTrigger = false;
            var spinResult = calculator.calculate(resultSet, 1, originalMaxFreeSpinsTriggerInSymbolSwappingSideExperience, new Jackpot(1, originalMaxScatterTriggerInSymbolSwappingSideExperience, originalMaxRespinsTriggerInSymbolSwappingSideExperience), resultSet.SackWin);

            if (inFreeSpins || spinResult.hasScatter)
            {
                if (sideExperienceConfiguration.hasStickySymbolsSideExperience && sideExperienceConfiguration.runStickyOnScatters)
                {
                    runForcedStickySideExperience = true;
                }

                shouldSwapSymbolsBasedOnScatterTrigger = true;
            }

            // Example: a respin spin sets respinsLeft to 2, then 1. The next spin without a respin
            // enters through respinsLeft > 0, drops it to 0 and is still respin-triggered; the
            // spin after that is not.
            if (resultSet.hasRespin || respinsLeft > 0)
            {
                if (resultSet.hasRespin)
                {
                    respinsLeft = 2;
                }

                respinsLeft--;
                shouldSwapSymbolsBasedOnRespinTrigger = true;
            }

            // A triggered method configured as NONE hands the spin to sticky symbols by forcing
            // this flag, which blocks any swapping after calculation.
            if ((shouldSwapSymbolsBasedOnRespinTrigger && symbolSwappingConfigurationInfo.swappingRespinType.Equals(e_swappingMethod.NONE)) ||
                (shouldSwapSymbolsBasedOnScatterTrigger && symbolSwappingConfigurationInfo.swappingScatterType.Equals(e_swappingMethod.NONE)))
            {
                runForcedStickySideExperience = true;
            }
        }

        /// <summary>
        /// Picks a uniformly random identifier from regularSymbols. With removeExceptions, the
        /// exempt identifiers are first removed from the list itself, so they stay out of every
        /// later pick too; List.Remove simply skips entries that are not there. An empty list makes
        /// the indexer throw.
        /// </summary>
        private string getASymbolToSwapTo(bool removeExceptions = false)
        {
            if (removeExceptions)
            {
                var exemptions = symbolSwappingConfigurationInfo.symbolsToExcludeFromSingularTransition;

                for (int i = 0; i < exemptions.Length; i++)
                {
                    var success = regularSymbols.Remove(exemptions[i]);
                }
            }

            return regularSymbols[Random.Range(0, regularSymbols.Count)];
        }

        /// <summary>
        /// Looks only at the first outer array, actualSymbols[0], and returns its matching symbols
        /// when exactly one end differs, else null. With n entries, the first branch needs entries
        /// 0..n-2 equal and the last different, and returns entries 0..n-2. The second branch needs
        /// entries 1..n-1 equal and entry 0 different, and returns entries 1..n-1. Examples: A,A,B
        /// gives [A,A]; B,A,A gives [A,A]; A,A,A and A,B,C give null.
        /// </summary>
        private ResultSymbolData[] hasFullReelOfSymbols(ResultSet resultSet)
        {
            const int symbol1 = 1;
            const int symbol2 = 0;
            const int symbol3 = 0;
            const int symbol4 = 2;

            var symbolArrayInSingleColumn = actualSymbols[symbol3].Length;
            var itemIdentifiers = new string[symbolArrayInSingleColumn];
            var hasSameSymbol = true;
            var headerHeightLength = heightLength - 1;

            for (int i = 0; i < itemIdentifiers.Length; i++)
            {
                var itemIdentifier = actualSymbols[symbol2][i].itemIdentifier;
                itemIdentifiers[i] = itemIdentifier;
            }

            var totalItems = itemIdentifiers.Length - 1;
            var preLastIndex = totalItems - 1;

            for (int i = symbol1; i < totalItems; i++)
            {
                var itemIdentifier = itemIdentifiers[i];
                var prevItemIdentifier = itemIdentifiers[i - 1];
                if (!itemIdentifier.Equals(prevItemIdentifier))
                {
                    hasSameSymbol = false;
                }
            }

            if (hasSameSymbol)
            {
                if (itemIdentifiers[totalItems].Equals(itemIdentifiers[preLastIndex]))
                {
                    return null;
                }

                var allSymbolsInSingleReel = new ResultSymbolData[headerHeightLength];
                for (int i = 0; i < headerHeightLength; i++)
                {
                    var resultSymbolData = actualSymbols[symbol3][i];
                    allSymbolsInSingleReel[i] = resultSymbolData;
                }

                return allSymbolsInSingleReel;
            }
            else
            {
                hasSameSymbol = true;
                for (int i = symbol4; i < itemIdentifiers.Length; i++)
                {
                    var itemIdentifier = itemIdentifiers[i];
                    var prevItemIdentifier = itemIdentifiers[i - 1];
                    if (!itemIdentifier.Equals(prevItemIdentifier))
                    {
                        hasSameSymbol = false;
                    }
                }

                if (hasSameSymbol)
                {
                    if (itemIdentifiers[symbol2].Equals(itemIdentifiers[symbol1]))
                    {
                        return null;
                    }

                    var allSymbolsInSingleReel = new ResultSymbolData[headerHeightLength];
                    for (int i = symbol1; i < symbolArrayInSingleColumn; i++)
                    {
                        var resultSymbolData = actualSymbols[symbol3][i];
                        allSymbolsInSingleReel[i - 1] = resultSymbolData;
                    }

                    return allSymbolsInSingleReel;
                }
            }

            return null;
        }

        /// <summary>
        /// Marks every grid position whose identifier equals item with UNIFORM data, so an item
        /// absent from the grid marks nothing.
        /// </summary>
        private void swapSymbolsToUniformPositions(string item)
        {
            for (int i = 0; i < actualSymbols[0].Length; i++)
            {
                for (int j = 0; j < actualSymbols.Length; j++)
                {
                    var symbol = actualSymbols[j][i];
                    if (symbol.itemIdentifier.Equals(item))
                    {
                        var sideExperienceSymbolData = new SymbolSwappingSideExperienceSymbolData(true, symbol.itemIdentifier, symbol.symbolIdentifier, e_swappingMethod.UNIFORM);
                        symbol.AddSideExperienceData(sideExperienceSymbolData);
                    }
                }
            }
        }

        /// <summary>
        /// When the count equals heightLength - 1, about three spins in four mark all but one entry
        /// of actualSymbols[0], choosing the top or bottom run with even chance, and the remaining
        /// quarter marks nothing. Any other count picks that many random positions. A position that
        /// already holds swapping data is skipped without a retry, so fewer symbols than asked can
        /// be marked.
        /// </summary>
        private void swapSymbolsToRandomPositions(int symbolsToChange)
        {
            if (symbolsToChange == heightLength - 1)
            {
                if (Random.Range(0f, 1f) >= 0.25f)
                {
                    if (Random.Range(0, 2) == 1)
                    {
                        for (int i = 0; i < heightLength - 1; i++)
                        {
                            var sideExperienceSymbolData = new SymbolSwappingSideExperienceSymbolData(true, actualSymbols[0][i].itemIdentifier, actualSymbols[0][i].symbolIdentifier, e_swappingMethod.NON_UNIFORM);
                            actualSymbols[0][i].AddSideExperienceData(sideExperienceSymbolData);
                        }
                    }
                    else
                    {
                        for (int i = 1; i < heightLength; i++)
                        {
                            var sideExperienceSymbolData = new SymbolSwappingSideExperienceSymbolData(true, actualSymbols[0][i].itemIdentifier, actualSymbols[0][i].symbolIdentifier, e_swappingMethod.NON_UNIFORM);
                            actualSymbols[0][i].AddSideExperienceData(sideExperienceSymbolData);
                        }
                    }

                    return;
                }
            }
            else
            {
                for (int i = 0; i < symbolsToChange; i++)
                {
                    var isSideExpriencePresent = false;
                    var randomRow = Random.Range(0, widthLength);
                    var randomColumn = Random.Range(0, heightLength);
                    var symbolToChange = actualSymbols[randomRow][randomColumn].sideExperiences;

                    foreach (var sideExperience in symbolToChange)
                    {
                        if (sideExperience.type.Equals(SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE))
                        {
                            isSideExpriencePresent = true;
                        }
                    }

                    if (isSideExpriencePresent)
                    {
                        continue;
                    }

                    var symbolToChangeTo = new SymbolSwappingSideExperienceSymbolData(true, actualSymbols[randomRow][randomColumn].itemIdentifier, actualSymbols[randomRow][randomColumn].symbolIdentifier, e_swappingMethod.NON_UNIFORM);

                    actualSymbols[randomRow][randomColumn].AddSideExperienceData(symbolToChangeTo);
                }
            }
        }

        /// <summary>
        /// Does nothing unless the sticky symbols experience is configured. It scans the grid for
        /// the first symbol whose symbolIdentifier, named through OddsData.SYMBOLS, equals
        /// singularSymbolToChange and whose sticky data has shouldBecomeSticky. It attaches one
        /// SINGULAR entry to that symbol and returns, so at most one symbol is marked per spin.
        /// </summary>
        private void swapSymbolsToSingularSymbol()
        {
            if (sideExperienceConfiguration.hasStickySymbolsSideExperience)
            {
                for (int i = 0; i < actualSymbols[0].Length; i++)
                {
                    for (int j = 0; j < actualSymbols.Length; j++)
                    {
                        var symbol = actualSymbols[j][i];
                        if (((OddsData.SYMBOLS)symbol.symbolIdentifier).ToString().Equals(symbolToTransformTo))
                        {
                            foreach (var symbolData in symbol.sideExperiences)
                            {
                                if (symbolData.type.Equals(SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE))
                                {
                                    var stickySideExperience = (StickySymbolsSideExperienceSymbolData)symbolData;

                                    if (stickySideExperience.shouldBecomeSticky)
                                    {
                                        var sameSymbolFound = false;
                                        var sideExperienceSymbolData = new SymbolSwappingSideExperienceSymbolData(true, actualSymbols[j][i].itemIdentifier, actualSymbols[j][i].symbolIdentifier, e_swappingMethod.SINGULAR);
                                        
                                        // The target is random among the regular symbols minus the
                                        // configured exclusions.
                                        sideExperienceSymbolData.setSingularSymbolToTurnTo(getASymbolToSwapTo(true));

                                        // The return symbol is the symbolIdentifier text of the
                                        // added symbol whose itemIdentifier matches the sticky
                                        // symbolName. When none matches, it falls back to
                                        // symbolName itself.
                                        foreach (var symbolDimensions in machineSettings.data.heightConfiguration.addedSymbols)
                                        {
                                            if (symbolDimensions.itemIdentifier.Equals(stickySideExperience.symbolName))
                                            {
                                                sideExperienceSymbolData.setSymbolToGoBackToAfterTransition(symbolDimensions.symbolIdentifier.ToString());
                                                sameSymbolFound = true;
                                                break;
                                            }
                                        }

                                        if (!sameSymbolFound)
                                        {
                                            sideExperienceSymbolData.setSymbolToGoBackToAfterTransition(stickySideExperience.symbolName);
                                        }


                                        symbol.AddSideExperienceData(sideExperienceSymbolData);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If the first outer array has one odd end, its majority symbol becomes the target. If
        /// that array is already all one symbol, nothing is marked. Otherwise a random regular
        /// symbol is drawn and its occurrences on the grid are marked.
        /// </summary>
        private void swapSymbolsToUniform(ResultSet resultSet)
        {
            var symbolArray = hasFullReelOfSymbols(resultSet);

            if (symbolArray != null)
            {
                var symbolToChangeTo = symbolArray[0].itemIdentifier;
                swapSymbolsToUniformPositions(symbolToChangeTo);
            }
            else
            {
                var hasSameSymbol = true;
                var totalLength = actualSymbols[0].Length - 1;

                for (int i = 0; i < totalLength; i++)
                {
                    if (!actualSymbols[0][i].itemIdentifier.Equals(actualSymbols[0][i + 1].itemIdentifier))
                    {
                        hasSameSymbol = false;
                    }
                }

                if (hasSameSymbol)
                {
                    //We ignore all cases since it already has same symbol in the reel
                    return;
                }
                else
                {
                    var symbolToSwapTo = getASymbolToSwapTo();
                    swapSymbolsToUniformPositions(symbolToSwapTo);
                }
            }
        }

        /// <summary>
        /// Method priority is respin, then scatter, then normal. The odds roll happens before the
        /// NONE case is reached, and the grid fields are filled only after the roll passes, before
        /// any helper reads them.
        /// </summary>
        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
        {
            if (shouldSwapSymbolsBasedOnRespinTrigger)
            {
                swappingMethod = symbolSwappingConfigurationInfo.swappingRespinType;
            }
            else if (shouldSwapSymbolsBasedOnScatterTrigger)
            {
                swappingMethod = symbolSwappingConfigurationInfo.swappingScatterType;
            }
            else
            {
                swappingMethod = symbolSwappingConfigurationInfo.swappingNormalType;
            }

            if (shouldApplySymbolSwappingExperience() && !runForcedStickySideExperience)
            {
                actualSymbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
                // Drawn for every method but read only by NON_UNIFORM.
                var numberOfItemsToChange = getNumOfSymbolsToSwap();
                widthLength = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length;
                heightLength = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()[0].Length;

                switch (swappingMethod)
                {
                    case e_swappingMethod.NONE:
                        return;
                    case e_swappingMethod.NON_UNIFORM:
                        swapSymbolsToRandomPositions(numberOfItemsToChange);
                        break;
                    case e_swappingMethod.SINGULAR:
                        swapSymbolsToSingularSymbol();
                        break;
                    case e_swappingMethod.UNIFORM:
                        swapSymbolsToUniform(resultSet);
                        break;
                }
            }
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        /// <summary>
        /// Rolls a uniform float in [0,1] against symbolSwappingOdds. For SINGULAR on a
        /// respin-triggered spin the odds are multiplied by 1.7, so odds of 0.6 or more (1.02 after
        /// scaling) make that roll always pass.
        /// </summary>
        private bool shouldApplySymbolSwappingExperience()
        {
            if (swappingMethod.Equals(e_swappingMethod.SINGULAR))
            {
                if (shouldSwapSymbolsBasedOnRespinTrigger)
                {
                    return Random.Range(0f, 1f) <= symbolSwappingSideExperienceOdds.symbolSwappingOdds * symbolSwappingOddsMultiplierForSingularSymbolSwappingOnRespin ? true : false;
                }
            }

            return Random.Range(0f, 1f) <= symbolSwappingSideExperienceOdds.symbolSwappingOdds ? true : false;
        }

        /// <summary>
        /// Weighted draw in which oddsPerNumberOfSymbols[i] is the weight for swapping i + 1
        /// symbols. Example: weights 5, 3, 2 total 10; a draw of 7 leaves 2 after the first weight
        /// and -1 after the second, so 2 is returned. An empty weight array falls through to 1.
        /// </summary>
        private int getNumOfSymbolsToSwap()
        {
            int totalProbabilityUnits = 0;
            for (int i = 0; i < symbolSwappingSideExperienceOdds.oddsPerNumberOfSymbols.Length; i++)
            {
                totalProbabilityUnits += symbolSwappingSideExperienceOdds.oddsPerNumberOfSymbols[i];
            }

            int random = Random.Range(1, totalProbabilityUnits + 1);

            for (int i = 0; i < symbolSwappingSideExperienceOdds.oddsPerNumberOfSymbols.Length; i++)
            {
                random -= symbolSwappingSideExperienceOdds.oddsPerNumberOfSymbols[i];
                if (random <= 0)
                {
                    return i + 1;
                }
            }

            return 1; //this returns default value 1 if everything breaks
        }
    }
}
