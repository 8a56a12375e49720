/*
 * Holds one flying-sack win: the amount and sack win type come from the constructor, while
 * getWinType returns FLYING_SACK without storing it in a field.
 */
using System.Collections.Generic;
using MelriRia;

public class FlyingSackWin : IWin
{
	private SackWinType _sackWinType;
	private long _winAmount;

	public FlyingSackWin(long winAmount, SackWinType sackWinType)
	{
		_sackWinType = sackWinType;
		_winAmount = winAmount;
	}

	public WIN_TYPE getWinType()
	{
		return WIN_TYPE.FLYING_SACK;
	}

	public SackWinType getSackWinType()
	{
		return _sackWinType;
	}

	public long getWinAmount()
	{
		return _winAmount;
	}
	
	public List<ISideExperienceResultData> SideExperienceResultData { get; set; }
}
