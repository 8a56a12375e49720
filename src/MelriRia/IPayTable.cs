using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface IPayTable
	{
		CombinationConfiguration combinationConfiguration { get; }
		int highPayoutThreshold { get; }
		int lowPayoutThreshold { get; }
		Dictionary<OddsData.SYMBOLS, List<PayTableValue>> tableData { get; }

		long getPayTableValue(OddsData.SYMBOLS symbols, PayTableValue.PayTableValueType payTableValueType, int number);
	}
}
