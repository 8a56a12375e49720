using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class AdditionalFreeSpinsFromSymbolConfiguration
	{
		public bool hasAdditionalFreeSpinsFromSymbol;
		public List<OddsData.SYMBOLS> symbolsList;
	}
}
