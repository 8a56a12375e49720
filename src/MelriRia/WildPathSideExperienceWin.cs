/*
 * Carries a wild path win from the director to the displayer: the amount and the wild-path symbol
 * data, with fixed side and win types that the displayer checks before casting.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class WildPathSideExperienceWin : ISideExperienceWin
    {
        private List<ISideExperienceResultData> _moneybagSymbolData;
        private long _winAmount;
        private List<WildPathSideExperienceSymbolData> _symbolsSideExperienceData;

        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        public List<ISideExperienceResultData> SideExperienceResultData { get { return _moneybagSymbolData; } set { _moneybagSymbolData = value; } }

        public WildPathSideExperienceWin(long winAmount, List<WildPathSideExperienceSymbolData> symbolsSideExperienceData)
        {
            this._winAmount = winAmount;
            this._symbolsSideExperienceData = symbolsSideExperienceData;
        }

        public SIDE_WIN_TYPE getSideWinType()
        {
            return SIDE_WIN_TYPE.WILD_PATH_WIN;
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        public long getWinAmount()
        {
            return _winAmount;
        }

        public List<WildPathSideExperienceSymbolData> getSymbolsSideExperienceData()
        {
            // Returns a new list on each call, so callers can reorder or trim it without changing
            // the stored list; the entries themselves are shared.
            return new List<WildPathSideExperienceSymbolData>(_symbolsSideExperienceData);
        }
    }
}
