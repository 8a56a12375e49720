/*
 * Carries the coin-rain reward amount for one spin, fixed at construction because the setter is
 * private.
 */
namespace MelriRia
{
    public class CoinRainSideExperienceResultData : ISideExperienceResultData
    {
        private long m_winAmount;

        public CoinRainSideExperienceResultData(long winAmount)
        {
            this.winAmount = winAmount;
        }

        public long winAmount
        {
            get { return m_winAmount; }
            private set { m_winAmount = value; }
        }

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.COIN_RAIN; }
        }
    }
}
