/*
 * Holds the per-reel weights used to pick the all-ways-wild reel. It starts from built-in defaults
 * and can be replaced by parsing a JSON object whose type field equals this experience's unique
 * name. Objects with another type name are ignored without error. A matching object without the
 * weights array logs an error and restores the defaults.
 */
namespace MelriRia
{
    public class AllWaysWildSideExperienceOdds : ISideExperienceOdds
    {
        private int[] allWaysWildReelOdds;
        
        public AllWaysWildSideExperienceOdds()
        {
            ResetDataToDefaults();
        }

        public int[] AllWaysWildReelOdds
        {
            get { return allWaysWildReelOdds; }
        }

        private void ResetDataToDefaults()
        {
            // Five entries, one per reel; the first and last are zero, so the outer reels are
            // never chosen by default.
            allWaysWildReelOdds = new[] { 0, 4, 7, 10, 0 };
        }

        public void Parse(JSONObject jsonObject)
        {
            bool successParse = true;
            if (jsonObject.hasFieldOfType(A.j.afs(34267), JSONObject.Type.STRING) && string.Equals(jsonObject.GetField(A.j.afs(34267)).str, getOddsUniqueName()))
            {
                if (jsonObject.hasFieldOfType(A.j.afs(66012), JSONObject.Type.ARRAY))
                {
                    JSONObject jsonOdds = jsonObject.GetField(A.j.afs(66012));
                    // Always allocates exactly five slots, so entries after the fifth in the JSON
                    // array are ignored.
                    allWaysWildReelOdds = new int[5];

                    for (int i = 0; i < allWaysWildReelOdds.Length; ++i)
                    {
                        // The numeric value is truncated toward zero, so a weight of 3.9 becomes
                        // 3.
                        allWaysWildReelOdds[i] = (int)jsonOdds[i].f;
                    }
                }
                else
                {
                    successParse = false;
                }
            }

            // This runs only when the type matched but the array was missing.
            if (!successParse)
            {
                LogManager.sharedManager.LogError(A.j.afs(66051));
                ResetDataToDefaults();
            }
        }

        public string getOddsUniqueName()
        {
            return SideExperienceDataType.ALL_WAYS_WILD_EXPERIENCE.ToString();
        }

        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.ALL_WAYS_WILD_EXPERIENCE;
        }

        public string getOddsIdentifier()
        {
            return null;
        }
    }
}
