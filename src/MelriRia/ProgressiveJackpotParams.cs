/*
 * Serializable struct of integer jackpot settings: the type, matches needed, starting amount, rise
 * per tick and minimum bet.
 */
using System;

namespace MelriRia
{
    [Serializable]
    public struct ProgressiveJackpotParams
    {
        public eJackpotType jackpotType;
        public int numOfMatches;
        public int initialJackpot;
        public int jackpotRisePerTick;
        public int minimumBet;
    }
}
