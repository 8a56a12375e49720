using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ConstReelsChangedDuringFreeSpinsSymbolData : ISideExperienceSymbolData
	{
		public ResultSymbolData resultSymbolData;
		public Symbol symbol;

		public ConstReelsChangedDuringFreeSpinsSymbolData(ResultSymbolData resultSymbolData) { throw new NotImplementedException(); }

		public SideExperienceDataType type { get; set; }
	}
}
