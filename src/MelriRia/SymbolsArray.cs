/*
 * Wraps the 2D grid of result symbols for a spin and offers either the full stored grid or only
 * the part inside the machine table dimensions. The grid is either taken as given or built from
 * item identifiers, each looked up in the height configuration. The trimmed views copy references,
 * so changing a symbol through them changes the stored grid.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class SymbolsArray
    {

        private MachineTableDimensions machineTableDimensions;
        private ResultSymbolData[][] resultSymbolsData;

        public SymbolsArray(ResultSymbolData[][] resultSymbols, MachineTableDimensions machineTableDimensions)
        {
            this.machineTableDimensions = machineTableDimensions;
            // The caller's array is kept rather than copied, so later edits to it show through
            // resultSymbols.
            this.resultSymbols = resultSymbols;
        }

        public SymbolsArray(string[][] identifiers, HeightConfiguration symbolConfiguration,
            MachineTableDimensions machineTableDimensions)
        {
            this.machineTableDimensions = machineTableDimensions;
            resultSymbols = new ResultSymbolData[identifiers.Length][];

            for (int row = 0; row < identifiers.Length; row++)
            {
                resultSymbols[row] = new ResultSymbolData[identifiers[row].Length];
                for (int col = 0; col < identifiers[row].Length; col++)
                {
                    // Each identifier's dimensions supply the symbol type stored beside the
                    // identifier; an unknown identifier is logged with its value.
                    SymbolDimensions dimensions =
                        symbolConfiguration.getSymbolDimensionByItemId(identifiers[row][col]);
                    if (dimensions == null)
                    {
                        LogManager.sharedManager.LogError(A.j.afs(65782) +
                                                          identifiers[row][col]);
                    }

                    resultSymbols[row][col] = new ResultSymbolData(identifiers[row][col],
                        (int)dimensions.symbolIdentifier);
                }
            }
        }

        #region Visual logic

        /// <summary>
        /// This function return array the represent the visual symbols array which it's the same as the actual symbols array
        /// The actual symbols array could be sixe 6x8
        /// </summary> 
        public ResultSymbolData[][] resultSymbols
        {
            get { return resultSymbolsData; }
            private set { resultSymbolsData = value; }
        }

        /// <summary>
        /// Return only the symbols inside the symbols demensions , example if we have slot 6x8 and we want to 5x5 this function will
        /// return 5x5 array with only the values inside this demensions
        /// </summary>
        /// <returns>The symbols within dimensions.</returns>
        public ResultSymbolData[][] getResultSymbolsWithinDimensions()
        {
            // The outer index is the column (reel), counted by numOfColumns, and each inner array
            // is cut to that reel's length. Example: 5 columns with reel lengths {3,3,3,3,3} over
            // a stored 5x4 grid give 5 arrays of 3. The stored grid must be at least that large.
            ResultSymbolData[][] resultSymbols = new ResultSymbolData[machineTableDimensions.numOfColumns][];

            for (int row = 0; row < machineTableDimensions.numOfColumns; row++)
            {
                int reelLength = machineTableDimensions.reelLengths[row];
                resultSymbols[row] = new ResultSymbolData[reelLength];

                for (int col = 0; col < reelLength; col++)
                {
                    resultSymbols[row][col] = this.resultSymbols[row][col];
                }
            }

            return resultSymbols;
        }

        public List<ResultSymbolData> getResultSymbolsList()
        {
            // Flattens the whole stored grid one outer array at a time, including symbols outside
            // the table dimensions.
            List<ResultSymbolData> resultSymbolsList = new List<ResultSymbolData>();

            for (int row = 0; row < this.resultSymbols.Length; row++)
            {
                for (int col = 0; col < this.resultSymbols[row].Length; col++)
                {
                    resultSymbolsList.Add(this.resultSymbols[row][col]);
                }
            }

            return resultSymbolsList;
        }

        public List<ResultSymbolData> getResultSymbolsListWithinDimensions()
        {
            // Same order as getResultSymbolsList but limited to the trimmed view, so the 5x4
            // example yields 15 symbols.
            List<ResultSymbolData> resultSymbolsList = new List<ResultSymbolData>();
            ResultSymbolData[][] resultSymbols = getResultSymbolsWithinDimensions();

            for (int row = 0; row < resultSymbols.Length; row++)
            {
                for (int col = 0; col < resultSymbols[row].Length; col++)
                {
                    resultSymbolsList.Add(resultSymbols[row][col]);
                }
            }

            return resultSymbolsList;
        }

        #endregion
    }
}
