/*
 * Holds one pay table row: a poker result, its display message and its bet multiplier, all fixed
 * at construction and exposed through read-only properties.
 */
using UnityEngine;

namespace MelriRia
{
public class VideoPokerPayTableAttributeData
{
    public VideoPokerPayTableAttributeData(ePokerResult result, string message, int betMultiplayer)
    {
        m_result = result;
        m_message = message;
        m_betMultiplayer = betMultiplayer;
    }

    private ePokerResult m_result;
    public ePokerResult Result
    {
        get { return m_result; }
    }

    private string m_message;
    public string Message
    {
        get { return m_message; }
    }
        
        
    private int m_betMultiplayer;
    public int BetMultiplayer
    {
        get { return m_betMultiplayer; }
    }
}
}
