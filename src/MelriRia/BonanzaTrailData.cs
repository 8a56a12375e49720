/*
 * Serializable containers for the trail's inspector data: the chapters with their medal
 * requirements, and the challenges with their target, reward and machine, plus hidden fields
 * filled at run time from saved progress.
 */
using UnityEngine;

namespace MelriRia
{
    [System.Serializable]
    public class BonanzaTrailData   {

        public BonanzaChapterData[] chapters;
        public BonanzaChallengeData[] challengs;

        public BonanzaTrailData()
        {
        }
    }





    [System.Serializable]
    public class BonanzaChapterData
    {
        public int requiredBronzeMedals;
        public int requiredSilverMedals;
        public int requiredGoldMedals;
        public bool locked = true;

        [HideInInspector]
        public bool complete;
    }


    [System.Serializable]
    public class BonanzaChallengeData
    {
        public string title = "CHALLENGE_TITLE";
        public string info = "CHALLENGE_INFO";
        public string machine = "CHALLENGE_MACHINE";

        public int target = 1;
        public string id;
        public eChallengeType type;
        public long reward;
        public eChallengeRewardType rewardType;
        public OddsData.SYMBOLS symbolToCollect;
        /// <summary>
        /// BonanzaTrail.Start overwrites these hidden fields from saved state whenever an entry
        /// exists.
        /// </summary>
        [HideInInspector]
        public int accumulated;

        [HideInInspector]
        public bool complete;

        public BonanzaChallengeData()
        {
            // id has no initializer, so it is null here, and every new instance gets a fresh GUID
            // string.
            if (string.IsNullOrEmpty(id))
            {
                id = System.Guid.NewGuid().ToString();
            }
        }
    }
}
