/*
 * Player account contract: coin and premium balances, level and score, collect and last-played
 * dates, consecutive days, the last bet index, the bonus-seen flag, an event counter, jackpot
 * amounts and volume settings. Changes to balance, premium balance and score arrive as signed long
 * deltas. onBalanceChanged lets listeners react to balance updates.
 */
using System;

namespace MelriRia
{
    public interface IPlayer
    {
        event Action onBalanceChanged;

        /// <summary>
        /// The change is a signed long, so a negative value is a valid argument and the type puts
        /// no cap on it.
        /// </summary>
        void addBalance(long change);

        void addPremiumBalance(long change);

        void addLevel(int level);

        void addScore(long change);

        /// <summary>
        /// Takes an int bet while balances are long, so a balance above int.MaxValue can still be
        /// compared against any bet.
        /// </summary>
        bool canBet(int bet);

        DateTime getNextCollectDate();

        DateTime getNextCoinStoreCollectDate();

        void setNextCollectDate(DateTime nextCollectDate);

        long getBalance();

        long getPremiumBalance();

        int getLevel();

        int getLastBetIndex();

        DateTime getLastPlayedDate();

        void setLastPlayedDate(DateTime lastPlayedDate);

        int getConcurrentDaysPlayed();

        void setConcurrentDaysPlayed(int concurrentDaysPlayed);

        void setLastBetIndex(int lastBetIndex);

        long getScore();

        void levelUp();

        string getDeviceId();

        bool hasSeenBonus();

        void setHasSeenBonus(bool hasSeenBonus);

        void increaseEventCounter();

        long getEventCounter();

        string getFacebookID();

        string getLastPlayedVersion();

        long BronzeJackpot { get; set; }

        long SilverJackpot { get; set; }

        long GoldJackpot { get; set; }

        float soundEffectVolume { get; set; }

        float musicVolume { get; set; }

        bool seenCollectIndic { get; set; }

        /// <summary>
        /// Unlike BronzeJackpot, SilverJackpot and GoldJackpot, Jackpot has no setter.
        /// </summary>
        long Jackpot { get; }
    }
}
