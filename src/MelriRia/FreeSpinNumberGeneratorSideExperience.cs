/*
 * Adds a random free-spin count to every scatter and adjusts the scatter win by the difference
 * from the standard award. ModifyResultSetBeforeCalculation runs a trial calculation; when it has
 * a scatter, it draws a weighted number for each scatter symbol, attaches the number and position
 * to that symbol, stores how many spins the draws add beyond the calculator's count, and marks the
 * result set and the experience active. ModifyWinningSymbolsCombinationWinsAfterCalculation then
 * adds that difference to scatter wins, and GetAdditionalFreeSpins reports it while active until
 * Reset. The odds class holds the weights and numbers, starting from configuration and replaceable
 * by Parse.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using A;

namespace MelriRia
{
    public class FreeSpinNumberGeneratorSideExperience : ISideExperience
    {
        private const int calculationLines = 25;
        private const int calculationBet = 1;
        private const int calculationJackpot = 1;

        private SpinResultsCalcualtor resultCalculator;

        private FreeSpinNumberGeneratorSideExperienceOdds odds;
        private int additionalFreeSpins;

        /// <summary>
        /// Set once a spin had scatters; it gates GetAdditionalFreeSpins and the completion checks
        /// until Reset clears it.
        /// </summary>
        private bool experienceActive;

        public FreeSpinNumberGeneratorSideExperience(SpinResultsCalcualtor resultCalculator, MachineSettings machineSettings)
        {
            this.resultCalculator = resultCalculator;
            this.odds = new FreeSpinNumberGeneratorSideExperienceOdds(machineSettings);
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

        public bool canCompleteExperience()
        {
            return experienceActive;
        }

        public bool canCompleteExperienceInCascade()
        {
            return experienceActive;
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

        public void ModifyOddsData(System.Collections.Generic.List<OddsData> oddsData, bool inFreeSpin = false)
        {

        }

        public void SetOddsData(List<OddsData> oddsData)
        {

        }

        public void Reset()
        {
            experienceActive = false;
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
            Jackpot jackpot = new Jackpot(calculationJackpot, 1, 1);

            // The trial uses the fixed lines, bet and jackpot above with the result set's SackWin,
            // and only its hasScatter and freeSpins are read.
            SpinResult calculatedResult = resultCalculator.calculate(resultSet, calculationBet, calculationLines, jackpot, resultSet.SackWin);
            if(calculatedResult.hasScatter)
            {
                List<ResultSymbolData> scatterSymbols = new List<ResultSymbolData>();
                ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
                int totalFreeSpins = 0;
                // Outer index i is the column and inner j the row, matching the symbol data
                // constructor's row-then-column order.
                for (int i = 0; i < symbols.Length; i++)
                {
                    for(int j = 0; j < symbols[i].Length; j++)
                    {
                        if(symbols[i][j].itemIdentifier == OddsData.SYMBOLS.SCATTER.ToString())
                        {
                            scatterSymbols.Add(symbols[i][j]);

                            // Each scatter draws its own number, so three scatters make three
                            // independent draws.
                            int freeSpinNumber = GetRandomFreeSpinNumber();
                            totalFreeSpins += freeSpinNumber;
                            symbols[i][j].AddSideExperienceData(new FreeSpinNumberGeneratorSymbolData(freeSpinNumber, j, i));
                        }
                    }
                }
                // Extra spins beyond the calculator's award; e.g. draws 2, 5 and 3 total 10, and
                // with 8 from the calculator this is 2, which is negative when the draws total
                // less.
                additionalFreeSpins = totalFreeSpins - calculatedResult.freeSpins;

                resultSet.AddSideExperienceResultData(new FreeSpinNumberGeneratorResultData( ));

                // additionalFreeSpins is refreshed only when scatters land, so experienceActive
                // decides whether GetAdditionalFreeSpins reports it.
                experienceActive = true;
            }
        }

        /// <summary>
        /// Picks a number with weight oddsPerNumber[i], e.g. odds {5,3,2} give a random value in
        /// 0..9 inclusive.
        /// </summary>
        private int GetRandomFreeSpinNumber()
        {
            int sumForNumber = 0;
            for (int i = 0; i < odds.oddsPerNumber.Length; i++)
            {
                sumForNumber += odds.oddsPerNumber[i];
            }
            // The upper bound is exclusive, so each number gets exactly its weight in draws.
            int randomNumber = UnityEngine.Random.Range(0, sumForNumber);
            sumForNumber = 0;
            for (int i = 0; i < odds.oddsPerNumber.Length; i++)
            {
                sumForNumber += odds.oddsPerNumber[i];
                if (sumForNumber > randomNumber)
                {
                    // More weights than numbers map the extra weights to the last number; e.g.
                    // weights {5,3,2}, numbers {2,3} and a draw of 8 first exceed it with sum 10
                    // at i 2, returning 3. Numbers beyond the weights are never picked.
                    if(i >= odds.numbers.Length)
                    {
                        return odds.numbers[odds.numbers.Length - 1];
                    }
                    else
                    {
                        return odds.numbers[i];
                    }
                }
            }
            // Reached only when no odds are set or their sum is not positive, returning a single
            // free spin.
            return 1;
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
            for (int i = 0; i < specialWins.Count; i++)
            {
                if (specialWins[i].symbolType == OddsData.SYMBOLS.SCATTER)
                {
                    // Replaces the scatter win with one whose amount is raised by
                    // additionalFreeSpins from the last pre-calculation, keeping its line, symbols
                    // and type.
                    WinningSymbolsCombination wsc = new WinningSymbolsCombination(specialWins[i].winningLine, specialWins[i].winningSymbols, specialWins[i].winAmount + additionalFreeSpins, specialWins[i].symbolType);
                    specialWins[i] = wsc;
                }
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
            // Reports 0 until a scatter spin activates the experience and again after Reset.
            if (experienceActive)
            {
                return additionalFreeSpins;
            }
            return 0;
        }

        public void OnAddedFreeSpins(int freeSpins)
        {

        }

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return odds;
        }

        public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
        {
            
        }

        public void OnAddBonusToSpinResult(ISpinResult spinResult)
        {
            
        }
    }


    /// <summary>
    /// Weights and their numbers for the draw: oddsPerNumber[i] weighs numbers[i].
    /// </summary>
    public class FreeSpinNumberGeneratorSideExperienceOdds : ISideExperienceOdds, ISideExperienceOddsDebug
    {
        public int[] oddsPerNumber;
        public int[] defaultOddsPerSymbol;
        public int[] numbers;
        public int[] defaultNumbers;

        public FreeSpinNumberGeneratorSideExperienceOdds(MachineSettings machineSettings)
        {
            defaultOddsPerSymbol = machineSettings.data.sideExperiencesConfiguration.freeSpinNumberGeneratorValues.OddsPerNumber;
            defaultNumbers = machineSettings.data.sideExperiencesConfiguration.freeSpinNumberGeneratorValues.Numbers;
            ApplyDefaultOdds();
        }

        void ApplyDefaultOdds()
        {
            // Assigns the configuration arrays by reference, so these start as the very arrays
            // held by the configuration.
            oddsPerNumber = defaultOddsPerSymbol;
            numbers = defaultNumbers;
        }

        /// <summary>
        /// Only JSON whose name field equals getOddsUniqueName is applied; each array field
        /// replaces its array only when present and non-empty, otherwise the current one stays. The
        /// two arrays are handled independently, so one may be replaced without the other.
        /// </summary>
        public void Parse(JSONObject jsonObject)
        {
            bool shouldParse = true;
            if (jsonObject.hasFieldOfType(j.afs(34267), JSONObject.Type.STRING))
            {
                if (string.Equals(jsonObject.GetField(j.afs(34267)).str, getOddsUniqueName()))
                {
                    if (jsonObject.hasFieldOfType(j.afs(71031), JSONObject.Type.ARRAY))
                    {
                        JSONObject pnumbers = jsonObject.GetField(j.afs(71031));
                        if (pnumbers.Count <= 0)
                        {
                            shouldParse = false;
                        }
                        else
                        {
                            int size = pnumbers.Count;
                            numbers = new int[size];
                            for (int i = 0; i < size; i++)
                            {
                                // JSON numbers are read as floats and truncated to int, e.g. 2.9
                                // becomes 2.
                                numbers[i] = (int)pnumbers[i].f;
                            }
                        }
                    }
                    else
                    {
                        shouldParse = false;
                    }

                    if (jsonObject.hasFieldOfType(j.afs(71046), JSONObject.Type.ARRAY))
                    {
                        JSONObject poddsPerNumber = jsonObject.GetField(j.afs(71046));
                        if (poddsPerNumber.Count <= 0)
                        {
                            shouldParse = false;
                        }
                        else
                        {
                            int size = poddsPerNumber.Count;
                            oddsPerNumber = new int[size];
                            for (int i = 0; i < size; i++)
                            {
                                oddsPerNumber[i] = (int)poddsPerNumber[i].f;
                            }
                        }
                    }
                    else
                    {
                        shouldParse = false;
                    }
                }
            }
        }

        public string getOddsUniqueName()
        {
            // The enum member's name, which Parse compares against the JSON name field.
            return SideExperienceDataType.FREE_SPIN_NUMBER_GENERATOR.ToString();
        }

        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.FREE_SPIN_NUMBER_GENERATOR;
        }

        public string getOddsIdentifier()
        {
            return null;
        }

        public void SetOddsToDebug()
        {
           
        }

        public void ResetOddsToOriginal()
        {
            
        }
    }
}
