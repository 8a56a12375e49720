using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The rule of a cascading machine (CascadingLogic, BurstingLogic) that CascadingSpinService uses
	/// to decide whether a result collapses and to collapse its winning symbols.
	/// </summary>
	public interface ICascadeLogic
	{
		void addDataToResultSet(ResultSet resultSet);
		ResultSymbolData[][] collapseResultSet(ResultSymbolData[][] actualSymbols, List<WinningSymbolsCombination> lineWins);
		void reset();
		bool shouldCollapse(CascadingSpinResult cascadingSpinResult);
	}
}
