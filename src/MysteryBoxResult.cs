using System;
using UnityEngine;
/////////////////////////
// Main Goals of this class
// 1. Simple information holder
// 2. One getter/setter for this class' main data (server result in bets).
/////////////////////////
public class MysteryBoxResult
{
    private long resultInCredits;
    private long defaultMystery = 30000;
    private int[] multipliers = new int[] { 10, 10, 15, 20 };

    /// <summary>
    /// Picks one of the multipliers at random; 10 comes up half the time. Example: bet 100, pick
    /// 15, multiplier 2 gives 3000, which is then raised to the 30000 floor.
    /// </summary>
    public MysteryBoxResult(int bet, int multiplier)
    {
        int multiplierIndex = multipliers[UnityEngine.Random.Range(0, multipliers.Length)];
        // The product is worked out in int and only then widened to long, so very large bets can
        // overflow before the floor check runs.
        resultInCredits = bet * multiplierIndex * multiplier;
        if (resultInCredits < defaultMystery)
            resultInCredits = defaultMystery;

    }

    public long Result {
        get {
            return resultInCredits;
        }
        set {
            resultInCredits = value;
        }
    }
}
