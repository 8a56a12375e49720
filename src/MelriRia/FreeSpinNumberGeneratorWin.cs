/*
 * Wraps the free-spin number data of one spin as a side-experience win of the free-spin number
 * generator type. Its amount is never assigned, so getWinAmount returns 0.
 */
using System.Collections.Generic;
using A;

namespace MelriRia
{
    public class FreeSpinNumberGeneratorWin : ISideExperienceWin, IWin
    {
        private long winAmount;
        private List<FreeSpinNumberGeneratorSymbolData> symbolsSideExperienceData;
        private List<ISideExperienceResultData> sideExperienceResultData;

        public FreeSpinNumberGeneratorWin(List<FreeSpinNumberGeneratorSymbolData> symbolsSideExperienceData)
        {
            this.symbolsSideExperienceData = symbolsSideExperienceData;
        }

        public List<FreeSpinNumberGeneratorSymbolData> getSymbolsSideExperienceData()
        {
            // Returns a new list, so callers can change it without affecting the win, though the
            // data objects themselves are shared.
            return new List<FreeSpinNumberGeneratorSymbolData>(symbolsSideExperienceData);
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        public long getWinAmount()
        {
            return winAmount;
        }

        public List<ISideExperienceResultData> SideExperienceResultData { get { return sideExperienceResultData; } set { sideExperienceResultData = value; } }

        public SIDE_WIN_TYPE getSideWinType()
        {
            return SIDE_WIN_TYPE.FREE_SPIN_NUMBER_GENERATOR;
        }
    }
}
