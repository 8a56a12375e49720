/*
 * Side-experience win carrying one spin's symbol-swapping entries and the amount given by the
 * director, reported as SIDE_EXPERIENCE with side type SYMBOL_SWAPPING_WIN.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class SymbolSwappingSideExperienceWin : ISideExperienceWin
    {
        List<ISideExperienceResultData> _sideExperienceData;
        private long symbolSwappingWinAmount;
        List<SymbolSwappingSideExperienceSymbolData> symbolsSideExperienceData;

        public SymbolSwappingSideExperienceWin(long winAmount, List<SymbolSwappingSideExperienceSymbolData> symbolsSideExperienceData)
        {
            symbolSwappingWinAmount = winAmount;
            this.symbolsSideExperienceData = symbolsSideExperienceData;
        }

        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        public List<ISideExperienceResultData> SideExperienceResultData
        {
            set
            {
                _sideExperienceData = value;
            }
            get
            {
                return _sideExperienceData;
            }
        }

        public SIDE_WIN_TYPE getSideWinType()
        {
            return SIDE_WIN_TYPE.SYMBOL_SWAPPING_WIN;
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        public long getWinAmount()
        {
            return symbolSwappingWinAmount;
        }

        /// <summary>
        /// Returns a new list on each call, so callers can change it without touching the stored
        /// list; the entries inside are shared.
        /// </summary>
        public List<SymbolSwappingSideExperienceSymbolData> getSymbolsSideExperienceData()
        {
            return new List<SymbolSwappingSideExperienceSymbolData>(symbolsSideExperienceData);
        }
    }
}
