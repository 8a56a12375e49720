using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The cascade rule of CascadeType.NON_ADJACENT_PAY and MATCH_ANY machines: it decides whether
	/// a step's result collapses and removes the winning symbols from the window, which
	/// CascadingSpinService then refills.
	/// </summary>
	public class CascadingLogic : ICascadeLogic
	{
		public void addDataToResultSet(ResultSet resultSet) { throw new NotImplementedException(); }
		public ResultSymbolData[][] collapseResultSet(ResultSymbolData[][] actualSymbols, List<WinningSymbolsCombination> lineWins) { throw new NotImplementedException(); }
		public void reset() { throw new NotImplementedException(); }
		public bool shouldCollapse(CascadingSpinResult cascadingSpinResult) { throw new NotImplementedException(); }
	}
}
