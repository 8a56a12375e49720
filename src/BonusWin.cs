/*
 * Holds one bonus win: the constructor fixes the type to BONUS and stores the amount with the
 * bonus score and multiplier, which the getters return as given, while the side-experience list
 * stays null until assigned.
 */
using System.Collections.Generic;
using MelriRia;


public class BonusWin : IWin
{
	private WIN_TYPE _type;
	private long _winAmount;
	private int bonusScore;
	private int bonusMultiplyer;
	
	public BonusWin(long winAmount, int score, int multiplyer)
	{
		_type = WIN_TYPE.BONUS;
		_winAmount = winAmount;
		bonusScore = score;
		bonusMultiplyer = multiplyer;
		
	}
	
	public int getBonusScore()
	{	
		return bonusScore;
	}

	public int getBonusMultiplyer()
	{	
		return bonusMultiplyer;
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
