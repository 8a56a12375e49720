/*
 * Holds one big win: the constructor fixes the win type to BIG_WIN and stores the amount and
 * big-win tier, and the getters return them unchanged.
 */
using System.Collections.Generic;
using MelriRia;


public class BigWin : IWin
{

	private WIN_TYPE _type;
	private long _winAmount;
	private BIG_WIN_TYPE m_type;
	
	public BigWin(long winAmount, BIG_WIN_TYPE bigWinType)
	{
		_type = WIN_TYPE.BIG_WIN;
		_winAmount = winAmount;
		m_type = bigWinType;
		
	}
	
	public BIG_WIN_TYPE getBigWinType()
	{	
		return m_type;
	}

	public WIN_TYPE getWinType()
	{
		return _type;
	}

	public long getWinAmount()
	{
		return _winAmount;
	}
	
	/// <summary>
	/// Null until a caller assigns it.
	/// </summary>
	public List<ISideExperienceResultData> SideExperienceResultData { get; set; }
}
