/*
 * Carries the streak value to show for one spin or cascade and whether it happened in free spins.
 * It is a mutable holder, since both properties have public setters, and it is tagged as the
 * consecutive-wins result type.
 */
namespace MelriRia
{
    public class ConsecutiveWinsSideExperienceResultData : ISideExperienceResultData
    {
        private int winningStreak;
        private bool isInFreeSpins;

        public ConsecutiveWinsSideExperienceResultData(int winningStreak, bool isInFreeSpins)
        {
            WinningStreak = winningStreak;
            IsInFreeSpins = isInFreeSpins;
        }

        public int WinningStreak
        {
            get { return winningStreak; }
            set { winningStreak = value; }
        }

        public bool IsInFreeSpins
        {
            get { return isInFreeSpins; }
            set { isInFreeSpins = value; }
        }

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.CONSECUTIVE_WINS; }
        }
    }
}
