/*
 * Decides on each spin whether a sack prize is paid. The constructor fixes which of the two sack
 * kinds can occur. GenerateSackWin then tries the big kind first and the small kind second, each
 * only once enough spins have passed since the last sack, and wraps the amount and kind in a
 * SackWin.
 */
using UnityEngine;


public class FlyingSackGenerator
{
    private bool hasBitSack = false;
    private bool hasFlyingSack = false;

    public class SackWin
    {
        public int winAmount { get; private set; }
        public SackWinType sackType { get; private set; }

        public SackWin(int winAmount, SackWinType sackType)
        {
            this.winAmount = winAmount;
            this.sackType = sackType;
        }
    }
    public FlyingSackGenerator(bool hasFlyingSack, bool hasBigSack)
    {
        hasBitSack = hasBigSack;
        this.hasFlyingSack = hasFlyingSack;
    }

    /// <summary>
    /// Range(int, int) excludes its upper bound, so each roll of Range(0, p + 1) hits 0 with chance
    /// 1 in (p + 1). For example, p = 99 gives 1 in 100. If the big roll hits, the method returns
    /// before the small roll, so one call never yields both kinds. If both checks fail, it returns
    /// NONE with a win of 0. The win range min..max includes both ends.
    /// </summary>
    public SackWin GenerateSackWin(FlyingSackData odds, int numberOfSpinsFromLastSack)
    {
        int win = 0;
        if (hasBitSack)
        {
            if (numberOfSpinsFromLastSack >= odds.diamond_minIntervalBetweenSacks)
            {
                int random = UnityEngine.Random.Range(0, odds.diamond_probability + 1);
                if (random == 0)
                {
                    win = UnityEngine.Random.Range(odds.diamond_minWinAmount, odds.diamond_maxWinAmount + 1);
                    return new SackWin(win, SackWinType.BIG);
                }
            }
        }
        if (hasFlyingSack)
        {
            if (numberOfSpinsFromLastSack >= odds.minIntervalBetweenSacks)
            {
                int random = UnityEngine.Random.Range(0, odds.probability + 1);
                if (random == 0)
                {
                    win = UnityEngine.Random.Range(odds.minWinAmount, odds.maxWinAmount + 1);
                    return new SackWin(win, SackWinType.SMALL);
                }
            }
        }
        return new SackWin(win, SackWinType.NONE);
   }

}
