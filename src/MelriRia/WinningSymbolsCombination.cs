using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class WinningSymbolsCombination
	{
		public OddsData.SYMBOLS symbolType;
		public long winAmount;
		public int winningLine;
		public List<Vector2> winningSymbols;

		public WinningSymbolsCombination(int number, List<Vector2> list, long amount, OddsData.SYMBOLS symbols) { throw new NotImplementedException(); }
	}
}
