/*
 * Turns the cells along a random straight ray from each wild-path symbol into wilds before the
 * spin is evaluated. ModifyResultSetBeforeCalculation allocates a fresh per-cell flag grid and
 * then scans the visible symbols. For every wild-path symbol it picks one of eight angles, walks
 * outward from that symbol to the grid edge, records each visited cell and whether it may swap,
 * and flags the cells that may. Only after all paths are walked are the flagged cells rewritten to
 * WILD, each tagged with the symbol it replaced. Every other interface member returns a constant
 * or does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class WildPathSideExperience : ISideExperience
    {
        /// <summary>
        /// Item identifier, read from the machine's side experience configuration, that marks a
        /// wild-path symbol; it is compared against itemIdentifier, not symbolIdentifier.
        /// </summary>
        string wildpathSymbol;
        /// <summary>
        /// One flag per visible cell, indexed like origReelArray; true means some path crossed the
        /// cell and it will become WILD.
        /// </summary>
        bool[][] traversedCells;
        /// <summary>
        /// Visible symbol grid of the spin being modified; the helpers call its outer index the
        /// column and its inner index the row.
        /// </summary>
        ResultSymbolData[][] origReelArray;
        int[] arrayOfDegrees = new int[] { 0, 45, 90, 135, 180, 225, 270, 315 }; // Angles that are inside the arrow

        /// <summary>
        /// Length of the outer array, so it bounds the first index (named column in the helpers).
        /// </summary>
        int rows;
        /// <summary>
        /// Length of the first inner array, bounding the second index (named row in the helpers).
        /// </summary>
        int columns;
        MachineSettings settings;

        public WildPathSideExperience (MachineSettings machineSettings)
        {
            wildpathSymbol = machineSettings.data.sideExperiencesConfiguration.wildPathSpecialSymbol;
            settings = machineSettings;
        }

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }

        /// <summary>
        /// Must run before createWildPathSpecialSymbolData, which reads and writes traversedCells;
        /// reallocating it here keeps flags from a previous spin out of this one. Every inner array
        /// is sized from the first, so the grid is taken to be rectangular.
        /// </summary>
        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins)
        {
            traversedCells = new bool[resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length][];
            for (int i = 0; i < resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length; i++)
            {
                traversedCells[i] = new bool[resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()[0].Length];
            }
            createWildPathSpecialSymbolData(resultSet);
        }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }
        /// <summary>
        /// Works in two passes: first each wild-path symbol lays its path and only flags cells,
        /// then the flagged cells are converted. Deferring the conversion means every path tests
        /// the original symbols; converting in the first pass would make a later path see WILD
        /// where an earlier path had passed and record that cell as not swapping. A cell crossed by
        /// several paths is converted once.
        /// </summary>
        void createWildPathSpecialSymbolData(ResultSet finalResultSet)
        {
            origReelArray = finalResultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();

            // Set before the scan because getRandomDegree and makeSymbolSwapETCData use these as
            // the grid bounds.
            columns = origReelArray[0].Length;
            rows = origReelArray.Length;
            ResultSymbolData symbolData;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    symbolData = origReelArray[i][j];
                    if (symbolData.itemIdentifier.Equals(wildpathSymbol))
                    {
                        makeSymbolSwapETCData(i, j, symbolData);
                    }
                }
            }

            
            for (int i = 0; i < traversedCells.Length; i++)
            {
                for (int j = 0; j < traversedCells[0].Length; j++)
                {
                    if (traversedCells[i][j])
                    {
                        symbolData = origReelArray[i][j];
                        // Attached before the identifiers are overwritten so it keeps the cell's
                        // original symbolIdentifier; false marks a converted cell rather than a
                        // path origin.
                        symbolData.AddSideExperienceData(new WildPathSideExperienceSymbolData(symbolData.symbolIdentifier, false, i, j));
                        symbolData.itemIdentifier = OddsData.SYMBOLS.WILD.ToString();
                        symbolData.symbolIdentifier = (int)OddsData.SYMBOLS.WILD;
                    }
                }
            }
        }

        bool shouldChangeToWild(ResultSymbolData symbolData)
        {
            // Known by symbol, not item: bonus and jackpot items are never named as their symbol.
            OddsData.SYMBOLS symbol = (OddsData.SYMBOLS)symbolData.symbolIdentifier;
            // WILD is excluded, so a cell that is already wild is recorded on the path as not
            // swapping.
            return 
                symbol != OddsData.SYMBOLS.BONUS
                && symbol != OddsData.SYMBOLS.SCATTER
                && symbol != OddsData.SYMBOLS.WILD
                && symbol != OddsData.SYMBOLS.JACKPOT
                && (!symbolData.itemIdentifier.Equals(wildpathSymbol));
        }
        /// <summary>
        /// Picks one of the eight angles at random after removing every angle whose first step
        /// would leave the grid; the first index is checked against rows - 1 and the second against
        /// columns - 1. Example at (0, 0): 225, 270 and 315 go for the first index, 315, 0 and 45
        /// for the second, leaving 90, 135 and 180. Remove returns false for an angle already gone,
        /// which is harmless.
        /// </summary>
        int getRandomDegree(int column, int row)
        {
            List<int> theVeryFinalDegeerss = new List<int>();
            for (int i = 0; i < arrayOfDegrees.Length; i++)
            {
                theVeryFinalDegeerss.Add(arrayOfDegrees[i]);
            }
            while (true)
            {
                if (column == 0)
                {
                    bool x = theVeryFinalDegeerss.Remove(270);
                    x = theVeryFinalDegeerss.Remove(315);
                    x = theVeryFinalDegeerss.Remove(225);
                }
                if (column == rows - 1)
                {
                    bool x = theVeryFinalDegeerss.Remove(45);
                    x = theVeryFinalDegeerss.Remove(90);
                    x = theVeryFinalDegeerss.Remove(135);
                }
                if (row == 0)
                {
                    bool x = theVeryFinalDegeerss.Remove(315);
                    x = theVeryFinalDegeerss.Remove(0);
                    x = theVeryFinalDegeerss.Remove(45);
                }
                if (row == columns - 1)
                {
                    bool x = theVeryFinalDegeerss.Remove(135);
                    x = theVeryFinalDegeerss.Remove(180);
                    x = theVeryFinalDegeerss.Remove(225);
                }

                // Unity's integer Random.Range excludes its maximum, so each remaining list index
                // can be drawn.
                return theVeryFinalDegeerss[Random.Range(0, theVeryFinalDegeerss.Count)];
            }
        }

        /// <summary>
        /// Walks from the wild-path symbol's own cell in the chosen direction until an index leaves
        /// the grid, numbering visited cells from 0; the parameters serve as the walk's cursor.
        /// Entry 0 is always the origin itself, stored as not swapping because shouldChangeToWild
        /// rejects the wild-path item.
        /// </summary>
        void makeSymbolSwapETCData(int wildSymbolColumn, int wildSymbolRow, ResultSymbolData wildSymbolData)
        {
                WildPathSideExperienceSymbolData wildPathSymbol = new WildPathSideExperienceSymbolData(wildSymbolData.symbolIdentifier, true, wildSymbolColumn, wildSymbolRow);
                // rows is passed as the first argument, which setReelDimensions stores in its
                // columns field, and columns lands in rows.
                wildPathSymbol.setReelDimensions(rows, columns);
                int symbolCounter = 0;
                int chosenAngle = getRandomDegree(wildSymbolColumn, wildSymbolRow);
                wildPathSymbol.degrees = chosenAngle;
                // Angle 0 decreases the second index, 90 increases the first, 180 increases the
                // second and 270 decreases the first; diagonals combine two steps. Example with 5
                // rows and 3 columns: from (1, 2) at 45 the walk visits (1, 2), (2, 1) and (3, 0),
                // then stops as the second index reaches -1.
                switch (chosenAngle)
                {
                    case 0: //North
                        while (wildSymbolRow >= 0)
                        {
                            addVectorIfSwappable(wildSymbolColumn, wildSymbolRow, wildPathSymbol, symbolCounter);
                            wildSymbolRow--;
                            symbolCounter++;
                        }
                        break;
                    case 45: //North East
                        while (wildSymbolRow >= 0 && wildSymbolColumn <= rows - 1)
                        {
                            addVectorIfSwappable(wildSymbolColumn, wildSymbolRow, wildPathSymbol, symbolCounter);
                            wildSymbolRow--;
                            wildSymbolColumn++;
                            symbolCounter++;
                        }
                        break;
                    case 90: //East
                        while (wildSymbolColumn <= rows - 1)
                        {
                            addVectorIfSwappable(wildSymbolColumn, wildSymbolRow, wildPathSymbol, symbolCounter);
                            wildSymbolColumn++;
                            symbolCounter++;
                        }
                        break;
                    case 135: //South East
                        while (wildSymbolColumn <= rows - 1 && wildSymbolRow <= columns - 1)
                        {
                            addVectorIfSwappable(wildSymbolColumn, wildSymbolRow, wildPathSymbol, symbolCounter);
                            wildSymbolRow += 1;
                            wildSymbolColumn += 1;
                            symbolCounter++;
                        }
                        break;
                    case 180: //South
                        while (wildSymbolRow <= columns - 1)
                        {
                            addVectorIfSwappable(wildSymbolColumn, wildSymbolRow, wildPathSymbol, symbolCounter);
                            wildSymbolRow += 1;
                            symbolCounter++;
                        }
                        break;
                    case 225: //South West
                        while (wildSymbolRow <= columns - 1 && wildSymbolColumn >= 0)
                        {
                            addVectorIfSwappable(wildSymbolColumn, wildSymbolRow, wildPathSymbol, symbolCounter);
                            wildSymbolColumn -= 1;
                            wildSymbolRow += 1;
                            symbolCounter++;
                        }
                        break;
                    case 270: //West
                        while (wildSymbolColumn >= 0)
                        {
                            addVectorIfSwappable(wildSymbolColumn, wildSymbolRow, wildPathSymbol, symbolCounter);
                            wildSymbolColumn -= 1;
                            symbolCounter++;
                        }
                        break;
                    case 315: //North West
                        while (wildSymbolColumn >= 0 && wildSymbolRow >= 0)
                        {
                            addVectorIfSwappable(wildSymbolColumn, wildSymbolRow, wildPathSymbol, symbolCounter);
                            symbolCounter++;
                            wildSymbolRow -= 1;
                            wildSymbolColumn -= 1;
                        }
                        break;
                }
                // The path hangs on the origin symbol, whose own cell no path can flag, since
                // shouldChangeToWild rejects the wild-path item.
                wildSymbolData.AddSideExperienceData(wildPathSymbol);
        }

        /// <summary>
        /// Records every visited cell, swappable or not, keyed by its step index; only swappable
        /// cells are flagged in traversedCells. Keys come from a counter that rises each step, so
        /// Dictionary.Add never sees a repeated key within one path.
        /// </summary>
        void addVectorIfSwappable(int column, int row, WildPathSideExperienceSymbolData wildData, int symbolCounter)
        {
            if (shouldChangeToWild(origReelArray[column][row]))
            {
                traversedCells[column][row] = true;
                wildData.addVectorToSwappingDict(symbolCounter, new WildPathDataPack(new Vector2(column, row), true));
            }
            else
            {
                wildData.addVectorToSwappingDict(symbolCounter, new WildPathDataPack(new Vector2(column, row), false));
            }
        }

        /// <summary>
        /// This and the members below return constants or do nothing; the experience acts only
        /// through ModifyResultSetBeforeCalculation.
        /// </summary>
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

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
        {
            
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
           
        }

        public int GetAdditionalFreeSpins()
        {
            return 0;
        }

        public void SetOddsData(List<OddsData> oddsData)
        {
            
        }

        public void Reset()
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

        public void OnAddFlyingSackToSpinResult(ISpinResult spinresult)
        {
        }

        public void OnAddBonusToSpinResult(ISpinResult spinresult)
        {
            
        }

        public void onSpinEnded(ISpinResult spinResult)
        {
      
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        {
          
        }

        /// <summary>
        /// No odds parser is provided; callers receive null.
        /// </summary>
        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return null;
        }
    }
}
