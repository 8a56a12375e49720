/*
 * Holds the coin-rain rarity and bet multiplier, starting at 300 spins and a multiplier of 3.
 * Parse applies a JSON object only when its type field equals this experience's unique name,
 * reading both numbers. If either is missing it logs an error and restores both defaults. After
 * every parse the current values are copied into the default fields.
 */
namespace MelriRia
{
    public class CoinRainSideExperienceOdds : ISideExperienceOdds, ISideExperienceOddsDebug
    {
        private int m_onceEveryXSpins;
        private float m_totalBetModifier;

        // Default vaues
        private int m_defaultOnceEveryXSpins;
        private float m_defaultTotalBetModifier;

        public CoinRainSideExperienceOdds()
        {
            ResetDataToDefaults();
        }

        public int onceEveryXSpins
        {
            get { return m_onceEveryXSpins; }
            private set { m_onceEveryXSpins = value; }
        }

        public float totalBetModifier
        {
            get { return m_totalBetModifier; }
            private set { m_totalBetModifier = value; }
        }

        public void Parse(JSONObject jsonObject)
        {
            bool successParse = true;
            // A type name that differs leaves both values as they were and logs nothing.
            if (jsonObject.hasFieldOfType(A.j.afs(34267), JSONObject.Type.STRING) && string.Equals(jsonObject.GetField(A.j.afs(34267)).str, getOddsUniqueName()))
            {
                if (jsonObject.hasFieldOfType(A.j.afs(66156), JSONObject.Type.NUMBER))
                {
                    // The number is truncated to an int, so 2.7 becomes 2.
                    onceEveryXSpins = (int)jsonObject.GetField(A.j.afs(66156)).n;
                }
                else
                {
                    successParse = false;
                }

                if (jsonObject.hasFieldOfType(A.j.afs(66187), JSONObject.Type.NUMBER))
                {
                    totalBetModifier = jsonObject.GetField(A.j.afs(66187)).f;
                }
                else
                {
                    successParse = false;
                }
            }

            // A partial object is discarded entirely: a parsed rarity is overwritten when the
            // multiplier is missing.
            if (!successParse)
            {
                LogManager.sharedManager.LogError(A.j.afs(66220));
                ResetDataToDefaults();
            }

            // Runs whether or not the type matched, so the snapshot always equals the values now
            // in use.
            m_defaultOnceEveryXSpins = onceEveryXSpins;
            m_defaultTotalBetModifier = totalBetModifier;
        }

        private void ResetDataToDefaults()
        {
            onceEveryXSpins = 300;
            totalBetModifier = 3;
        }

        public string getOddsUniqueName()
        {
            return SideExperienceDataType.COIN_RAIN.ToString();
        }

        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.COIN_RAIN;
        }

        public string getOddsIdentifier()
        {
            return null;
        }
    }
}
