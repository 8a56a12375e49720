/*
 * Result data that marks a spin for the symbols-reward free-spins experience; the director finds
 * it by its SYMBOLS_REWARD_FREE_SPINS type, and the flag is fixed at construction.
 */
using UnityEngine;

namespace MelriRia
{
    public class SymbolsRewardFreeSpinsData : ISideExperienceResultData
    {
        public bool wasTriggerdByFreeSpinsReward
        {
            get; private set;
        }

        public SymbolsRewardFreeSpinsData(bool wasTriggeredByFreeSpinsReward)
        {
            wasTriggerdByFreeSpinsReward = wasTriggeredByFreeSpinsReward;
        }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.SYMBOLS_REWARD_FREE_SPINS; }
        }
    }
}
