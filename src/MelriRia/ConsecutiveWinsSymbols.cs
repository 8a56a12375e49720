using System;

namespace MelriRia
{
	/// <summary>
	/// One entry of the consecutive-wins setting: a symbol and the number of consecutive wins
	/// after which it changes.
	/// </summary>
	[Serializable]
	public class ConsecutiveWinsSymbols
	{
		public int numberOfWins;
		public OddsData.SYMBOLS symbol;
	}
}
