namespace MelriRia
{
	/// <summary>
	/// The kind of a win the machine displays (IWin.getWinType): line, scatter, bonus, big win,
	/// level up, jackpot, flying sack, mystery box or a side experience's win.
	/// </summary>
	public enum WIN_TYPE
	{
		LINE,
		SCATTER,
		BONUS,
		BIG_WIN,
		LEVEL_UP,
		JACKPOT,
		FLYING_SACK,
		MYSTERY_BOX,
		SIDE_EXPERIENCE
	}
}
