using System;
using UnityEngine;
using System.Collections.Generic;
/////////////////////////
// Main Goals of this class
// 1. This class holds a list of odds for each game, according to MaxSpinsDuration, CurrentSpinCount, and the OddsType
/////////////////////////
public class OddsTypeData
{
    public OddsType Type;
    public List<OddsData> Odds;
    public int MaxSpinsDuration;
    public FlyingSackData FlyingSackOdds;
    public int CurrentSpinCount;

    /// <summary>
    /// Automatically initializes the OldsTypeData to a Spins odd with no MaxSpinDuration. Current Spin Count is also initialized at 0, and should be incremented every spin.
    /// </summary>
    [Obsolete]
    public OddsTypeData()
    {
        InitData(new MelriRia.FlyingSackOdds());
    }

    public OddsTypeData(IFlyingSackOdds flyingSackOdds)
    {
        InitData(flyingSackOdds);
    }

    /// <summary>
    /// A MaxSpinsDuration of -1 means no spin limit. CurrentSpinCount starts at 0 and is expected
    /// to go up by one each spin.
    /// </summary>
    private void InitData(IFlyingSackOdds m_flyingSackOdds)
    {
        Type = OddsType.RegularSpinsOdds;
        Odds = new List<OddsData>();
        MaxSpinsDuration = -1;
        FlyingSackOdds = new FlyingSackData(m_flyingSackOdds);
        CurrentSpinCount = 0;
    }

    /// <summary>
    /// Create and return an indepdant copy of the list of odd data contained within this instance of oddsTypeData
    /// </summary>
    /// <returns></returns>
    public List<OddsData> DeepCloneOdds()
    {
        List<OddsData> returnList = new List<OddsData>();

        for (int i = 0; i < Odds.Count; i++)
        {
            returnList.Add(Odds[i].Clone());
        }

        return returnList;
    }

    public override string ToString()
    {
        string result = "OddsTypeData " + Type.ToString();
        foreach (OddsData Odd in Odds)
        {
            result += "\n" + Odd.ToString();
        }
        return result;
    }

}
