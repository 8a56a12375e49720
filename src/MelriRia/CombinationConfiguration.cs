/*
 * Looks up combination pay values in a table of per-symbol pay rows.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
	[Serializable]
	public class CombinationConfiguration
	{
		public bool hasSymbolCombination = false;
		
		public SymbolPayData[] symbolPayData = new SymbolPayData[1]
		{
			new SymbolPayData(OddsData.SYMBOLS.NORMAL_1),
		};
		
		public List<OddsData.SYMBOLS> symbolsCombinationsCollection = new List<OddsData.SYMBOLS>();


		/// <summary>
		/// Returns the pay of the first row that matches both the symbol and the value type,
		/// indexed by matches, so matches must lie within that row's pay array. With no matching
		/// row it logs an error and returns 0.
		/// </summary>
		public long getPayTableValue(OddsData.SYMBOLS symbol, PayTableValue.PayTableValueType valueType, int matches)
		{
			foreach(SymbolPayData data in symbolPayData)
			{
				if(data.symbolIdentifier == symbol && data.valueType == valueType)
				{
					return data.pay[matches];
				}
			}
			
			LogManager.sharedManager.LogError("Could not get PayTableValue for Symbol of " + symbol.ToString() + " and Value Type" + valueType.ToString());
			
			return 0;
		}
	}
}
