/*
 * Side experience payload attached to a symbol by the wild-path experience: either a path origin
 * with its angle, grid size and ordered cells, or a converted cell with the symbol it replaced.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class WildPathSideExperienceSymbolData: ISideExperienceSymbolData
    {
        public int origSymbolIdentifier;
        public bool isWildPathSymbol;
        public Symbol symbol;
        public Reel reelObject;
        public int degrees; //will be 0, 45, 90, 135, 180, 225, 270, 315 only.
        public int rows;
        public int columns;
        public int columnOnReels;
        public int rowOnReels;

        //index along the path -> column, row, should symbol swap
        public Dictionary<int, WildPathDataPack> wildSwapVectorShouldSwap = new Dictionary<int, WildPathDataPack>();
        public WildPathSideExperienceSymbolData(int originalSymbolIdentifier, bool isWildPathSymbol, int columnOnReels, int rowOnReels)
        {
            this.columnOnReels = columnOnReels;       
            this.rowOnReels = rowOnReels;
            this.isWildPathSymbol = isWildPathSymbol;
            origSymbolIdentifier = originalSymbolIdentifier;
        }

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.WILD_PATH_EXPERIENCE; }
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated index, so each step index can be added once per
        /// instance.
        /// </summary>
        public void addVectorToSwappingDict(int index, WildPathDataPack dataPack)
        {
            wildSwapVectorShouldSwap.Add(index, dataPack);
        }

        /// <summary>
        /// Parameter order is columns then rows; the wild-path experience passes its rows value
        /// first.
        /// </summary>
        public void setReelDimensions(int columns, int rows)
        {
            this.rows = rows;
            this.columns = columns;
        }
    }
}
