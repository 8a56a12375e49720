/*
 * Holds the outcome of the consecutive-wins side experience: the streak length, whether it came
 * during free spins, and the lists of changing and build-up symbol data. It reports itself as a
 * SIDE_EXPERIENCE win of type CONSECUTIVE_WINS_WIN with a win amount of 0. The lists are stored by
 * reference, so later changes the caller makes to them show through.
 */
using UnityEngine;
using System.Collections.Generic;
namespace MelriRia
{
    public class ConsecutiveWinsWin : ISideExperienceWin
    {
        private int winningStreak = 0;
        private bool inFreeSpins = false;
        private List<ConsecutiveWinsSideExperienceSymbolData> symbolsSideExperienceData;
        private List<ConsecutiveWinsSideExperienceSymbolData> buildUpSymbolsSideExperienceData;
        /// <summary>
        /// Not set by the constructor, so it stays null until SideExperienceResultData is assigned.
        /// </summary>
        private List<ISideExperienceResultData> sideExperienceResultData;

        /// <summary>
        /// Assigns through the properties with no null checks, so a null list is stored as null.
        /// </summary>
        public ConsecutiveWinsWin(int winningStreak, bool inFreeSpins, List<ConsecutiveWinsSideExperienceSymbolData> symbolsSideExperienceData, List<ConsecutiveWinsSideExperienceSymbolData> buildUpSymbols)
        {
            this.SymbolsSideExperienceData = symbolsSideExperienceData;
            this.BuildUpSymbolsSideExperienceData = buildUpSymbols;
            this.WinningStreak = winningStreak;
            this.IsInFreeSpins = inFreeSpins;
        }

        public int WinningStreak
        {
            get
            {
                return winningStreak;
            }
            set
            {
                winningStreak = value;
            }
        }

        public bool IsInFreeSpins
        {
            get
            {
                return inFreeSpins;
            }
            set
            {
                inFreeSpins = value;
            }
        }

        public List<ConsecutiveWinsSideExperienceSymbolData> SymbolsSideExperienceData
        {
            get
            {
                return symbolsSideExperienceData;
            }
            set
            {
                symbolsSideExperienceData = value;
            }
        }

        public List<ConsecutiveWinsSideExperienceSymbolData> BuildUpSymbolsSideExperienceData
        {
            get
            {
                return buildUpSymbolsSideExperienceData;
            }
            set
            {
                buildUpSymbolsSideExperienceData = value;
            }
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        /// <summary>
        /// A fixed 0; the streak itself carries no amount.
        /// </summary>
        public long getWinAmount()
        {
            return 0;
        }

        public List<ISideExperienceResultData> SideExperienceResultData
        {
            get
            {
                return sideExperienceResultData;
            }
            set
            {
                sideExperienceResultData = value;
            }
        }
        public SIDE_WIN_TYPE getSideWinType()
        {
            return SIDE_WIN_TYPE.CONSECUTIVE_WINS_WIN;
        }
    }
}
