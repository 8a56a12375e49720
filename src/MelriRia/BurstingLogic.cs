using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class BurstingLogic : ICascadeLogic
	{

		public void addDataToResultSet(ResultSet resultSet) { throw new NotImplementedException(); }
		public ResultSymbolData[][] collapseResultSet(ResultSymbolData[][] resultSymbolDatass, List<WinningSymbolsCombination> list) { throw new NotImplementedException(); }
		public void reset() { throw new NotImplementedException(); }
		public bool shouldCollapse(CascadingSpinResult cascadingSpinResult) { throw new NotImplementedException(); }
	}
}
