/*
 * Holds the odds identifier that the consecutive-wins experience sets after each spin; Parse reads
 * nothing, and getOddsIdentifier returns that value, which is null until a streak threshold is
 * met.
 */
namespace MelriRia
{
    public class ConsecutiveWinsSideExperienceOdds : ISideExperienceOdds
    {
        private string oddsIdentifier;

        public ConsecutiveWinsSideExperienceOdds()
        {
        }

        public string OddsIdentifier
        {
            get { return oddsIdentifier; }
            set { oddsIdentifier = value; }
        }

        public void Parse(JSONObject jsonObject)
        {
        }

        public string getOddsUniqueName()
        {
            return SideExperienceDataType.CONSECUTIVE_WINS.ToString();
        }

        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.CONSECUTIVE_WINS;
        }

        public string getOddsIdentifier()
        {
            return OddsIdentifier;
        }
    }
}
