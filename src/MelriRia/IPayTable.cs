using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// A machine's pay table (PayTable, CascadingPayTable): what each symbol pays for a number of
	/// matches, the symbol combinations, and the low and high payout thresholds.
	/// </summary>
	public interface IPayTable
	{
		CombinationConfiguration combinationConfiguration { get; }
		int highPayoutThreshold { get; }
		int lowPayoutThreshold { get; }
		Dictionary<OddsData.SYMBOLS, List<PayTableValue>> tableData { get; }

		long getPayTableValue(OddsData.SYMBOLS symbol, PayTableValue.PayTableValueType valueType, int matches);
	}
}
