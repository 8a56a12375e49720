using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ConsecutiveWinsSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public List<OddsData.SYMBOLS> AvailableSymbolToChange;
		public bool IsBuildUpSymbol;
		public OddsData.SYMBOLS OrigItemIdentifier;
		public int OrigSymbolIdentifier;
		public Reel Reel;
		public bool ShouldChange;
		public Symbol Symbol;

		public ConsecutiveWinsSideExperienceSymbolData(int number, string text, List<OddsData.SYMBOLS> list, bool flag, bool flag2) { throw new NotImplementedException(); }

		public SideExperienceDataType type { get; set; }
	}
}
