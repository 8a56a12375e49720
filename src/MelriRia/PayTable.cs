using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The pay table of a regular (non-cascading) machine, built from its settings; SpinService
	/// keeps one for paid spins and one for free spins.
	/// </summary>
	public class PayTable : IPayTable
	{
		/// <summary>
		/// Built from the settings' pay data: the scatter rows for the free-spins table when the
		/// settings switch them on, else the regular rows. Each row's pays are indexed by matches.
		/// Without pay data the machine gets the built-in table of its table type, with its
		/// thresholds, as CascadingPayTable holds them.
		/// </summary>
		public PayTable(MachineSettings machineSettings, bool isFreeSpinsTable)
		{
			if (!machineSettings.payTableData.useTableData)
			{
				IPayTable builtIn = new CascadingPayTable(machineSettings, isFreeSpinsTable);
				tableData = builtIn.tableData;
				combinationConfiguration = builtIn.combinationConfiguration;
				lowPayoutThreshold = builtIn.lowPayoutThreshold;
				highPayoutThreshold = builtIn.highPayoutThreshold;
				return;
			}
			tableData = new Dictionary<OddsData.SYMBOLS, List<PayTableValue>>();
			SymbolPayData[] rows = isFreeSpinsTable && machineSettings.payTableData.useScatterTableData
				? machineSettings.payTableData.scatterData
				: machineSettings.payTableData.data;
			foreach (SymbolPayData row in rows)
			{
				if (!tableData.ContainsKey(row.symbolIdentifier))
				{
					tableData.Add(row.symbolIdentifier, new List<PayTableValue>());
				}
				tableData[row.symbolIdentifier].Add(new PayTableValue(row.valueType, row.pay));
			}
			combinationConfiguration = machineSettings.payTableData.combinationConfiguration;
		}

		public CombinationConfiguration combinationConfiguration { get; set; }

		/// <summary>
		/// The pay for that many matches, or 0 (logged) when the table has none.
		/// </summary>
		public long getPayTableValue(OddsData.SYMBOLS symbol, PayTableValue.PayTableValueType valueType, int matches)
		{
			if (tableData.ContainsKey(symbol))
			{
				PayTableValue value = tableData[symbol].Find(entry => entry.type == valueType);
				if (value != null && matches < value.values.Length)
				{
					return value.values[matches];
				}
			}
			LogManager.sharedManager.LogError("PAY_TABLE_VALUE_NOT_FOUND_" + symbol.ToString() + "_" + valueType.ToString());
			return 0;
		}

		public int highPayoutThreshold { get; set; }
		public int lowPayoutThreshold { get; set; }
		public Dictionary<OddsData.SYMBOLS, List<PayTableValue>> tableData { get; set; }
	}
}
