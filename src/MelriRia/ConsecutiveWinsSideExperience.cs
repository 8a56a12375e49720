/*
 * Tracks a streak of winning spins and cascades and changes the grid as the streak grows. Before
 * each spin is calculated, configured symbols whose win threshold the streak has reached are
 * converted to symbol identifier 10, and every cell is tagged with its original identifiers. The
 * spin is then test-calculated at bet 1 to update the streak. Once the streak reaches the target,
 * an embedded wild-path experience is driven too. Most of its hooks are forwarded only while the
 * streak is above the target. Each step appends result data with the streak value to show, and it
 * sets the odds identifier that selects odds for the current tier.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class ConsecutiveWinsSideExperience : ISideExperience
    {
        private List<ConsecutiveWinsSymbols> requiredSymbols;
        private SpinResultsCalcualtor calculator;
        private WildPathSideExperience wildPathSideExperience;
        private MachineSettings settings;
        private ConsecutiveWinsSideExperienceOdds oddsParser;
        /// <summary>
        /// Survives Reset, which clears only the free-spin flag. It is changed only by spin and
        /// cascade outcomes.
        /// </summary>
        private int numberOfConsecutiveWins;
        private int lines;
        private int targetToReach;
        private bool inFreeSpin;

        public ConsecutiveWinsSideExperience(SpinResultsCalcualtor spinResultsCalcualtor, MachineSettings machineSettings)
        {
            oddsParser = new ConsecutiveWinsSideExperienceOdds();

            settings = machineSettings;
            // Overwrites the shared configuration's special symbol with this experience's own,
            // before the wild-path helper is built from the same settings object. The change stays
            // on the shared settings.
            machineSettings.data.sideExperiencesConfiguration.wildPathSpecialSymbol = machineSettings.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration.wildPathSpecialSymbol;
            wildPathSideExperience = new WildPathSideExperience(machineSettings);

            targetToReach = machineSettings.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration.target;
            requiredSymbols = machineSettings.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration.symbolsList;
            lines = (int)machineSettings.NUMBER_OF_LINES;
            calculator = spinResultsCalcualtor;
        }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }

        public bool canCompleteExperience()
        {
            return numberOfConsecutiveWins > 0;
        }

        public bool canCompleteExperienceInCascade()
        {
            return numberOfConsecutiveWins > 0;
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
            inFreeSpin = false;
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
            // Stored so cascades, which receive no free-spin flag, can report it in their result
            // data.
            inFreeSpin = inFreeSpins;
            int previousConsecutiveWins = numberOfConsecutiveWins;
            // Conversion uses the streak from before this spin, so symbols unlocked by this spin's
            // win take effect from the next spin.
            TransformResultSetBeforeCalcualtion(resultSet);
            // This uses at least the target, unlike the other forwarding methods, which need the
            // streak strictly above it. With a target of 5, a streak of 5 lets the wild path
            // change the grid, but its after-calculation, follow-up and reward hooks stay skipped
            // until the streak reaches 6.
            if (numberOfConsecutiveWins >= targetToReach)
            {
                wildPathSideExperience.ModifyResultSetBeforeCalculation(resultSet, spinCount, stickyWilds, inFreeSpins);
            }

            // A test calculation at bet 1 with a placeholder jackpot, used only to decide whether
            // the spin counts as a win; the result is not stored.
            SpinResult result = calculator.calculate(resultSet, 1, lines, new Jackpot(1, 1, 1), resultSet.SackWin);
            // Scatters, bonuses and jackpots extend the streak even when the win amount is zero.
            if (result.winAmount > 0 || result.hasScatter || result.hasBonus || result.hasJackpot)
            {
                numberOfConsecutiveWins++;
                previousConsecutiveWins = numberOfConsecutiveWins;
            }
            //This weird logic is for the behavior of consecutive wins in free spins, including changes to the achievment counter based on the different conditions.
            else if (inFreeSpins)
            {
                // In free spins a miss does not clear the streak: unless this second calculation
                // shows a win, the streak is kept and only the reported value drops to 0.
                result = calculator.calculate(resultSet, 1, lines, new Jackpot(1, 1, 1), resultSet.SackWin);

                if (result.winAmount > 0)
                {
                    numberOfConsecutiveWins++;
                    previousConsecutiveWins = numberOfConsecutiveWins;
                }
                else
                {
                    previousConsecutiveWins = 0;
                }
            }
            else
            {
                // Outside free spins a miss ends the streak.
                numberOfConsecutiveWins = 0;
                previousConsecutiveWins = numberOfConsecutiveWins;
            }

            // Runs after the streak update, so symbols whose threshold equals the new streak get
            // the unlock marker on this spin.
            AddSymbolsData(resultSet);
            initializeOddsParserOddsIdentifier();
            resultSet.AddSideExperienceResultData(new ConsecutiveWinsSideExperienceResultData(previousConsecutiveWins, inFreeSpins));
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
            if (numberOfConsecutiveWins <= targetToReach)
            {
                return;
            }

            wildPathSideExperience.ModifyWinningSymbolsCombinationWinsAfterCalculation(lineWins, specialWins);
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet)
        {
            if (numberOfConsecutiveWins <= targetToReach)
            {
                return;
            }

            wildPathSideExperience.ModifyResultSetAfterCalculation(resultSet, spentTotalBet, stickyWilds, winAmount, totalBet);
        }

        public bool hasFollowUpSpin()
        {
            if (numberOfConsecutiveWins <= targetToReach)
            {
                return false;
            }

            return wildPathSideExperience.hasFollowUpSpin();
        }

        /// <summary>
        /// Cascades follow their own rule: any cascade without a win amount clears the streak, even
        /// in free spins. Scatters and bonuses do not count here.
        /// </summary>
        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
            if (numberOfConsecutiveWins > targetToReach)
            {
                wildPathSideExperience.ModifyResultSetAfterCascade(resultSet, cascadedSymbols);
            }

            SpinResult result = calculator.calculate(resultSet, 1, lines, new Jackpot(1, 1, 1), resultSet.SackWin);
            if (result.winAmount > 0)
            {
                // The grid is converted with the streak before the increment, matching the spin
                // path.
                TransformResultSetBeforeCalcualtion(resultSet);
                numberOfConsecutiveWins++;
            }
            else
            {
                numberOfConsecutiveWins = 0;
            }

            // Unlike the spin path, the reported value is always the streak itself.
            resultSet.AddSideExperienceResultData(new ConsecutiveWinsSideExperienceResultData(numberOfConsecutiveWins, inFreeSpin));
        }

        public void addSideExperienceInitialData(ResultSet resultSet)
        {
            if (numberOfConsecutiveWins <= targetToReach)
            {
                return;
            }

            wildPathSideExperience.addSideExperienceInitialData(resultSet);
        }

        public void OnAddedFreeSpins(int freeSpins)
        {
            if (numberOfConsecutiveWins <= targetToReach)
            {
                return;
            }

            wildPathSideExperience.OnAddedFreeSpins(freeSpins);
        }

        public void OnAddFlyingSackToSpinResult(ISpinResult spinresult)
        {
            if (numberOfConsecutiveWins <= targetToReach)
            {
                return;
            }
            
            wildPathSideExperience.OnAddFlyingSackToSpinResult(spinresult);
        }

        public void OnAddBonusToSpinResult(ISpinResult spinresult)
        {
            if (numberOfConsecutiveWins <= targetToReach)
            {
                return;
            }

            wildPathSideExperience.OnAddBonusToSpinResult(spinresult);
        }

        public void onSpinEnded(ISpinResult spinResult)
        {
            if (numberOfConsecutiveWins <= targetToReach)
            {
                return;
            }

            wildPathSideExperience.onSpinEnded(spinResult);
        }

        public int GetAdditionalFreeSpins()
        {
            if (numberOfConsecutiveWins <= targetToReach)
            {
                return 0;
            }

            return wildPathSideExperience.GetAdditionalFreeSpins();
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        {
            if (numberOfConsecutiveWins <= targetToReach)
            {
                return;
            }

            wildPathSideExperience.onGambleEnd(gambleWin, gambleBet);
        }

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return oddsParser;
        }

        /// <summary>
        /// Collects every configured symbol whose threshold the streak has reached. With thresholds
        /// A:2 and B:4 and a streak of 3, only A is returned.
        /// </summary>
        private List<OddsData.SYMBOLS> getSymbolsToDisplay()
        {
            List<OddsData.SYMBOLS> symbolsToDisplay = new List<OddsData.SYMBOLS>();
            foreach (ConsecutiveWinsSymbols symbol in requiredSymbols)
            {
                if (numberOfConsecutiveWins >= symbol.numberOfWins)
                {
                    symbolsToDisplay.Add(symbol.symbol);
                }
            }

            return symbolsToDisplay;
        }

        /// <summary>
        /// Adds the unlock marker only on an exact threshold match, so each symbol is marked on the
        /// single step where its threshold is first reached and not on later steps.
        /// </summary>
        private void AddSymbolsData(ResultSet result)
        {
            ResultSymbolData[][] resultSymbols = result.actualSymbols;

            foreach (ConsecutiveWinsSymbols targetSymbol in requiredSymbols)
            {
                for (int i = 0; i < resultSymbols.Length; ++i)
                {
                    for (int j = 0; j < resultSymbols[i].Length; j++)
                    {
                        if (resultSymbols[i][j].symbolIdentifier == (int)targetSymbol.symbol && numberOfConsecutiveWins == targetSymbol.numberOfWins)
                        {
                            // No display list is passed here, and the last flag marks this as the
                            // unlock event rather than a conversion.
                            resultSymbols[i][j].AddSideExperienceData(new ConsecutiveWinsSideExperienceSymbolData(resultSymbols[i][j].symbolIdentifier, resultSymbols[i][j].itemIdentifier, null, false, true));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives every cell exactly one new data entry. A cell is marked as converted when its
        /// symbol appears in the list with a threshold the streak has reached, and as unconverted
        /// otherwise.
        /// </summary>
        private void TransformResultSetBeforeCalcualtion(ResultSet result)
        {
            List<OddsData.SYMBOLS> symbolsToDisplay = getSymbolsToDisplay();
            ResultSymbolData[][] resultSymbols = result.actualSymbols;

            for (int i = 0; i < resultSymbols.Length; ++i)
            {
                for (int j = 0; j < resultSymbols[i].Length; j++)
                {
                    bool converted = false;
                    foreach (ConsecutiveWinsSymbols targetSymbol in requiredSymbols)
                    {
                        if (resultSymbols[i][j].symbolIdentifier == (int)targetSymbol.symbol)
                        {
                            if (numberOfConsecutiveWins >= targetSymbol.numberOfWins)
                            {
                                // The data is attached before the identifiers are overwritten, so
                                // it records the symbol the cell had originally.
                                resultSymbols[i][j].AddSideExperienceData(new ConsecutiveWinsSideExperienceSymbolData(resultSymbols[i][j].symbolIdentifier, resultSymbols[i][j].itemIdentifier, symbolsToDisplay, true, false));
                                resultSymbols[i][j].itemIdentifier = A.j.afs(52993);
                                resultSymbols[i][j].symbolIdentifier = 10;
                                converted = true;
                                // If a symbol is listed more than once, the first entry whose
                                // threshold is met decides the conversion.
                                break;
                            }
                        }
                    }

                    if (converted)
                    {
                        continue;
                    }

                    //Do not overwrite
                    resultSymbols[i][j].AddSideExperienceData(new ConsecutiveWinsSideExperienceSymbolData(resultSymbols[i][j].symbolIdentifier, resultSymbols[i][j].itemIdentifier, symbolsToDisplay, false, false));
                }
            }
        }

        /// <summary>
        /// The last met entry in list order wins, and reaching the target overrides all of them.
        /// With A:2, B:4 and a target of 6, a streak of 5 gives B's name plus the suffix, and a
        /// streak of 6 gives the target identifier. Below every threshold it stays null.
        /// </summary>
        private void initializeOddsParserOddsIdentifier()
        {
            oddsParser.OddsIdentifier = null;
            foreach (ConsecutiveWinsSymbols symbol in requiredSymbols)
            {
                if (numberOfConsecutiveWins >= symbol.numberOfWins)
                {
                    oddsParser.OddsIdentifier = symbol.symbol.ToString() + A.j.afs(66283);
                }
            }

            if (numberOfConsecutiveWins >= targetToReach)
            {
                oddsParser.OddsIdentifier = A.j.afs(66306);
            }
        }
    }
}
