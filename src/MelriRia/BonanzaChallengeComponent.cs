/*
 * Holds inspector-set data for one challenge: a name, a coin reward and a reward type, where COINS
 * is the only choice; Start and Update are empty.
 */
using UnityEngine;

namespace MelriRia
{
    public class BonanzaChallengeComponent : MonoBehaviour
    {
        public enum ChallengeComponentRewardType
        {
            COINS

        }

        public string challengeName;
        public int challengeCoinReward = 0;


        public ChallengeComponentRewardType type = ChallengeComponentRewardType.COINS;

        void Start()
        {

        }
        void Update()
        {

        }
    }
}
