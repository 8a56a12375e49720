/*
 * Holds the amount of a line win; the constructor fixes the win type to LINE and neither value
 * changes afterwards.
 */
using System.Collections.Generic;
using MelriRia;

public class LineWin : IWin
{	
	private WIN_TYPE _type;
	private long _winAmount;

	public LineWin (long winAmount)
	{
		_type = WIN_TYPE.LINE;
		_winAmount = winAmount;
	}

	public WIN_TYPE getWinType()
	{
		return _type;
	}

	public long getWinAmount()
	{
		return _winAmount;
	}	

	public List<ISideExperienceResultData> SideExperienceResultData { get; set; }
}
