/*
 * Holds a win amount and the changed-symbol data for the reel-change side experience, reported as
 * a SIDE_EXPERIENCE win of type SCATTER_CHANGE_REEL_WIN.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
    public class ConstReelsChangedDuringFreeSpinsSideExperienceWin : ISideExperienceWin
    {
        public ISpinResult spinResult;
        private long winAmount;
        private List<ConstReelsChangedDuringFreeSpinsSymbolData> symbolsSideExperienceData;
        /// <summary>
        /// Stays null until it is assigned through SideExperienceResultData.
        /// </summary>
        private List<ISideExperienceResultData> _sideExperienceResultData;

        public ConstReelsChangedDuringFreeSpinsSideExperienceWin(long winAmount, List<ConstReelsChangedDuringFreeSpinsSymbolData> symbolsSideExperienceData)
        {
            this.symbolsSideExperienceData = symbolsSideExperienceData;
            this.winAmount = winAmount;
        }

        public SIDE_WIN_TYPE getSideWinType()
        {
            return SIDE_WIN_TYPE.SCATTER_CHANGE_REEL_WIN;
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        public long getWinAmount()
        {
            return winAmount;
        }

        public List<ISideExperienceResultData> SideExperienceResultData
        {
            get { return _sideExperienceResultData; }
            set { _sideExperienceResultData = value; }
        }

        public List<ConstReelsChangedDuringFreeSpinsSymbolData> getSymbolsSideExperienceData()
        {
            // Returns a new list, so callers can reorder or remove items without touching the
            // stored one; the entries themselves are shared.
            return new List<ConstReelsChangedDuringFreeSpinsSymbolData>(symbolsSideExperienceData);
        }
    }
}
