/*
 * Holds the result of one sticky-symbols side win: a fixed win amount, the per-symbol data and the
 * reel system passed in at construction. It reports itself as a side-experience win of the
 * sticky-symbols kind. Result data is set and read through a property, and symbol data is handed
 * out only as a copy.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class StickySymbolsSideExperienceWin : ISideExperienceWin
    {
        private long _winAmount;
        private List<StickySymbolsSideExperienceSymbolData> _symbolsSideExperienceData;
        public ReelSystem reelSystem;
        private List<ISideExperienceResultData> _resultSet;

        public StickySymbolsSideExperienceWin( long winAmount, List<StickySymbolsSideExperienceSymbolData> symbolsSideExperienceData, ReelSystem reelSystem )
        {
            this.reelSystem = reelSystem;
            _winAmount = winAmount;
            _symbolsSideExperienceData = symbolsSideExperienceData;
        }
        public SIDE_WIN_TYPE getSideWinType()
        {
            return SIDE_WIN_TYPE.STICKY_SYMBOLS_WIN;
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        public long getWinAmount()
        {
            return _winAmount;
        }

        public List<ISideExperienceResultData> SideExperienceResultData
        {
            set { _resultSet = value; }
            get { return _resultSet; }
        }

        public List<StickySymbolsSideExperienceSymbolData> getSymbolsSideExperienceData()
        {
            // A new list is returned each call, so callers can add or remove entries without
            // changing the stored list; the element objects themselves are shared.
            return new List<StickySymbolsSideExperienceSymbolData>( _symbolsSideExperienceData );
        }
    }
}
