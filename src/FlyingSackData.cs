/*
 * Holds the tuning values for two features, the flying sack and the diamond. Each has a
 * probability, a minimum number of spins between occurrences and a minimum and maximum win. Values
 * come from an IFlyingSackOdds source through LoadDefaults, which the source-taking constructors
 * call at once, or are copied from another instance. Afterwards callers can override any of them
 * through the setters.
 */
using UnityEngine;

public class FlyingSackData
{
    public static readonly int DEFAULT_FLYING_SACK_MIN_WIN = 4;
    public static readonly int DEFAULT_FLYING_SACK_MAX_WIN = 8;
    public static readonly int DEFAULT_DIAMOND_MIN_WIN = 30;
    public static readonly int DEFAULT_DIAMOND_MAX_WIN = 60;

    private int _maxWinAmount;
    /// <summary>
    /// Read only by LoadDefaults. The copy constructor leaves it null, so LoadDefaults must not be
    /// called on a copy.
    /// </summary>
    private IFlyingSackOdds _flyingSackOdds;

    private int _probability;
    private int _minIntervalBetweenSacks;
    private int _minWinAmount;

    private int _diamond_probability;
    private int _diamond_minIntervalBetweenSacks;
    private int _diamond_minWinAmount;
    private int _diamond_maxWinAmount;

    /// <summary>
    /// Marked obsolete, so compiling a call to it gives a warning. It builds its own
    /// MelriRia.FlyingSackOdds instead of taking one.
    /// </summary>
    [System.Obsolete]
    public FlyingSackData()
    {
        _flyingSackOdds = new MelriRia.FlyingSackOdds();
        LoadDefaults();
    }

    public FlyingSackData(IFlyingSackOdds flyingSackOdds)
    {
        _flyingSackOdds = flyingSackOdds;
        LoadDefaults();
    }

    /// <summary>
    /// Copies the eight values one by one. Since they are ints, later changes to either instance do
    /// not affect the other.
    /// </summary>
    public FlyingSackData(FlyingSackData other)
    {
        probability = other.probability;
        minIntervalBetweenSacks = other.minIntervalBetweenSacks;
        minWinAmount = other.minWinAmount;
        maxWinAmount = other.maxWinAmount;

        diamond_maxWinAmount = other.diamond_maxWinAmount;
        diamond_minIntervalBetweenSacks = other.diamond_minIntervalBetweenSacks;
        diamond_minWinAmount = other.diamond_minWinAmount;
        diamond_probability = other.diamond_probability;

    }

    public int probability
    {
        get { return _probability; }
        set { _probability = value; }
    }

    public int minIntervalBetweenSacks
    {
        get { return _minIntervalBetweenSacks; }
        set { _minIntervalBetweenSacks = value; }
    }

    public int minWinAmount
    {
        get { return _minWinAmount; }
        set { _minWinAmount = value; }
    }

    public int maxWinAmount
    {
        get { return _maxWinAmount; }
        set { _maxWinAmount = value; }
    }

    public int diamond_probability
    {
        get { return _diamond_probability; }
        set { _diamond_probability = value; }
    }

    public int diamond_minIntervalBetweenSacks
    {
        get { return _diamond_minIntervalBetweenSacks; }
        set { _diamond_minIntervalBetweenSacks = value; }
    }

    public int diamond_minWinAmount
    {
        get { return _diamond_minWinAmount; }
        set { _diamond_minWinAmount = value; }
    }

    public int diamond_maxWinAmount
    {
        get { return _diamond_maxWinAmount; }
        set { _diamond_maxWinAmount = value; }
    }
    
    /// <summary>
    /// Overwrites all eight values, so any overrides set earlier are lost.
    /// </summary>
    public void LoadDefaults()
    {
        probability = _flyingSackOdds.DEFAULT_ODDS_FLYING_SACK;
        minIntervalBetweenSacks = _flyingSackOdds.DEFAULT_SPINS_BETWEEEN_FLYING_SACK;
        maxWinAmount = _flyingSackOdds.DEFAULT_FLYING_SACK_MAX_WIN;
        minWinAmount = _flyingSackOdds.DEFAULT_FLYING_SACK_MIN_WIN;

        diamond_probability = _flyingSackOdds.DEFAULT_ODDS_DIAMOND;
        diamond_minIntervalBetweenSacks = _flyingSackOdds.DEFAULT_SPINS_BETWEEEN_DIAMOND;
        diamond_minWinAmount = _flyingSackOdds.DEFAULT_DIAMOND_MIN_WIN;
        diamond_maxWinAmount = _flyingSackOdds.DEFAULT_DIAMOND_MAX_WIN;
    }
}
