using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One win of a spin: the paying line's index (ways and special wins pass 0), the positions of
	/// the winning symbols (x the reel, y the row), the amount won and the paying symbol.
	/// </summary>
	public class WinningSymbolsCombination
	{
		public OddsData.SYMBOLS symbolType;
		public long winAmount;
		public int winningLine;
		public List<Vector2> winningSymbols;

		public WinningSymbolsCombination(int winningLine, List<Vector2> winningSymbols, long winAmount, OddsData.SYMBOLS symbolType)
		{
			this.winningLine = winningLine;
			this.winningSymbols = winningSymbols;
			this.winAmount = winAmount;
			this.symbolType = symbolType;
		}
	}
}
