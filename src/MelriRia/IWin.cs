using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// A win that the machine view displays after a spin (big win, bonus, flying sack, jackpot, a side
	/// experience's win, ...): its type, amount and side-experience data.
	/// </summary>
	public interface IWin
	{
		List<ISideExperienceResultData> SideExperienceResultData { get; set; }

		long getWinAmount();
		WIN_TYPE getWinType();
	}
}
