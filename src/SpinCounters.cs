/*
 * Holds three spin counters behind plain properties with no logic except one: CurrentFreeSpins
 * never stores a negative value.
 */
using UnityEngine;
/////////////////////////
// Main Goals of this class
// 1. Spin counters information
// 2. Simple setter/getters
/////////////////////////
public class SpinCounters
{
    private int currentFreeSpins;
    private int numOfSpins;
    private int numOfSpinsBetweenFlyingSack;


    public SpinCounters()
    {

    }

    public int NumOfSpins {
        get {
            return numOfSpins;
        }
        set {
            numOfSpins = value;
        }
    }

    public int NumOfSpinsBetweenFlyingSack {
        get {
            return numOfSpinsBetweenFlyingSack;
        }
        set {
            numOfSpinsBetweenFlyingSack = value;
        }
    }

    public int CurrentFreeSpins {
        get {
            return currentFreeSpins;
        }
        set {
            currentFreeSpins = value;
            // A negative assignment is clamped, so decrementing from 0 to -1 leaves 0 stored. The
            // other two counters accept any value.
            if (currentFreeSpins < 0)
                currentFreeSpins = 0;
        }
    }
}
