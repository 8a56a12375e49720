using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class PayTable : IPayTable
	{
		public PayTable(MachineSettings machineSettings, bool flag) { throw new NotImplementedException(); }

		public CombinationConfiguration combinationConfiguration { get; set; }
		public long getPayTableValue(OddsData.SYMBOLS symbols, PayTableValue.PayTableValueType payTableValueType, int number) { throw new NotImplementedException(); }
		public int highPayoutThreshold { get; set; }
		public int lowPayoutThreshold { get; set; }
		public Dictionary<OddsData.SYMBOLS, List<PayTableValue>> tableData { get; set; }
	}
}
