/*
 * Holds the amount granted by a level-up, reported with the win type LEVEL_UP that the constructor
 * sets.
 */
using System.Collections.Generic;
using MelriRia;

public class LevelUp : IWin
{
	private WIN_TYPE _type;
	private long _winAmount;
	
	public LevelUp (long winAmount)
	{
		_type = WIN_TYPE.LEVEL_UP;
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
