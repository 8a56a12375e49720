using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface ICascadeLogic
	{
		void addDataToResultSet(ResultSet resultSet);
		ResultSymbolData[][] collapseResultSet(ResultSymbolData[][] resultSymbolDatass, List<WinningSymbolsCombination> list);
		void reset();
		bool shouldCollapse(CascadingSpinResult cascadingSpinResult);
	}
}
