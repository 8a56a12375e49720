/*
 * Holds one scatter's drawn free-spin count and grid position, fixed at construction, plus a reel
 * and symbol that can be set after creation. The constructor takes row before column, and
 * FreeSpinNumberGeneratorSideExperience passes the inner grid index as row. The animation
 * controller reads Symbol to place each number reel at that symbol's position.
 */
using UnityEngine;

namespace MelriRia
{
    public class FreeSpinNumberGeneratorSymbolData : ISideExperienceSymbolData
    {
        private int row;
        private int column;
        private int freeSpinResult;

        private Symbol symbol;
        private Reel reel;

        public FreeSpinNumberGeneratorSymbolData(int freeSpinResult, int row, int column)
        {
            this.freeSpinResult = freeSpinResult;
            this.row = row;
            this.column = column;
        }

        public Reel Reel
        {
            get
            {
                return reel;
            }
            set
            {
                reel = value;
            }
        }

        public int Row
        {
            get
            {
                return row;
            }
        }

        public int Column
        {
            get
            {
                return column;
            }
        }

        public Symbol Symbol
        {
            get
            {
                return symbol;
            }
            set
            {
                symbol = value;
            }
        }

        public int FreeSpinResult
        {
            get
            {
                return freeSpinResult;
            }
        }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.FREE_SPIN_NUMBER_GENERATOR;
            }
        }
    }
}
