using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ConsecutiveWinsSymbols
	{
		public int numberOfWins;
		public OddsData.SYMBOLS symbol;
	}
}
