using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Symbol grid and per-spin extras (respin count, sack win, side experience data) for one spin
    /// result.
    /// </summary>
    public class ResultSet
    {
        private HeightConfiguration symbolsConfiguration;

        private List<ISideExperienceResultData> sideExperienceResultData;
        private MachineTableDimensions machineTableDimensions;

        
        # region Respin logic
        private int respinRepetitions = 0;
        private bool shouldRespin = false;
        # endregion

        # region Disconnect logic
        private SymbolsArray symbolsArray;
        # endregion

        public ResultSet(HeightConfiguration symbolsConfiguration, MachineTableDimensions machineDimensions)
        {
            this.machineTableDimensions = machineDimensions;
            this.symbolsConfiguration = symbolsConfiguration;
            sideExperienceResultData = new List<ISideExperienceResultData>();
            SackWin = null;
        }

        public bool hasRespin
        {
            get { return shouldRespin; }
            private set { shouldRespin = value; }
        }

        public int getNumberOfRespins
        {
            get { return respinRepetitions; }
        }

        public SymbolsArray actualSymbolsArray
        {
            get { return symbolsArray; }
            private set { symbolsArray = value; }
        }

        public ResultSymbolData[][] actualSymbols
        {
            get { return actualSymbolsArray.resultSymbols; }
        }

        /// <summary>
        /// Converts the grid to symbol identifiers; an empty cell becomes -1.
        /// </summary>
        public int[][] getResultSymbolsIntRepresntation()
        {
            ResultSymbolData[][] symbols = actualSymbols;

            int[][] symbolsRepresentation = new int[symbols.Length][];
            for (int row = 0; row < symbols.Length; row++)
            {
                symbolsRepresentation[row] = new int[symbols[row].Length];
                for (int col = 0; col < symbols[row].Length; col++)
                {
                    if (symbols[row][col] == null)
                    {
                        symbolsRepresentation[row][col] = -1;
                    }
                    else
                    {
                        symbolsRepresentation[row][col] = symbols[row][col].symbolIdentifier;
                    }
                }
            }

            return symbolsRepresentation;
        }

        # region Visual logic

        /// <summary>
        /// This function return array the represent the visual symbols array which it's the same as the actual symbols array
        /// The actual symbols array could be sixe 6x8
        /// </summary> 
        public SymbolsArray visualSymbolsArray
        {
            get { return actualSymbolsArray; }
        }

        public ResultSymbolData[][] visualSymbols
        {
            get { return actualSymbolsArray.resultSymbols; }
        }

        # endregion

        /// <summary>
        /// Clears side experience data on the list and every cell; every cell must be non-null.
        /// </summary>
        public void CleanSideExperienceResultData()
        {
            this.sideExperienceResultData.Clear();
            for (int i = 0; i < actualSymbols.Length; i++)
            {
                for (int j = 0; j < actualSymbols[i].Length; j++)
                {
                    actualSymbols[i][j].ClearSideExperienceData();
                }
            }
        }

        #region New Flying Sack Logic

        public FlyingSackGenerator.SackWin SackWin
        {
            get { return sackWin; }
            set { sackWin = value; }
        }

        FlyingSackGenerator.SackWin sackWin;

        #endregion

        #region set actual symbols

        /// <summary>
        /// This function set actual symbols array and visual symbols array with the string symbols.
        /// Should be used when we have a thin dimension 3x3/4x4/6x5
        /// </summary>
        /// <param name="symbols">this array which contains reel symbols stings 2d array</param>
        public void setActualSymbols(string[][] symbols)
        {
            actualSymbolsArray = new SymbolsArray(symbols, symbolsConfiguration, machineTableDimensions);
        }

        /// <summary>
        /// Sets the actual and visible symbols by string
        /// </summary>
        /// <param name="symbols">string 2d array symbols.</param>
        public void setActualAndVisibleSymbols(string[][] symbols)
        {
            setActualSymbols(symbols);
        }

        /// <summary>
        /// Stores the given array itself, not a copy.
        /// </summary>
        public void setResultSymbols(ResultSymbolData[][] symbols)
        {
            actualSymbolsArray = new SymbolsArray(symbols, machineTableDimensions);
        }

        /// <summary>
        /// Sets the actual and visual symbols by symbol types.
        /// This function should be splited into two since the actual symbols array and visible symbols array we have different dims
        /// </summary>
        /// <param name="symbols">int 2d array symbols.</param>
        public void setActualAndVisualBySymbolTypes(int[][] symbols)
        {
            // Each symbol type maps to its default item id, so types sharing an id cannot be told
            // apart afterwards.
            string[][] data = new string[symbols.Length][];
            for (int i = 0; i < symbols.Length; i++)
            {
                data[i] = new string[symbols[i].Length];
                for (int j = 0; j < symbols[i].Length; j++)
                {
                    // this will return default item id for the for example NORMAL_1, therefor if we have multiple
                    // blue symbols it will return the same item id, this should be change by server side.
                    // TO support backward comp and old odd system.
                    string itemIdentifier = symbolsConfiguration.getDefaultIdentifierForType((OddsData.SYMBOLS)symbols[i][j]);

                    data[i][j] = itemIdentifier;
                }
            }

            setActualSymbols(data);
        }

        #endregion

        #region debugging

        /// <summary>
        /// Rebuilds the grid from item ids, so per-cell side experience data is not copied; the
        /// side experience list is a shallow copy.
        /// </summary>
        public ResultSet Clone()
        {

            ResultSet resultSet = new ResultSet(symbolsConfiguration, machineTableDimensions);
            resultSet.SackWin = SackWin != null
                ? new FlyingSackGenerator.SackWin(SackWin.winAmount, SackWin.sackType)
                : null;
            string[][] symbolsItems = new string[actualSymbols.Length][];
            for (int i = 0; i < actualSymbols.Length; i++)
            {
                symbolsItems[i] = new string[actualSymbols[i].Length];
                for (int j = 0; j < actualSymbols[i].Length; j++)
                {
                    symbolsItems[i][j] = actualSymbols[i][j].itemIdentifier;
                }
            }
            
            resultSet.setActualSymbols(symbolsItems);
            resultSet.sideExperienceResultData = new List<ISideExperienceResultData>(this.sideExperienceResultData); 
            resultSet.setRespinForResultSet(respinRepetitions);

            return resultSet;
        }

        public override string ToString()
        {
            string visualSymbols = string.Empty;
            for (int i = 0; i < actualSymbols.Length; i++)
            {
                for (int j = 0; j < actualSymbols[i].Length; j++)
                {
                    visualSymbols += A.j.afs(8571) + actualSymbols[i][j].itemIdentifier;
                }

                visualSymbols += A.j.afs(8560);
            }

            return visualSymbols;
        }

        #endregion
        
        public void AddSideExperienceResultData(ISideExperienceResultData sideExperienceResultData)
        {
            this.sideExperienceResultData.Add(sideExperienceResultData);
        }

        public List<ISideExperienceResultData> GetSideExperiencesResultData()
        {
            return sideExperienceResultData;
        }
        
        
        /*
        Make sure the resulte will be assigned only when for values greater than 0
        */
        public void setRespinForResultSet(int numberOfRespins)
        {
            if (numberOfRespins > 0)
            {
                hasRespin = true;
                respinRepetitions = numberOfRespins;
            }
        }
    }
}
