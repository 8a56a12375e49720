using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The pay table of a regular (non-cascading) machine, built from its settings; SpinService
	/// keeps one for paid spins and one for free spins.
	/// </summary>
	public class PayTable : IPayTable
	{
		public PayTable(MachineSettings machineSettings, bool isFreeSpinsTable) { throw new NotImplementedException(); }

		public CombinationConfiguration combinationConfiguration { get; set; }
		public long getPayTableValue(OddsData.SYMBOLS symbol, PayTableValue.PayTableValueType valueType, int matches) { throw new NotImplementedException(); }
		public int highPayoutThreshold { get; set; }
		public int lowPayoutThreshold { get; set; }
		public Dictionary<OddsData.SYMBOLS, List<PayTableValue>> tableData { get; set; }
	}
}
